/// <summary>
/// Holds four unsigned 32-bit values as public fields named A, B, C and D.
/// </summary>
internal struct ABCDStruct {
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
