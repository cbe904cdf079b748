/*
 * Holds gamepad navigation links for a UI object, naming the object that receives focus for up,
 * down, left and right. GetNext resolves a direction in three steps: first it steps by index
 * through an attached scroll list, then it falls back to the stored links, then it hands off to a
 * compass found on the parent or grandparent. A target taken from the stored links gets
 * MirrorSender called on it, so it can link back to this object in the opposite direction. GetNext
 * relies on the scroll list, list-item flag and parent compass that Start fills in.
 */
using UnityEngine;

public class UIGamepadCompass : MonoBehaviour
{
    public GameObject nextUp;
    public GameObject nextLeft;
    public GameObject nextRight;
    public GameObject nextDown;

    public bool startHovered=false;

    public string hotkey;

    private UIGamepadCompass _parentCompass;
    public UIGamepadCompass parentCompass
    {
        get { return _parentCompass; }
        set { _parentCompass = value; }
    }

    /// <summary>
    /// Sets the link opposite to the sender's move. For example, if the sender moved DOWN into this
    /// object, nextUp now points back at the sender, overwriting any earlier value. This is ignored
    /// for list items and when the manager's mirrorCompasses is off.
    /// </summary>
    public virtual void MirrorSender(GameObject sendingObject, UIGamepadManager.GAMEPAD_DIRECTION sendingDirection)
    {
        if (!isListItem && UIGamepadManager.instance.mirrorCompasses)
        {
            switch (sendingDirection)
            {
                case UIGamepadManager.GAMEPAD_DIRECTION.DOWN:
                    nextUp = sendingObject;
                    break;
                case UIGamepadManager.GAMEPAD_DIRECTION.UP:
                    nextDown = sendingObject;
                    break;
                case UIGamepadManager.GAMEPAD_DIRECTION.LEFT:
                    nextRight = sendingObject;
                    break;
                case UIGamepadManager.GAMEPAD_DIRECTION.RIGHT:
                    nextLeft = sendingObject;
                    break;
                default:
                    break;
            }
        }
    }

    private UIScrollList _scrollList;
    public UIScrollList scrollList { get { return _scrollList; } set { _scrollList = value; } }

    private bool isListItem;

    /// <summary>
    /// Offsets the index of the list button the manager last recorded as hovered for this object.
    /// For example, index 3 with dir -1 requests item 2. It returns null when there is no scroll
    /// list or the lookup yields nothing.
    /// </summary>
    private GameObject GetNextListItem(int dir)
    {
        if (scrollList != null)
        {
            var info = UIGamepadManager.instance.GetUIGamepadInfo(this.gameObject);
            var lit = scrollList.GetItem(((UIListItem)info.lastHoveredListButton).Index + dir);
            if (lit != null)
            {
                return lit.gameObject;
            }
        }

        return null;
    }

    public GameObject GetNext(UIGamepadManager.GAMEPAD_DIRECTION dir)
    {
        GameObject nextObj=null;

        if (scrollList != null)
        {
            // In a horizontal list RIGHT steps to the higher index and LEFT to the lower one.
            if (scrollList.orientation == UIScrollList.ORIENTATION.HORIZONTAL)
            {
                if (dir == UIGamepadManager.GAMEPAD_DIRECTION.RIGHT)
                {
                    nextObj = GetNextListItem(1);
                }
                else if (dir == UIGamepadManager.GAMEPAD_DIRECTION.LEFT)
                {
                    nextObj = GetNextListItem(-1);
                }
            }

            // In a vertical list UP steps to the lower index and DOWN to the higher one. Any other
            // direction leaves nextObj null, so the stored links apply.
            if (scrollList.orientation == UIScrollList.ORIENTATION.VERTICAL)
            {
                if (dir == UIGamepadManager.GAMEPAD_DIRECTION.UP)
                {
                    nextObj = GetNextListItem(-1);
                }
                else if (dir == UIGamepadManager.GAMEPAD_DIRECTION.DOWN)
                {
                    nextObj = GetNextListItem(1);
                }
            }
        }


        //if we want to mirror the compass values we should not say this object has information we want to keep
        //when populating the next object
        bool thisHasInfo = false;

        if (nextObj != null) { thisHasInfo= true; }

        if (nextObj == null)
        {
            switch (dir)
            {
                case UIGamepadManager.GAMEPAD_DIRECTION.UP:
                    nextObj = nextUp;
                    break;
                case UIGamepadManager.GAMEPAD_DIRECTION.DOWN:
                    nextObj = nextDown;
                    break;
                case UIGamepadManager.GAMEPAD_DIRECTION.LEFT:
                    nextObj = nextLeft;
                    break;
                case UIGamepadManager.GAMEPAD_DIRECTION.RIGHT:
                    nextObj = nextRight;
                    break;
                default:
                    break;
            }
        }
        // With no target from the list or the own links, the parent resolves the direction. This
        // recursion climbs compasses until one yields a target or no parent remains.
        if (nextObj == null && parentCompass != null)
        {
            return parentCompass.GetNext(dir);
        }

        if (nextObj != null && !thisHasInfo)
        {
            // The linked target is expected to carry a UIGamepadCompass, which receives this
            // object and the direction moved.
            nextObj.GetComponent<UIGamepadCompass>().MirrorSender(this.gameObject, dir);
        }

        return nextObj;
    }

    void Start()
    {
        scrollList = gameObject.GetComponent<UIScrollList>();
        // Any UIListItem component marks this object as a list item, which makes MirrorSender
        // ignore incoming links.
        isListItem = (null == gameObject.GetComponent<UIListItem>()) ? false : true;
        var parentTransform = gameObject.transform.parent;
        // Only the parent and then the grandparent are searched. Compasses further up are reached
        // through those compasses' own parentCompass in GetNext.
        if (parentTransform != null)
        {
            parentCompass = parentTransform.gameObject.GetComponent<UIGamepadCompass>();

            if (parentCompass == null)
            {
                var grandparentTransform = parentTransform.parent;
                if (grandparentTransform != null)
                {
                    parentCompass = grandparentTransform.gameObject.GetComponent<UIGamepadCompass>();
                }
            }
        }

        // A non-empty hotkey registers this object's AutoSpriteControlBase with the manager under
        // that key.
        if (hotkey.Length > 0)
        {
            UIGamepadManager.instance.RegisterHotkey(hotkey, this.gameObject.GetComponent<AutoSpriteControlBase>());
        }

        // When startHovered is set, the manager moves hover focus to this object as soon as it
        // starts.
        if (startHovered) {
            UIGamepadManager.instance.HoverFocusTo(gameObject);
        }
    }
}
