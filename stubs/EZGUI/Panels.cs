// Stand-in for EZ GUI's UIPanel and its transitions (EZ GUI is not here).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UIPanelManager {
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

public class EZTransition {
	public delegate void OnTransitionEndDelegate(EZTransition transition);

	internal readonly string name;
	readonly List<OnTransitionEndDelegate> endDelegates = new List<OnTransitionEndDelegate>();

	internal EZTransition(string name) {
		this.name = name;
	}

	public void AddTransitionEndDelegate(OnTransitionEndDelegate del) {
		endDelegates.Add(del);
	}

	internal void End() {
		foreach (OnTransitionEndDelegate del in endDelegates.ToArray()) del(this);
	}
}

// A transition draws nothing: it lasts 0.3 s of unscaled time, then calls its end delegates.
// Bring-in activates the panel at once and puts it back where it was when it woke (its scripts park
// it out of view after a dismiss); a dismissed panel stays active, as its scripts keep
// listening for the next bring-in (they subscribe in OnEnable).
public class UIPanel : MonoBehaviour {
	internal const float duration = 0.3f;
	static readonly string[] names = { "Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back" };

	[NonSerialized] EZTransition[] transitions;
	[NonSerialized] EZTransition running;
	float endTime;
	Vector3 home;
	internal bool broughtIn;

	void Awake() {
		home = transform.position;
	}

	EZTransition[] Transitions {
		get {
			if (transitions == null) transitions = Array.ConvertAll(names, n => new EZTransition(n));
			return transitions;
		}
	}

	public EZTransition GetTransition(int index) {
		return Transitions[index];
	}

	public EZTransition GetTransition(UIPanelManager.SHOW_MODE mode) {
		return Transitions[(int)mode];
	}

	// A transition started while another runs replaces it; the replaced one never ends.
	public void StartTransition(string name) {
		int index = Array.IndexOf(names, name);
		running = Transitions[index];
		endTime = EngineHost.realTime + duration;
		broughtIn = index < 2;
		if (broughtIn) {
			transform.position = home;
			gameObject.SetActive(true);
		}
	}

	void Update() {
		if (running != null && EngineHost.realTime >= endTime) {
			EZTransition t = running;
			running = null;
			t.End();
		}
	}
}
