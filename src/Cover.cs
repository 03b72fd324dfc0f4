/*
 * Drives the title screen: it shows whether free mode is unlocked, spawns the road prefabs on the
 * first game, mirrors persisted sound and music volumes in two toggles, and opens the settings,
 * help, story and free-mode entries. When free mode is locked, it opens a purchase panel whose buy
 * button bills freeModeKey through ZallalinSDK; the BuySucceeded override then stores the unlock
 * flag and swaps the lock images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : ZallalinComponent {

    public Toggle music;
    public Toggle sound;
    public string helpTweenName;
    /// <summary>
    /// True while the Setting tween is shown; OnSetting flips it, and OnCloseSetting clears it so
    /// the next OnSetting opens the panel again.
    /// </summary>
    private bool isSettingOpen;
    public GameObject[] roadPrefabs;
    public GameObject LockFreemodeImage;
    public GameObject nomalFreemodeImage;
    void Awake () {
        CheckFreeModeIsUnlock();
        // Roads are spawned only while isfirstgame is set; OnPlayer clears it, so later visits in
        // the same session skip this.
        if (Main.Singleton().isfirstgame)
        {
            for (int i = 0; i < roadPrefabs.Length; i++)
            {
                Instantiate(roadPrefabs[i]);
            }
        }

    }

    public void CheckFreeModeIsUnlock()
    {
        if (!ModeInfo.GetSingleton().UnlockFreeMode())
        {
            LockFreemodeImage.SetActive(true);
            nomalFreemodeImage.SetActive(false);
        }
        else
        {
            LockFreemodeImage.SetActive(false);
            nomalFreemodeImage.SetActive(true);
        }
    }

	void Start () {
        Main.Singleton();

        UITween.ShowTween("Cover");

        // A toggle is switched off only when its volume is exactly 0; any other volume leaves the
        // toggle as it was set in the scene.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }

        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
	}

    public string freeModePrice = "$3.99";
    public string freeModeKey = "FreeModeKey_6";

    /// <summary>
    /// Volumes are stored only as 1 or 0, which matches the zero test in Start.
    /// </summary>
    public void OnSound(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }


    }

    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }

    public void OnSetting()
    {
        if (!isSettingOpen)
        {
            isSettingOpen = true;

            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }


    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
		ChangeScene.StartChange ("Help",2f);
    }

    public void OnPlayer()
    {
        // Entering story mode first clears the free-mode flag. The very first play ("FristTime"
        // unset) sets level 1 and goes straight to ingameDay; later plays go to Garage.
        PlayerPrefs.SetInt(ModeInfo.GetSingleton().IsFreeMode, 0);

        if (PlayerPrefs.GetInt("FristTime", 0) == 0)
        {
                Main.Singleton().GetUserData().nowlevel = 1;

                Loading.LoadScene("ingameDay", "Loading");

            PlayerPrefs.SetInt("FristTime", 1);
            Main.Singleton().isfirstgame = false;
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
            Main.Singleton().isfirstgame = false;
        }

    }

    public void OnFreeMode()
    {

        if (ModeInfo.GetSingleton().UnlockFreeMode())
        {
            // Both branches load Garage and set the same two flags; they differ only in
            // isFirstFree, which is true on the first free-mode entry.
            if (PlayerPrefs.GetInt("FirstFree", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstFree", 1);
                Main.Singleton().isFirstFree = true;
                Loading.LoadScene("Garage", "Loading");

                PlayerPrefs.SetInt(ModeInfo.GetSingleton().IsFreeMode, 1);
                PlayerPrefs.SetInt(ModeInfo.GetSingleton().HaveEnteredFreeMode, 1);
            }
            else
            {
                Main.Singleton().isFirstFree = false;
                Loading.LoadScene("Garage", "Loading");

                PlayerPrefs.SetInt(ModeInfo.GetSingleton().IsFreeMode, 1);
                PlayerPrefs.SetInt(ModeInfo.GetSingleton().HaveEnteredFreeMode, 1);
            }
        }
        else
        {
            UITween.ShowTween("FreeModePanel");
            
        }
    }

    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }

    public void FreshStarNumber()
    {

    }
    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, GetFreeModePurchaseKey());
    }
    public string GetFreeModePurchaseKey()
    {
        return freeModeKey;
    }

    /// <summary>
    /// Writes the unlock flag, hides the purchase panel, re-runs CheckFreeModeIsUnlock to swap the
    /// lock images and turns off interstitial ads through the SDK.
    /// </summary>
    public override void BuySucceeded()
    {

        PlayerPrefs.SetInt(ModeInfo.GetSingleton().FreeModeIsUnLock, 1);
        HideFreePanel();
        CheckFreeModeIsUnlock();
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
    }

}
