/*
 * Shows the player's money in a UI text, polled from Main's user data twice a second and
 * optionally grouped with separators. It also sets up an add-coins button that is switched off in
 * one named scene, and OnShop changes to the Shop scene over 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Coins : MonoBehaviour
{
    public Text text;
    public Button addButton;
    public Image addButtonImage;

    public Image bg;
    public Sprite normalSprite;
    public Sprite disableAddButtonSprite;

    public bool separatedNumber = true;
    public string disableAddButtonSceneName = "Shop";

    void Start()
    {
        // In the scene named by disableAddButtonSceneName the button and its image are disabled
        // and bg gets the disabled sprite; in any other scene, or when no button is assigned, the
        // normal state is set.
        if (addButton != null && Application.loadedLevelName == disableAddButtonSceneName)
        {
            addButton.enabled = false;
            bg.sprite = disableAddButtonSprite;
            if (addButtonImage != null)
                addButtonImage.enabled = false;
        }
        else
        {
            if (addButton != null)
                addButton.enabled = true;
            if (addButtonImage != null)
                addButtonImage.enabled = true;
            bg.sprite = normalSprite;
        }
        InvokeRepeating("FreashCoins",0.01f,0.5f);
    }
    [ContextMenu("FreashCoins")]
    void FreashCoins()
    {
        text.text = string.Empty + Main.Singleton().GetUserData().money;
        if (separatedNumber)
            text.text = ToSeparatedNumber (text.text);
    }
    public void OnShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }
    /// <summary>
    /// Walks the integer part right to left and inserts a separator before every third digit except
    /// at index 0. For example, "1234567.5" gets inserts at 4 and then at 1, giving "1,234,567.5";
    /// inserting leftward keeps the earlier indices valid.
    /// </summary>
    public static string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3,string targetSeparatedString ="," )
    {
        string resultString = targetString;

        int digitCount = 0;
        int integerLength = targetString.LastIndexOf(".");
        if (integerLength == -1)
            integerLength = targetString.Length;
        for (int i = integerLength-1; i >= 0; i--)
        {
            digitCount++;
            if (digitCount % targetSeparatedCount == 0 && digitCount != 0&&i!=0)
            {
                Debug.Log("temp : " + digitCount.ToString() + " Index : " + i.ToString());
                resultString = resultString.Insert(i, targetSeparatedString);
            }
        }
        Debug.Log("OldCount");
        return resultString;
    }
}
