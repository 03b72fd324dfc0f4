/*
 * Keeps one persistent object that connects handlers to the Unibill billing events and then starts
 * Unibiller. The first instance becomes the static singleton and survives scene loads, and any
 * later one destroys itself. If the inventory resource cannot be loaded, it logs an error and
 * deactivates before subscribing to anything. Restored transactions and completed purchases are
 * passed on to an SDK singleton, while other outcomes are only logged.
 */
using System;
using Unibill;
using Unibill.Impl;
using UnityEngine;

[AddComponentMenu("Unibill/UnibillDemo")]
public class UnibillDemo : MonoBehaviour 
{
	private static UnibillDemo instance = null;

	void Start()
	{
		// Remove any existing instances of this game object, allowing us to
		// take advantage of the singleton design pattern.
		if (instance) 
		{
			// DestroyImmediate removes the duplicate at once, so it subscribes to nothing.
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		
		DontDestroyOnLoad(gameObject);
		
		// Check to ensure the game object has been setup correctly.
		if(Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}

		// Subscribing comes before Initialise, so every handler is in place when Initialise runs.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;
		Unibiller.onDownloadProgressedEvent += (item, progress) => Debug.Log(item + " " + progress);
		Unibiller.onDownloadFailedEvent += (arg1, arg2) => Debug.LogError(arg2);
		Unibiller.onDownloadCompletedEventString += (obj, dir) =>
		{
			Debug.Log("Completed download: " + obj);
			// Every file in the download directory is logged by name. Contents are printed only
			// for names ending in "txt" that are under 10000 bytes.
			foreach(var file in new System.IO.DirectoryInfo(dir).GetFiles())
			{
				Debug.Log(file.Name);
				if(file.Name.EndsWith("txt") && file.Length < 10000)
					Debug.Log(Unibill.Impl.Util.ReadAllText(file.FullName));
			}};

		Unibiller.Initialise();
	}

	public static UnibillDemo Instance
	{
		get
		{
			return instance;
		}
	}

	private void onBillerReady(UnibillState state)
	{
		Debug.Log ("onBillerReady:" + state);
	}


    private void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");

        // The restore result is passed on unchanged, whether it succeeded or failed.
        ZallalinSDK.Instance().onTransactionsRestoredEvent(success);
    }

    private void onPurchased(PurchaseEvent e)
    {
        ZallalinSDK.Instance().OnBuy();

        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);
		// The count comes from Unibiller for the purchased item, so it includes this purchase.
		Debug.Log (string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
    }

    private void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    private void onDeferred(PurchasableItem item)
    {
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

    private void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
    }

}
