using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box. AddInfo shows the message with OK and Cancel buttons; each button closes the
/// box and then sends its method name to the target (nothing is sent for an empty name).
/// okOnly hides Cancel. With showPriceAndAd the price and an ad button appear: the ad button plays
/// a rewarded ad (closing the box) and sends watchAdMethod once the reward is earned.
/// One box, built here, is kept per scene. A new message replaces the shown one.
/// </summary>
public class InfoWindowsCtrl : ZallalinComponent
{
    private static InfoWindowsCtrl box;

    public Text message;
    public Text priceText;
    public Button okButton;
    public Button cancelButton;
    public Button watchAdButton;

    private GameObject target;
    private string okMethod;
    private string cancelMethod;
    private string watchAdMethod;

    // The receiver of the ad asked for, kept apart in case a new message comes before its reward.
    private GameObject adTarget;
    private string adMethod;

    public static void AddInfo(GameObject target, string message, string okMethod = "", bool okOnly = false, string cancelMethod = "", bool showPriceAndAd = false, int price = 0, string watchAdMethod = "", bool flag9 = false)
    {
        if (box == null)
            box = MakeBox();
        box.Open(target, message, okMethod, okOnly, cancelMethod, showPriceAndAd, price, watchAdMethod);
    }

    static InfoWindowsCtrl MakeBox()
    {
        GameObject root = new GameObject();
        root.name = "InfoWindows";
        root.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        InfoWindowsCtrl ctrl = root.AddComponent<InfoWindowsCtrl>();
        ctrl.message = MakeText(root.transform, "Message", string.Empty, new Vector3(0, 60, 0));
        ctrl.priceText = MakeText(root.transform, "Price", string.Empty, new Vector3(0, 0, 0));
        ctrl.okButton = MakeButton(root.transform, "OK", "OK", new Vector3(-120, -80, 0));
        ctrl.cancelButton = MakeButton(root.transform, "Cancel", "Cancel", new Vector3(120, -80, 0));
        ctrl.watchAdButton = MakeButton(root.transform, "WatchAd", "Watch Ad", new Vector3(0, -160, 0));
        ctrl.okButton.onClick.AddListener(ctrl.OnOk);
        ctrl.cancelButton.onClick.AddListener(ctrl.OnCancel);
        ctrl.watchAdButton.onClick.AddListener(ctrl.OnWatchAd);
        return ctrl;
    }

    static GameObject MakeChild(Transform parent, string name, Vector3 position)
    {
        GameObject go = new GameObject();
        go.name = name;
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static Text MakeText(Transform parent, string name, string text, Vector3 position)
    {
        Text label = MakeChild(parent, name, position).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(Transform parent, string name, string label, Vector3 position)
    {
        GameObject go = MakeChild(parent, name, position);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        MakeText(go.transform, "Text", label, Vector3.zero);
        return button;
    }

    void Open(GameObject target, string message, string okMethod, bool okOnly, string cancelMethod, bool showPriceAndAd, int price, string watchAdMethod)
    {
        this.target = target;
        this.okMethod = okMethod;
        this.cancelMethod = cancelMethod;
        this.watchAdMethod = watchAdMethod;
        this.message.text = message;
        cancelButton.gameObject.SetActive(!okOnly);
        priceText.gameObject.SetActive(showPriceAndAd);
        priceText.text = price.ToString();
        watchAdButton.gameObject.SetActive(showPriceAndAd);
        gameObject.SetActive(true);
    }

    public void OnOk()
    {
        Close();
        Send(target, okMethod);
    }

    public void OnCancel()
    {
        Close();
        Send(target, cancelMethod);
    }

    public void OnWatchAd()
    {
        Close();
        adTarget = target;
        adMethod = watchAdMethod;
        ZallalinSDK.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        Send(adTarget, adMethod);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    static void Send(GameObject receiver, string method)
    {
        if (receiver != null && !string.IsNullOrEmpty(method))
            receiver.SendMessage(method);
    }
}
