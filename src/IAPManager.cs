/*
 * Handles the single ad-removal purchase through Google Play billing. Once billing is reported
 * supported, it queries the inventory for that product. From the result it sets or clears the
 * HasUnlockedADFreeMode save flag and raises OnPurchaseAdFreeMode or OnFailDoubleCheck. A purchase
 * starts from the main menu's remove-ad request, but only after billing support is known, and a
 * successful purchase sets the same flag. Start raises the unlock event again when the flag is
 * already saved.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;
public class IAPManager : MonoBehaviour {
public static event Action OnPurchaseAdFreeMode;
public static event Action OnFailDoubleCheck;
bool _billingSupported;
/// <summary>
/// Stops inventory queries from overlapping: it is cleared when a query is sent and set again when
/// the query succeeds or fails.
/// </summary>
bool _canCheckQuerry=true;
void Awake(){
	string publicKey="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	Prime31.GoogleIAB.init(publicKey);	
	}
void OnEnable(){
	GuiManagerMainMenu.OnCallRemoveAd+=RemoveAd;

	GoogleIABManager.billingSupportedEvent+=BillingSupportedEvent;
	GoogleIABManager.billingNotSupportedEvent+=BillingNotSupportedEvent;
	GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
	GoogleIABManager.queryInventoryFailedEvent+=QueryInventoryFailedEvent;
	GoogleIABManager.purchaseSucceededEvent+=PurchaseSucceededEvent;
	GoogleIABManager.purchaseFailedEvent+=PurchaseFailedEvent;
}
void OnDisable(){
	GuiManagerMainMenu.OnCallRemoveAd-=RemoveAd;

	GoogleIABManager.billingSupportedEvent-=BillingSupportedEvent;
	GoogleIABManager.billingNotSupportedEvent-=BillingNotSupportedEvent;
	GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
	GoogleIABManager.queryInventoryFailedEvent-=QueryInventoryFailedEvent;
	GoogleIABManager.purchaseSucceededEvent-=PurchaseSucceededEvent;
	GoogleIABManager.purchaseFailedEvent-=PurchaseFailedEvent;
}
void Start(){
	if(SaveData.GetBool("HasUnlockedADFreeMode",false)){
		if(OnPurchaseAdFreeMode!=null){
			OnPurchaseAdFreeMode();
		}
	}
}
void RemoveAd ()
{
		// This stays false until billingSupportedEvent arrives, so a request made before then does
		// nothing.
		if(_billingSupported){
			GoogleIAB.purchaseProduct("swordofxolan_remove_ad");
		}
}

/// Billing is supported, Restore all purchase
void BillingSupportedEvent()
{
	_billingSupported=true;
	Restore();
}
/// Billing is not supported
void BillingNotSupportedEvent(string error)
{
	_billingSupported = false;
}
/// Restore All items;
void QueryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
{
	// 999 means not found. Both loops keep the last matching index, so the flag changes only when
	// the product appears in both the purchase list and the SKU list.
	int _purchasesIndex=999;
	int _skusIndex=999;
	for (int i = 0;i< purchases.Count;i++)
	{
		if ( purchases[i].packageName== "com.Galnedor.SwordOfXolan" && purchases[i].productId == "swordofxolan_remove_ad")
		{
			_purchasesIndex = i;
		}
	}

	for (int i = 0; i < skus.Count;i++)
	{
		if ( skus[i].productId == "swordofxolan_remove_ad" )
		{
			_skusIndex = i;
		}
	}

	if ( _purchasesIndex!=999 && _skusIndex!=999)
	{
		// Canceled or refunded clears the flag and raises OnFailDoubleCheck; any other purchase
		// state leaves the saved flag unchanged.
		if ( purchases[_purchasesIndex].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			UnlockAdFreeMode();
		}else if( purchases[_purchasesIndex].purchaseState == GooglePurchase.GooglePurchaseState.Canceled || purchases[_purchasesIndex].purchaseState == GooglePurchase.GooglePurchaseState.Refunded){
			LockAdFreeMode();
		}
	}
	_canCheckQuerry = true;
}
void QueryInventoryFailedEvent(string error)
{
	_canCheckQuerry=true;
}
void PurchaseSucceededEvent( GooglePurchase purchase ){
	UnlockAdFreeMode();
}
void PurchaseFailedEvent( string error, int response ){
	
}

void Restore(){
		if(_canCheckQuerry){
			_canCheckQuerry=false;
			string[] _skus=new string[]{"swordofxolan_remove_ad"};
				GoogleIAB.queryInventory(_skus);
		}
}
void UnlockAdFreeMode(){
	SaveData.SetBool("HasUnlockedADFreeMode",true,false);
	if(OnPurchaseAdFreeMode!=null){
		OnPurchaseAdFreeMode();
	}
}
void LockAdFreeMode(){
	SaveData.SetBool("HasUnlockedADFreeMode",false,false);
	if(OnFailDoubleCheck!=null){
		OnFailDoubleCheck();
	}
}
}
