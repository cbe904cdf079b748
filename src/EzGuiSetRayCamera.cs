/*
 * Once at start, points the sibling UI manager's first UI camera and its ray camera at the camera
 * of the GuiCamera-tagged object.
 */
using UnityEngine;

public class EzGuiSetRayCamera : MonoBehaviour {
    private UIManager _uiManager;
    void Awake() {
        _uiManager = GetComponent<UIManager>();
    }

    void Start () {
        _uiManager.uiCameras[0].camera = GameObject.FindGameObjectWithTag("GuiCamera").camera;

        _uiManager.rayCamera = GameObject.FindGameObjectWithTag("GuiCamera").camera;
    }
}
