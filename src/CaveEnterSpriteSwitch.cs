/*
 * Swaps the enter prompt between a tap sprite and a press-X sprite as CheckForControllers reports
 * a joystick connecting or disconnecting, starting on the tap sprite until the first report.
 */
using UnityEngine;

public class CaveEnterSpriteSwitch : MonoBehaviour 
{    
    public Sprite tapToEnter;
    public Sprite pressXToEnter;

    private SpriteRenderer _spriteRenderer;

    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _spriteRenderer.sprite = tapToEnter;
    }
        
    void OnEnable()
    {
        CheckForControllers.OnConnectedJoystick += JoystickConnected;
    }
    
    void OnDisable()
    {
        CheckForControllers.OnConnectedJoystick -= JoystickConnected;
    }

    void JoystickConnected(bool connected)
    {
        _spriteRenderer.sprite = connected? pressXToEnter : tapToEnter;
    }

}
