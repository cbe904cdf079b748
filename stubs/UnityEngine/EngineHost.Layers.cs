// Stand-in host API for UnityEngine's layer table (project settings), used by the console start and the tests.
namespace UnityEngine {
	public static partial class EngineHost {
		public static void SetLayer(int index, string name) { LayerMask.table[index] = name; }
	}
}
