using UnityEngine;
using System.Collections;

// Basic enemy health bar
public class EnemiesHealthBar : MonoBehaviour 
{
	public Transform redBar; // The red bar inside the life bar
	public int health; // The maximum health that the enemy can have
	
	private SpriteRenderer[] _spriteRenderer;

	private float _lastActivateTime;
	private Vector3 _localScale = Vector3.one;
	private float _timeToFadeOut = 1f;
	private IEnumerator _fadeOut;

	public float decreaseStep //The total life bar decrease for each attack
	{
		// Same step as the boss bar: health 100 gives 0.1 per hit, health 25 gives 0.4.
		get{ return 1f/(health/10f);}
	}

	void Start()
	{
		_spriteRenderer = GetComponentsInChildren<SpriteRenderer>();
		Color tempColor = new Color();

		// Set all the alpha to 0f
		for(int i = 0; i < _spriteRenderer.Length; i++)
		{
			tempColor = _spriteRenderer[i].color;
			tempColor.a = 0;
			_spriteRenderer[i].color = tempColor;
			_spriteRenderer[i].enabled = false;
		}
	}

	public void DecreaseHealtBar()
	{	
		// Restarting the countdown on every hit keeps the bar visible until one second after the
		// last hit.
		StopCoroutine("CheckTime");
		// A fade-out already under way is stopped too, so it doesn't hide the bar after this hit.
		if (_fadeOut != null) StopCoroutine(_fadeOut);

		// Enable the renzer if necessary plus optimized fade out (only need to fade in)
		for(int i = 0; i < _spriteRenderer.Length; i++)
		{
			_spriteRenderer[i].enabled = true;
		}

		StartCoroutine(SpriteFade.FadeAlphaTo(_spriteRenderer, 1f, 0.2f, false, InterpolationType.Hermite));

		_lastActivateTime = Time.time;
		
		// Decrease the life bar depending of the number of attack. Optimized (no need to check for texture position and scale)
		_localScale.x -= decreaseStep;
		redBar.localScale = _localScale;
		
		// Check if the object have to be disable
		StartCoroutine("CheckTime");
	}

	public void ResetHealthBar()
	{
        _localScale = Vector3.one;
	}
	
	IEnumerator CheckTime()
	{
		while(Time.time - _lastActivateTime < _timeToFadeOut)
		{
			yield return null;
		}

		_fadeOut = SpriteFade.FadeAlphaTo(_spriteRenderer, 0f, 0.5f, false, InterpolationType.Hermite);
		StartCoroutine(_fadeOut);
		
		// Renderers are disabled only after the 0.5s fade finishes.
		yield return new WaitForSeconds(0.5f);
		
		// Disable <renderer> for optimization
		for(int i = 0; i < _spriteRenderer.Length; i++)
		{
			_spriteRenderer[i].enabled = false;
		}
	}
}
