// Stand-in for the Unibill billing library: it reads the inventory and answers unpaid; purchase and restore events come only from a test's own call on the stand-in API.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id;
    public string name;

    public PurchasableItem(string id, string name)
    {
        Id = id;
        this.name = name;
    }

    public override string ToString() { return Id; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem;
    public string Receipt;

    public PurchaseEvent(PurchasableItem item, string receipt)
    {
        PurchasedItem = item;
        Receipt = receipt;
    }
}

public static class Unibiller
{
    const string CountKeyPrefix = "Unibill_PurchaseCount_";

    static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
#pragma warning disable CS0067 // cancel, failure, deferral and downloads come only from a real store
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseDeferred;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
    public static event Action<PurchasableItem, string> onDownloadFailedEvent;
    public static event Action<PurchasableItem, string> onDownloadCompletedEventString;
#pragma warning restore CS0067

    /// <summary>Reads Resources/unibillInventory.json and reports whether billing is ready.</summary>
    public static void Initialise()
    {
        items.Clear();
        TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
        UnibillState state = UnibillState.CRITICAL_ERROR;
        if (inventory != null)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(inventory.text))
                {
                    foreach (JsonElement e in doc.RootElement.GetProperty("items").EnumerateArray())
                    {
                        string id = e.GetProperty("id").GetString();
                        string name = e.TryGetProperty("name", out JsonElement n) ? n.GetString() : id;
                        items[id] = new PurchasableItem(id, name);
                    }
                }
                state = UnibillState.SUCCESS;
            }
            catch (Exception ex)
            {
                Debug.LogError("Unibill: unreadable inventory: " + ex.Message);
            }
        }
        Raise(onBillerReady, d => d(state));
    }

    /// <summary>How often the item was bought; 0 unless a purchase was completed through the stand-in API.</summary>
    public static int GetPurchaseCount(PurchasableItem item)
    {
        return item == null ? 0 : PlayerPrefs.GetInt(CountKeyPrefix + item.Id, 0);
    }

    /// <summary>
    /// stand-in API: only a test's own call. The store completes a purchase of productId: its count
    /// rises by one and onPurchaseCompleteEvent is raised (UnibillDemo forwards it to ZallalinSDK.OnBuy).
    /// </summary>
    public static void CompletePurchase(string productId)
    {
        PurchasableItem item;
        if (!items.TryGetValue(productId, out item)) item = new PurchasableItem(productId, productId);
        PlayerPrefs.SetInt(CountKeyPrefix + productId, PlayerPrefs.GetInt(CountKeyPrefix + productId, 0) + 1);
        PlayerPrefs.Save();
        PurchaseEvent e = new PurchaseEvent(item, "receipt-" + productId);
        Raise(onPurchaseCompleteEvent, d => d(e));
    }

    /// <summary>stand-in API: only a test's own call. The store reports restored transactions.</summary>
    public static void RestoreTransactions(bool success)
    {
        Raise(onTransactionsRestored, d => d(success));
    }

    // Handlers left behind by destroyed objects (a world the host reset) are dropped, not called.
    static void Raise<T>(T handlers, Action<T> call) where T : Delegate
    {
        if (handlers == null) return;
        foreach (Delegate d in handlers.GetInvocationList())
        {
            if (d.Target is UnityEngine.Object target && target == null) continue;
            call((T)d);
        }
    }
}
