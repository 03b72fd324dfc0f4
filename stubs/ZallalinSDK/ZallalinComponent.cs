// Stand-in for the Zallalin SDK's callback base: components that start a purchase or a rewarded ad get the result here.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    /// <summary>Called once when the purchase this component started has completed.</summary>
    public virtual void BuySucceeded() { }

    /// <summary>Called when the rewarded ad this component asked for has earned its reward.</summary>
    public virtual void OnRewardAdCompleted() { }
}
