using UnityEngine;

/// <summary>
/// Plays frame-by-frame sprite clips on the SpriteRenderer of this object or a child. A one-shot clip
/// stops after its last frame has been shown for one frame time: currentAnimation becomes null. Frame
/// events send their message to this object when their frame is shown.
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
	[System.Serializable]
	public class FrameEvent
	{
		public int frame;
		public string message;
	}

	[System.Serializable]
	public class Animation
	{
		public string name;
		public Sprite[] frames = new Sprite[0];
		public float frameRate = 12;
		public bool loop;
		public FrameEvent[] events = new FrameEvent[0];
	}

	public Animation[] animations = new Animation[0];

	public Animation currentAnimation { get; private set; }

	private SpriteRenderer _renderer;
	private int _frame;
	private float _time;
	private bool _loop;

	public void Play(string name)
	{
		Animation a = Find(name);
		if (a != null && a != currentAnimation) Play(a, a.loop, 0);
	}

	public void Play(string name, bool loop)
	{
		Animation a = Find(name);
		if (a == null) return;
		if (a == currentAnimation) _loop = loop;
		else Play(a, loop, 0);
	}

	public void Play(string name, bool loop, int startFrame)
	{
		Animation a = Find(name);
		if (a != null) Play(a, loop, startFrame);
	}

	public void Stop()
	{
		currentAnimation = null;
	}

	public bool IsPlaying(string name)
	{
		return currentAnimation != null && currentAnimation.name == name;
	}

	public string GetCurrentAnimationName()
	{
		return currentAnimation != null ? currentAnimation.name : null;
	}

	void Update()
	{
		if (currentAnimation == null) return;
		_time += Time.deltaTime;
		// An event handler may start another clip; the loop then goes on with that one.
		while (currentAnimation != null && _time >= 1f / currentAnimation.frameRate) {
			_time -= 1f / currentAnimation.frameRate;
			if (_frame + 1 < currentAnimation.frames.Length) Show(_frame + 1);
			else if (_loop) Show(0);
			else currentAnimation = null;
		}
	}

	Animation Find(string name)
	{
		return System.Array.Find(animations, a => a.name == name);
	}

	void Play(Animation a, bool loop, int startFrame)
	{
		currentAnimation = a;
		_loop = loop;
		_time = 0;
		Show(startFrame);
	}

	void Show(int frame)
	{
		Animation a = currentAnimation;
		_frame = frame;
		if (_renderer == null) _renderer = GetComponentInChildren<SpriteRenderer>();
		if (_renderer != null && frame < a.frames.Length) _renderer.sprite = a.frames[frame];
		foreach (FrameEvent e in a.events) {
			if (e.frame == frame) SendMessage(e.message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
