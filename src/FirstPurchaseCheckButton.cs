/*
 * Shows or hides its own GameObject from FirstPurchaseSingleton.CheckButtonState. It checks once
 * half a second after Start, and again each time CheckAllButtonState runs.
 */
using UnityEngine;
using DG.Tweening;
using ZenmerexGames.Rateme;

public class FirstPurchaseCheckButton : MonoBehaviour
{
  
    void Start()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            CheckButtonState();

        });
    }
    /// <summary>
    /// 檢查小 button 狀態用
    /// </summary>
    public void CheckButtonState()
    {
        bool state = false;
        state = FirstPurchaseSingleton.instance.CheckButtonState();
        gameObject.SetActive(state);
    }
    public static void CheckAllButtonState()
    {
        // FindObjectsOfType returns only active objects, so a button that an earlier check
        // deactivated is not found or shown again here.
        FirstPurchaseCheckButton[] buttons = FindObjectsOfType<FirstPurchaseCheckButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].CheckButtonState();
        }
    }
}
