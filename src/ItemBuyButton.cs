/*
 * Shows one shop item (paint, wheel or board) as locked or unlocked and handles clicks on it.
 * LoadData stores the item data and picks the look. Clicking an unlocked item posts the change
 * notification for its type. Clicking a locked item opens an info window that names BuyYes and
 * SuccedWatchADs, either of which unlocks the item, applies it and plays the buy sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyButton : MonoBehaviour {
	public Image paintColor;
	public Image button;

	public Image carlock;
	public Text needmoney;

	public GameDataEditor.GDEItemData data;

	public enum ItemType
	{
		wheel,
		paint,
		board
	}

	public ItemType type;

	
	// Use this for initialization
	void Start () {
	
	}
	
	
	/// <summary>
	/// Must run before any click, since OnClick, SetLock and SetUnLock all read data; the isunlcok
	/// flag picks which look is applied.
	/// </summary>
	public void LoadData(GameDataEditor.GDEItemData ndata)
	{
		data = ndata;

		if (data.isunlcok)
		{
			SetUnLock();
		}
		else
		{
			SetLock();
		}
	}

	public void OnClick()
	{
		MasterAudio.PlaySound("Menu_Click01");

		if (data.isunlcok)
		{
			ChangeData();
		}
		else
		{
			if (type == ItemType.paint)
			{
				// The strings name this component's BuyYes and SuccedWatchADs methods, handed to
				// the info window along with gameObject and data.money.
				InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this PAINT?","BuyYes",false,string.Empty,true,data.money, "SuccedWatchADs");
			}

			if (type == ItemType.wheel)
			{
				InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this TYRE?","BuyYes",false,string.Empty,true,data.money, "SuccedWatchADs");	
			}

			if (type == ItemType.board)
			{
				InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this breast board?","BuyYes",false,string.Empty,true,data.money , "SuccedWatchADs");	
			}


		}
	}


	/// <summary>
	/// Exactly one notification goes out, chosen by type, with this button as the sender.
	/// </summary>
	void ChangeData()
	{
		if (type == ItemType.paint)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
		}
		
		if (type == ItemType.wheel)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
		}

		if (type == ItemType.board)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard");
		}
	}

	/// <summary>
	/// Unlocks without touching the coin balance, then applies the item just as a purchase does.
	/// </summary>
	void SuccedWatchADs()
	{
		data.isunlcok = true;
		SetUnLock();
		ChangeData();
		MasterAudio.PlaySound("Buy");
	}
	
	void BuyYes()
	{
		// Equal amounts are enough: with 100 coins and a price of 100, the balance drops to 0 and
		// the item unlocks.
		if (Main.Singleton().GetUserData().money >= data.money)
		{
				Main.Singleton().GetUserData().money -= data.money;
				data.isunlcok = true;
				SetUnLock();
				ChangeData();
				MasterAudio.PlaySound("Buy");
		}
		else
		{
			// Offers the GoShop callback, which moves to the Shop scene.
			InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you wanna buy some?","GoShop",false,string.Empty);
		}
	}

	
	void GoShop()
	{
		ChangeScene.StartChange("Shop",2);
	}

	/// <summary>
	/// Shows the lock icon and the price text; for wheels it also loads the item's icon sprite from
	/// Resources/Icon.
	/// </summary>
	void SetLock()
	{
		Color dimColor = data.paintcolor*0.5f;

		if(type == ItemType.paint)
		{
			dimColor.a = 1;
			paintColor.color = dimColor;
			paintColor.color = data.paintcolor;
		}

		if (type == ItemType.wheel)
		{
			dimColor = Color.white *0.5f;
			dimColor.a = 1;
			paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
			paintColor.SetNativeSize();
		}
		
		if (type == ItemType.board)
		{
			dimColor = Color.white *0.5f;
			dimColor.a = 1;
			paintColor.SetNativeSize();
		}
		// Whatever the type, the button tint ends as (0.5, 0.5, 0.5, 1).
		dimColor = Color.white *0.5f;
		dimColor.a = 1;
		button.color = dimColor;
		carlock.gameObject.SetActive(true);
		needmoney.text = "" + data.money;
	}
	
	
	/// <summary>
	/// Restores the item's paint color, then wheels and boards switch to a white-tinted sprite: the
	/// wheel's own icon, or the shared Installed icon for boards.
	/// </summary>
	void SetUnLock()
	{
		paintColor.color = data.paintcolor;

		if (type == ItemType.wheel)
		{
			paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
			paintColor.SetNativeSize();
			paintColor.color = Color.white;
		}

		if (type == ItemType.board)
		{
		
			paintColor.sprite = Resources.Load<Sprite>("Icon/Installed");
			paintColor.SetNativeSize();
			paintColor.color = Color.white;
		}

		button.color = Color.white;
		carlock.gameObject.SetActive(false);
	}

}
