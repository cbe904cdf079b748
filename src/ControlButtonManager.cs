/*
 * Builds the on-screen touch controls: a left group of movement arrows and a right group of jump,
 * attack and spell buttons. Each button goes to its saved position if one exists, otherwise to a
 * screen corner plus a default offset chosen by the physical screen width. Awake creates both
 * groups and wires each button's control and configure children into the MovementButtons and
 * ActionButtons components. The confirm and back events save any moved button, the reset event
 * deletes saved positions and moves buttons back, and a joystick connection hides the buttons.
 */
using UnityEngine;

public class ControlButtonManager : MonoBehaviour 
{
    public GameObject controlButtons;
    public GameObject actionButtons;

    public GameObject leftArrowButton;
    public GameObject rightArrowButton;

    public GameObject jumpButton;
    public GameObject attackButton;
    public GameObject spellAttackButton;

    private GameObject instantiatedLeftArrow;
    private GameObject instantiatedRightArrow;
    private GameObject instantiatedJump;
    private GameObject instantiatedAttack;
    private GameObject instantiatedSpellAttack;

    /// <summary>
    /// Physical screen width in centimetres. Screens at or above this width use the smaller default
    /// offsets.
    /// </summary>
    private float _deviceSizeThreshold = 15;

    public float deviceRealSize
    {
        // Pixels divided by dpi gives inches, and 2.54 converts to centimetres. For example, 2048
        // px at 264 dpi is about 7.76 in, or about 19.7 cm, which is at or above the 15 threshold.
        get { return Screen.width / Screen.dpi * 2.54f; }
    }

    public float oneUnitSize
    {
        get
        {
            // Reduces to GUI camera visible width in world units divided by screen width in
            // centimetres, that is, units per centimetre. For example, orthographic size 5 at
            // aspect 4:3 gives 13.33 units, and 13.33 / 19.7 cm is about 0.68.
            Camera guiCamera = GameObject.FindGameObjectWithTag("GuiCamera").camera;
            float cameraUnits = guiCamera.orthographicSize * 2 * guiCamera.aspect;
            return (Screen.width / deviceRealSize) / (Screen.width / cameraUnits);
        }
    }

    // OFFSETS
    public Vector3 leftArrowOffset
    {
        get
        {
            // The offset applies only when no position has been saved. A saved value is already
            // the final world position, so its offset is zero.
            if (!SaveData.HasKey("LeftArrowConfiguredPosition"))
            {
                if (deviceRealSize >= _deviceSizeThreshold)
                {
                    // For example, a 19.7 cm screen with nothing saved puts the left arrow at
                    // bottomLeft + (0.5, 0.5); a 10 cm screen puts it at bottomLeft + (0.75, 0.5).
                    return new Vector3(.5f, .5f); 
                }
                else
                {
                    return new Vector3(.75f, .5f); 
                }
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    public Vector3 rightArrowOffset
    {
        get
        {
            // Same rule as the left arrow. The right arrow sits further along x from bottomLeft:
            // 2.5 on wide screens, 3.25 on narrow ones.
            if (!SaveData.HasKey("RightArrowConfiguredPosition"))
            {
                if (deviceRealSize >= _deviceSizeThreshold)
                {
                    return new Vector3(2.5f, .5f);
                }
                else
                {
                    return new Vector3(3.25f, .5f);
                }
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    public Vector3 leftArrowSavedPosition
    {
        // Falls back to the bottom-left corner. Added to leftArrowOffset, this gives the default
        // position.
        get { return SaveData.HasKey("LeftArrowConfiguredPosition") ? SaveData.GetVector3("LeftArrowConfiguredPosition") : ScreenPlacement.bottomLeft; }
    }

    public Vector3 rightArrowSavedPosition
    {
        get { return SaveData.HasKey("RightArrowConfiguredPosition") ? SaveData.GetVector3("RightArrowConfiguredPosition") : ScreenPlacement.bottomLeft; }
    }

    public Vector3 leftArrowinstantiatePosition
    {
        // Either saved position plus zero, or corner plus default offset. ExitEditMode compares
        // against this value and Reset restores it.
        get { return leftArrowSavedPosition + leftArrowOffset; }
    }

    public Vector3 rightArrowinstantiatePosition
    {
        get { return rightArrowSavedPosition + rightArrowOffset; }
    }

    public Vector3 jumpOffset
    {
        get
        {
            if (!SaveData.HasKey("JumpConfiguredPosition"))
            {
                if (deviceRealSize >= _deviceSizeThreshold)
                {
                    // The action buttons are measured from bottomRight, so negative x moves them
                    // left into the screen.
                    return new Vector3(-.5f, .5f);
                }
                else
                {
                    return new Vector3(-.75f, .5f);
                }
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    public Vector3 attackOffset
    {
        get
        {
            if (!SaveData.HasKey("AttackConfiguredPosition"))
            {
                if (deviceRealSize >= _deviceSizeThreshold)
                {
                    return new Vector3(-2.5f, .5f);
                }
                else
                {
                    return new Vector3(-3.25f, .5f);
                }
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    public Vector3 spellAttackOffset
    {
        get
        {
            if (!SaveData.HasKey("SpellAttackConfiguredPosition"))
            {
                if (deviceRealSize >= _deviceSizeThreshold)
                {
                    // The spell button sits above the jump column: 2.5 up on wide screens, 3 up on
                    // narrow ones.
                    return new Vector3(-.5f, 2.5f);
                }
                else
                {
                    return new Vector3(-.75f, 3f);
                }
            }
            else
            {
                return Vector3.zero;
            }
        }
    }


    public Vector3 jumpSavedPosition
    {
        get { return SaveData.HasKey("JumpConfiguredPosition") ? SaveData.GetVector3("JumpConfiguredPosition") : ScreenPlacement.bottomRight; }
    }

    public Vector3 attackSavedPosition
    {
        get { return SaveData.HasKey("AttackConfiguredPosition") ? SaveData.GetVector3("AttackConfiguredPosition") : ScreenPlacement.bottomRight; }
    }

    public Vector3 spellAttackSavedPosition
    {
        get { return SaveData.HasKey("SpellAttackConfiguredPosition") ? SaveData.GetVector3("SpellAttackConfiguredPosition") : ScreenPlacement.bottomRight; }
    }

    public Vector3 jumpInstantiatePosition
    {
        get { return jumpSavedPosition + jumpOffset; }
    }

    public Vector3 attackInstantiatePosition
    {
        get { return attackSavedPosition + attackOffset; }
    }

    public Vector3 spellAttackInstantiatePosition
    {
        get { return spellAttackSavedPosition + spellAttackOffset; }
    }

    void Awake()
    {
        ParentToSelectedObject.ParentToObjectWithTag(transform, "Managers");

        // Both groups use ScreenPlacement corners, and outside MainMenu they need GuiManager to
        // exist already.
        InstantiateMovementButtons();
        InstantiateActionButtons();
    }

    void OnEnable()
    {
        ConfirmButtonControl.OnExitConfigureButtons += ExitEditMode;
        ResetButtonControl.OnResetConfigureButtons += Reset;
        CheckForControllers.OnConnectedJoystick += JoystickConnected;
        GuiManager.OnPressedBackButton += ExitEditMode;
    }

    void OnDisable()
    {
        ConfirmButtonControl.OnExitConfigureButtons -= ExitEditMode;
        ResetButtonControl.OnResetConfigureButtons -= Reset;
        CheckForControllers.OnConnectedJoystick -= JoystickConnected;
        GuiManager.OnPressedBackButton -= ExitEditMode;
    }

    private void InstantiateMovementButtons()
    {
        // The container is placed at the corner. Each button is created at its own computed world
        // position, and assigning transform.parent keeps that world position.
        GameObject instantiatedControlButtons = Instantiate(controlButtons, ScreenPlacement.bottomLeft, Quaternion.identity) as GameObject;
        instantiatedLeftArrow = Instantiate(leftArrowButton, leftArrowinstantiatePosition, Quaternion.identity) as GameObject;
        instantiatedRightArrow = Instantiate(rightArrowButton, rightArrowinstantiatePosition, Quaternion.identity) as GameObject;

        instantiatedLeftArrow.transform.parent = instantiatedControlButtons.transform;
        instantiatedRightArrow.transform.parent = instantiatedControlButtons.transform;

        // Hands MovementButtons the named "Control" and "Configure" children of each arrow, so the
        // prefabs must contain children with exactly these names.
        instantiatedControlButtons.GetComponent<MovementButtons>().leftArrow = instantiatedLeftArrow.transform.FindChild("LeftArrowControl");
        instantiatedControlButtons.GetComponent<MovementButtons>().leftArrowConfigure = instantiatedLeftArrow.transform.FindChild("LeftArrowConfigure");
        instantiatedControlButtons.GetComponent<MovementButtons>().rightArrow = instantiatedRightArrow.transform.FindChild("RightArrowControl");
        instantiatedControlButtons.GetComponent<MovementButtons>().rightArrowConfigure = instantiatedRightArrow.transform.FindChild("RightArrowConfigure");

        // In the MainMenu scene the container stays at the scene root instead of going under the
        // GUI root.
        if (Application.loadedLevelName == "MainMenu")
        {
            return;
        }

        instantiatedControlButtons.transform.parent = GuiManager.Instance.guiRoot;
    }

    private void InstantiateActionButtons()
    {
        GameObject instantiatedActionButtons = Instantiate(actionButtons, ScreenPlacement.bottomRight, Quaternion.identity) as GameObject;
        instantiatedJump = Instantiate(jumpButton, jumpInstantiatePosition, Quaternion.identity) as GameObject;
        instantiatedAttack = Instantiate(attackButton, attackInstantiatePosition, Quaternion.identity) as GameObject;
        instantiatedSpellAttack = Instantiate(spellAttackButton, spellAttackInstantiatePosition, Quaternion.identity) as GameObject;

        instantiatedJump.transform.parent = instantiatedActionButtons.transform;
        instantiatedAttack.transform.parent = instantiatedActionButtons.transform;
        instantiatedSpellAttack.transform.parent = instantiatedActionButtons.transform;

        // Same wiring as the arrows. Each action button prefab must contain matching "Control" and
        // "Configure" children.
        instantiatedActionButtons.GetComponent<ActionButtons>().jumpButton = instantiatedJump.transform.FindChild("JumpControl");
        instantiatedActionButtons.GetComponent<ActionButtons>().jumpButtonConfigure = instantiatedJump.transform.FindChild("JumpConfigure");

        instantiatedActionButtons.GetComponent<ActionButtons>().attackButton = instantiatedAttack.transform.FindChild("AttackControl");
        instantiatedActionButtons.GetComponent<ActionButtons>().attackButtonConfigure = instantiatedAttack.transform.FindChild("AttackConfigure");

        instantiatedActionButtons.GetComponent<ActionButtons>().spellAttackButton = instantiatedSpellAttack.transform.FindChild("SpellAttackControl");
        instantiatedActionButtons.GetComponent<ActionButtons>().spellAttackConfigure = instantiatedSpellAttack.transform.FindChild("SpellAttackConfigure");

        if (Application.loadedLevelName == "MainMenu")
        {
            return;
        }

        instantiatedActionButtons.transform.parent = GuiManager.Instance.guiRoot;
    }

    /// <summary>
    /// Writes a position only when a button's world position differs from its current computed
    /// position. For example, a left arrow dragged from its default to (2, 1) is saved; on the next
    /// call its computed position is (2, 1) plus zero offset, so nothing is written unless it moved
    /// again.
    /// </summary>
    private void ExitEditMode()
    {
        // Store the current position if the position is different than the saved one
        // Left arrow
        if (instantiatedLeftArrow.transform.position != leftArrowinstantiatePosition)
        SaveData.SetVector3("LeftArrowConfiguredPosition", instantiatedLeftArrow.transform.position, true);

        // Right arrow
        if (instantiatedRightArrow.transform.position != rightArrowinstantiatePosition)
        SaveData.SetVector3("RightArrowConfiguredPosition", instantiatedRightArrow.transform.position, true);

        // Jump
        if (instantiatedJump.transform.position != jumpInstantiatePosition)
        SaveData.SetVector3("JumpConfiguredPosition", instantiatedJump.transform.position, true);

        // Attack
        if (instantiatedAttack.transform.position != attackInstantiatePosition)
        SaveData.SetVector3("AttackConfiguredPosition", instantiatedAttack.transform.position, true);

        // Spell attack
        if (instantiatedSpellAttack.transform.position != spellAttackInstantiatePosition)
        SaveData.SetVector3("SpellAttackConfiguredPosition", instantiatedSpellAttack.transform.position, true);
    }

    /// <summary>
    /// Deletes each button's key along with its X, Y and Z keys. HasKey then reports no saved
    /// position, so the properties fall back to corner plus default offset, and the live buttons
    /// are moved there at once.
    /// </summary>
    private void Reset()
    {
        SaveData.DeleteKey("LeftArrowConfiguredPosition");
        SaveData.DeleteKey("LeftArrowConfiguredPositionX");
        SaveData.DeleteKey("LeftArrowConfiguredPositionY");
        SaveData.DeleteKey("LeftArrowConfiguredPositionZ");

        SaveData.DeleteKey("RightArrowConfiguredPosition");
        SaveData.DeleteKey("RightArrowConfiguredPositionX");
        SaveData.DeleteKey("RightArrowConfiguredPositionY");
        SaveData.DeleteKey("RightArrowConfiguredPositionZ");

        SaveData.DeleteKey("JumpConfiguredPosition");
        SaveData.DeleteKey("JumpConfiguredPositionX");
        SaveData.DeleteKey("JumpConfiguredPositionY");
        SaveData.DeleteKey("JumpConfiguredPositionZ");

        SaveData.DeleteKey("AttackConfiguredPosition");
        SaveData.DeleteKey("AttackConfiguredPositionX");
        SaveData.DeleteKey("AttackConfiguredPositionY");
        SaveData.DeleteKey("AttackConfiguredPositionZ");

        SaveData.DeleteKey("SpellAttackConfiguredPosition");
        SaveData.DeleteKey("SpellAttackConfiguredPositionX");
        SaveData.DeleteKey("SpellAttackConfiguredPositionY");
        SaveData.DeleteKey("SpellAttackConfiguredPositionZ");

        instantiatedLeftArrow.transform.position = leftArrowinstantiatePosition;
        instantiatedRightArrow.transform.position = rightArrowinstantiatePosition;
        instantiatedJump.transform.position = jumpInstantiatePosition;
        instantiatedAttack.transform.position = attackInstantiatePosition;
        instantiatedSpellAttack.transform.position = spellAttackInstantiatePosition;
    }

    /// <summary>
    /// Hides the five buttons while a joystick is connected and shows them again on disconnect. The
    /// two container objects stay active.
    /// </summary>
    private void JoystickConnected(bool connected)
    {
        instantiatedLeftArrow.gameObject.SetActive(!connected);
        instantiatedRightArrow.gameObject.SetActive(!connected);

        instantiatedJump.gameObject.SetActive(!connected);
        instantiatedAttack.gameObject.SetActive(!connected);
        instantiatedSpellAttack.gameObject.SetActive(!connected);
    }
}
