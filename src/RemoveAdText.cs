/*
 * Shows the state of the ad-free purchase on a SpriteText. It begins as a processing message. It
 * switches to a completed message when IAPManager reports the purchase, and to a failure message
 * when the Google billing events report a failed inventory query or purchase.
 */
using UnityEngine;

public class RemoveAdText : MonoBehaviour
{
    private SpriteText _text;
	// Use this for initialization
	void Awake () 
    {
        _text = GetComponent<SpriteText>();
        // Set in Awake, so the processing text is in place before any purchase event can replace
        // it.
        _text.Text = "Processing......";
	}

    void OnEnable()
    {
        IAPManager.OnPurchaseAdFreeMode += SuccessText;
        Prime31.GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        Prime31.GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
    }

    void OnDisable()
    {
        IAPManager.OnPurchaseAdFreeMode -= SuccessText;
        Prime31.GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        Prime31.GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent; 
    }

    void SuccessText()
    {
        _text.Text = "Puchase Completed";
    }

    void QueryInventoryFailedEvent(string error)
    {
        // The error text and response code are not shown; both failure events give the same
        // message.
        _text.Text = "Purchase Failed!";
    }

    void PurchaseFailedEvent(string error, int response)
    {
        _text.Text = "Purchase Failed!";
    }
}
