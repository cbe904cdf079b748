/*
 * Holds the current min/max bound transforms for the camera, chosen from two states found under
 * the object tagged "CameraBoundsRoot". Awake finds the four bound points by child name and starts
 * in the first state. Each LevelDoorTrigger.ActivateInputs call with true swaps to the other state
 * and raises OnChangeCameraBoundsState, so listeners can re-read minBounds and maxBounds; a call
 * with false is ignored.
 */
using System;
using UnityEngine;

public class CameraBoundsManager : UnitySingleton<CameraBoundsManager>
{
    public enum BoundsState { FirstState, SecondState }

    /// <summary>
    /// Bound points in force now. They are always replaced together with maxBounds and boundsState.
    /// </summary>
    public Transform minBounds { get; private set; }
    public Transform maxBounds { get; private set; }
    public BoundsState boundsState { get; private set; }

    private Transform _minBoundsFirstState;
    private Transform _maxBoundsFirstState;

    private Transform _minBoundsSecondState;
    private Transform _maxBoundsSecondState;

    public static event Action OnChangeCameraBoundsState;

    void Awake()
    {
        ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

        GameObject cameraBoundsRoot = GameObject.FindGameObjectWithTag("CameraBoundsRoot");
        // The root must have children named exactly "_BoundsFirstState" and "_BoundsSecondState",
        // each holding "_MinBoundsPoint" and "_MaxBoundsPoint".
        Transform boundsStateOne = cameraBoundsRoot.transform.FindChild("_BoundsFirstState");
        Transform boundsStateTwo = cameraBoundsRoot.transform.FindChild("_BoundsSecondState");

        _minBoundsFirstState = boundsStateOne.FindChild("_MinBoundsPoint");
        _maxBoundsFirstState = boundsStateOne.FindChild("_MaxBoundsPoint");

        _minBoundsSecondState = boundsStateTwo.transform.FindChild("_MinBoundsPoint");
        _maxBoundsSecondState = boundsStateTwo.transform.FindChild("_MaxBoundsPoint");

        boundsState = BoundsState.FirstState;
        minBounds = _minBoundsFirstState;
        maxBounds = _maxBoundsFirstState;
    }

    void OnEnable()
    {
        LevelDoorTrigger.ActivateInputs += ChangeBoundsState;
    }

    void OnDisable()
    {
        LevelDoorTrigger.ActivateInputs -= ChangeBoundsState;
    }

    private void ChangeBoundsState(bool isActive)
    {
        if (isActive)
        {
            // Toggles between states, so two activations return to the first state.
            switch (boundsState)
            {
                case BoundsState.FirstState:
                    boundsState = BoundsState.SecondState;
                    minBounds = _minBoundsSecondState;
                    maxBounds = _maxBoundsSecondState;
                    break;

                case BoundsState.SecondState:
                    boundsState = BoundsState.FirstState;
                    minBounds = _minBoundsFirstState;
                    maxBounds = _maxBoundsFirstState;
                    break;
            }

            // Raised after both bounds have been replaced, so handlers see a matching pair.
            if (OnChangeCameraBoundsState != null)
            {
                OnChangeCameraBoundsState();
            }
        }
    }
}
