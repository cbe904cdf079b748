/*
 * Static coroutines that fade the alpha of one sprite, or an array of sprites, from their current
 * alpha to targetAlpha over a given time in seconds. RGB is left unchanged. Progress t grows by
 * deltaTime/time each frame. It drives either the ease-in-out curve from Hermite or a plain linear
 * blend. Any other interpolation type leaves alpha unchanged during the loop.
 */
using System.Collections;
using UnityEngine;

public class SpriteFade : MonoBehaviour {
	
	public static IEnumerator FadeAlphaTo(SpriteRenderer[] sprites, float targetAlpha, float time, bool useExactEnd = true,
		InterpolationType type = InterpolationType.Hermite){
		float t = 0.0f;
		Color col = new Color();
		
		float[] startAlpha = new float[sprites.Length];
		for(int i = 0; i < sprites.Length; i++){
			startAlpha[i] = sprites[i].color.a;
		}
		
		// The loop ends on the first frame where t passes 1, so the last step can overshoot. With
		// useExactEnd, targetAlpha is then written exactly.
		while(t <= 1.0){
			t += Time.deltaTime * (1.0f / time);
			for(int i = 0; i < sprites.Length; i++){
				col = sprites[i].color;
				if(type == InterpolationType.Hermite){
				col.a = Hermite(startAlpha[i], targetAlpha, t);
				} else if (type == InterpolationType.Linear){
					col.a = Mathf.Lerp(startAlpha[i], targetAlpha, t);
				}
				sprites[i].color = col;
			}
			yield return null;
		}
		if(useExactEnd){
			for(int i = 0; i < sprites.Length; i++){
				col = sprites[i].color;
				col.a = targetAlpha;
				sprites[i].color = col;
			}
		}
	}
	
	public static IEnumerator FadeAlphaTo(SpriteRenderer sprites, float targetAlpha, float time, bool useExactEnd = true,
		InterpolationType type = InterpolationType.Hermite){
		float t = 0.0f;
		Color col = new Color();
		
		float startAlpha = sprites.color.a;

		
		while(t <= 1.0){
			t += Time.deltaTime * (1.0f / time);
			
			col = sprites.color;
			if(type == InterpolationType.Hermite){
				col.a = Hermite(startAlpha, targetAlpha, t);
			} else if (type == InterpolationType.Linear){
				col.a = Mathf.Lerp(startAlpha, targetAlpha, t);
			}
			sprites.color = col;
			
			yield return null;
		}
		if(useExactEnd){
			col.a = targetAlpha;
			sprites.color = col;
		}
	}
	
	/// <summary>
	/// This is smoothstep, 3v² − 2v³, which starts and ends slowly. For example, v = 0.25 gives
	/// 0.15625 of the way from start to end.
	/// </summary>
	public static float Hermite(float start, float end, float value){
		return Mathf.Lerp(start, end, value*value*(3.0f-2.0f*value));
	}
}
