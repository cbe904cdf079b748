/*
 * Removes the remove-ad button's object when the saved "HasUnlockedADFreeMode" flag is already
 * true at Awake. It also removes it as soon as IAPManager reports an ad-free purchase.
 */
using UnityEngine;

public class RemoveAdButtonActivator : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("RemoveAdButtonActivator");
        if (SaveData.GetBool("HasUnlockedADFreeMode", false) == true)
        {
            Destroy(gameObject);
        }
    }
    void OnEnable()
    {
        IAPManager.OnPurchaseAdFreeMode += DisableButton;
    }

    void OnDisable()
    {
        IAPManager.OnPurchaseAdFreeMode -= DisableButton;
    }

    void DisableButton()
    {
        Destroy(gameObject);
    }
}
