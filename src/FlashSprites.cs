/*
 * Static coroutines that blink an array of sprites numTimes. Each cycle spends delay seconds
 * flashed and delay seconds normal, so 3 times with a delay of 0.1 takes 0.6 seconds. A
 * MonoBehaviour has to run them through StartCoroutine. FlashSimple and FlashAlpha change only
 * alpha and keep RGB, while FlashColor replaces the whole color.
 */
using System.Collections;
using UnityEngine;

public class FlashSprites {

	public static IEnumerator FlashSimple(SpriteRenderer[] sprites, int numTimes, float delay, bool disable=false) {

		for (int loop = 0; loop < numTimes; loop++) {            
			for (int i = 0; i<sprites.Length; i++){
				// With disable set, the renderer is hidden instead of the sprite being set to half
				// alpha.
				if (disable){
					sprites[i].renderer.enabled = false;
				} else {
					sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, 0.5f);
				}
			}
			yield return new WaitForSeconds(delay);
			
			for (int i = 0; i<sprites.Length; i++){
				if (disable){
					sprites[i].renderer.enabled = true;
				} else {
					// Alpha is restored to 1, not to whatever alpha the sprite had before.
					sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, 1f);
				}	
			}
			yield return new WaitForSeconds(delay);
			
		}
	}
	
	public static IEnumerator FlashAlpha(SpriteRenderer[] sprites, int numTimes, float delay, float targetAlpha) {

		for (int loop = 0; loop < numTimes; loop++) {            
			for (int i = 0; i<sprites.Length; i++){
				sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, targetAlpha);
			}
			yield return new WaitForSeconds(delay);
			
			for (int i = 0; i<sprites.Length; i++){
				sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, 1);
			}
			yield return new WaitForSeconds(delay);
		}
	}
	
	/// <summary>
	/// With disable set, the renderer is shown during the colored phase and hidden during the white
	/// phase. After the last cycle every sprite is shown again and left white, so sprites never end
	/// hidden.
	/// </summary>
	public static IEnumerator FlashColor(SpriteRenderer[] sprites, int numTimes, float delay, Color targetColor, bool disable=false) {

		for (int loop = 0; loop < numTimes; loop++) {            
			for (int i = 0; i<sprites.Length; i++){
				if (disable){
					sprites[i].renderer.enabled = true;
				}
				sprites[i].color = targetColor;
			}
			yield return new WaitForSeconds(delay);
			
			for (int i = 0; i<sprites.Length; i++){
				if (disable){
					sprites[i].renderer.enabled = false;
				}
				sprites[i].color = Color.white;
			}
			yield return new WaitForSeconds(delay);

			if (loop == numTimes-1){
				for (int i = 0; i<sprites.Length; i++){
					if (disable){
						sprites[i].renderer.enabled = true;
					}
					sprites[i].color = Color.white;
				}	
			}
		}
	}
}
