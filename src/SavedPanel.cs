/*
 * Shows a brief panel when GameManager reports a found villager. The panel plays "Bring In
 * Forward", and 1.25 seconds later a coroutine plays "Dismiss Back". The panel starts at (0, 100,
 * 0) and goes back there whenever the transition at index 3 ends. Both steps set
 * UIManager.blockInput to false.
 */
using UnityEngine;
using System.Collections;

public class SavedPanel : MonoBehaviour
{
    // Private Fields.
    //=================
    private UIPanel _uiPanel;
    private Vector3 _safePosition = new Vector3(0.0f, 100.0f, 0.0f);

	// Public Methods.
	//=================
	public SavedPanel()
    {
        // This is a constructor.
    }

    // Unity Methods.
    //================
    private void Awake()
    {
        _uiPanel = GetComponent<UIPanel>();

        EZTransition trans = _uiPanel.GetTransition(3);

        trans.AddTransitionEndDelegate(TransitionComplete);
    }

	private void OnEnable()
    {
        GameManager.OnFoundVillager += BringPanelForward;
    }

    private void OnDisable()
    {
        GameManager.OnFoundVillager -= BringPanelForward;
    }

    private void Start()
    {
        // Start places the panel at the parked position, so it begins there before the first
        // villager event.
        transform.position = _safePosition;
    }

    // Private Methods.
    //==================
    private void TransitionComplete(EZTransition _trans)
    {
        _uiPanel.transform.position = _safePosition;
    }

    private IEnumerator DismmissBack()
    {
        // WaitForSeconds counts scaled time, so with a time scale of zero the dismissal waits.
        yield return new WaitForSeconds(1.25f);

        PanelDismissBack();
    }

    private void BringPanelForward()
    {
        _uiPanel.StartTransition("Bring In Forward");

        UIManager.instance.blockInput = false;

        // Two villagers found within 1.25 s start two timers, and each one plays the dismiss
        // transition.
        StartCoroutine("DismmissBack");
    }

    private void PanelDismissBack()
    {
        _uiPanel.StartTransition("Dismiss Back");

        UIManager.instance.blockInput = false;
    }
}
