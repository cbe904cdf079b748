using UnityEngine;

public class RandomQualified {

	/// <summary>
	/// Returns the larger of two draws, which favors the upper end of the range. A tie is accepted,
	/// so min equal to max returns at once.
	/// </summary>
	public static float GetFloat(float min, float max){
		while(true){
			float first = Random.Range(min, max);
			float second = Random.Range(min, max);
			if (second <= first){
				return first;
			}
		}
	}
	
	
	/// <summary>
	/// Here too a tie is accepted, so min equal to max returns at once.
	/// </summary>
	public static int GetInt(int min, int max){
		while(true){
			int first = Random.Range(min, max);
			int second = Random.Range(min, max);
			if (second <= first){
				return first;
			}
		}
	}
	
}
