/*
 * Drives the deck screen. It tracks which of three battle decks (1–3) is shown and which inventory
 * tab is open. For each deck it holds the ship, wing, helper, bomb, shield and nitro the user has
 * equipped, found in the data_manager user lists by each item's Deck field. Init restores the last
 * deck from local data, and Reflash pushes that deck to UIDeckInventory and the tab to its scroll
 * list. Equip and clear packets rewrite Deck on the user data, then refresh the matching inventory
 * slot and the current scroll list. The chosen deck is saved back to local data in _Destroy.
 */
using System;
using System.Linq;
using UnityEngine;

public class UIDeck : UiBaseObject<UIDeck>
{
	/// <summary>
	/// Values match the Deck numbers stored on user items and under the "DeckNumber" key; the
	/// toggle index is the value minus 1.
	/// </summary>
	public enum UIBattleDeckType
	{
		Deck_01 = 1,
		Deck_02 = 2,
		Deck_03 = 3
	}

	/// <summary>
	/// Declaration order is the index into m_DeckItemToggleArr and m_DeckInvenScrollArr, so Fighter
	/// is 0 and Etc is 3.
	/// </summary>
	public enum UIDeckInvenType
	{
		Fighter,
		Wing,
		Helper,
		Etc
	}

	public UIDeck.UIDeckInvenType m_DeckInvenType;

	public UIDeck.UIBattleDeckType m_BattleDeckType = UIDeck.UIBattleDeckType.Deck_01;

	public UIToggle[] m_BattleDeckToggleArr;

	public UIToggle[] m_DeckItemToggleArr;

	public DeckObjects m_DeckObjects;

	public UIDeckInventory m_DeckInventory;

	public UIDeckInvenScroll[] m_DeckInvenScrollArr;

	/// <summary>
	/// Each equip array has one slot per deck at index Deck - 1; InitDeckData fills only the slot
	/// of the starting deck, and later equip or clear packets update the others.
	/// </summary>
	[HideInInspector]
	public User_ShipData[] m_DeckCurrentEquipShipArr = new User_ShipData[3];

	[HideInInspector]
	public User_WingData[] m_DeckCurrentEquipWingArr = new User_WingData[3];

	[HideInInspector]
	public User_HelperData[] m_DeckCurrentEquipHelperArr = new User_HelperData[3];

	[HideInInspector]
	public User_BombData[] m_DeckCurrentEquipBombArr = new User_BombData[3];

	[HideInInspector]
	public User_SheildData[] m_DeckCurrentEquipShieldArr = new User_SheildData[3];

	[HideInInspector]
	public User_NitroData[] m_DeckCurrentEquipNitroArr = new User_NitroData[3];

	/// <summary>
	/// Scroll list of the current tab; it is set in Reflash or OnChangedDecInvenToggle and
	/// refreshed at the end of both packet handlers, so one of those must run before any packet
	/// arrives.
	/// </summary>
	private UIDeckInvenScroll m_DeckInvenScrollView;

	public GameObject[] m_DeckBadgeObjectArr;

	public GameObject[] m_DeckSortObject;

	protected override void __Awake()
	{
		base.__Awake();
		this.Init();
	}

	protected override void __Destroy()
	{
		base.__Destroy();
	}

	/// <summary>
	/// The deck camera is switched on and off together with this panel's active state.
	/// </summary>
	private void OnEnable()
	{
		this.m_DeckObjects.UIDeckCameraOnOff(true);
	}

	private void OnDisable()
	{
		this.m_DeckObjects.UIDeckCameraOnOff(false);
	}

	public override void Init()
	{
		// A missing or non-positive saved value becomes deck 1; the stored number is then cast to
		// the enum as it is.
		if (game_local_data.get_local_data_int("DeckNumber") <= 0)
		{
			game_local_data.set_local_data_int("DeckNumber", 1);
		}
		this.m_BattleDeckType = (UIDeck.UIBattleDeckType)game_local_data.get_local_data_int("DeckNumber");
		this.InitDeckData((int)this.m_BattleDeckType);
	}

	public override void Reflash()
	{
		// Deck number to toggle index, e.g. Deck_02 (value 2) turns on m_BattleDeckToggleArr[1].
		this.m_BattleDeckToggleArr[(int)(this.m_BattleDeckType - UIDeck.UIBattleDeckType.Deck_01)].value = true;
		this.m_DeckInventory.SetDeckInventory((int)this.m_BattleDeckType);
		this.m_DeckInvenScrollView = this.m_DeckInvenScrollArr[(int)this.m_DeckInvenType];
		this.m_DeckInvenScrollView.SetDeckInven();
	}

	public override Vector3 GetTutorialPos()
	{
		return new Vector3(-243f, -225f, 0f);
	}

	public override Vector2 GetTutorialUiSize()
	{
		return new Vector2(150f, 182f);
	}

	public override Action GetTutorialAction()
	{
		return delegate()
		{
			// Presses the upgrade button of the first item in the current tab's list, then lets
			// UIMainMenu move the tutorial on.
			this.m_DeckInvenScrollArr[(int)this.m_DeckInvenType].GetListIndexItem(0).Target.GetComponent<DeckInvenItem>().OnDeckUpgradeButtonClick();
			CYNOVIA.Common.Utils.NormalSingleton<UIMainMenu>.instance.TutorialCheck();
		};
	}

	private void InitDeckData(int p_DeckType)
	{
		// Slot index for the deck; deck 3 fills index 2.
		int num = p_DeckType - 1;
		// SingleOrDefault leaves the slot null when nothing of this kind is in the deck and throws
		// if two items share it, so each list may hold at most one item per deck.
		this.m_DeckCurrentEquipShipArr[num] = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_ShipData>();
		this.m_DeckCurrentEquipWingArr[num] = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_WingData>();
		this.m_DeckCurrentEquipHelperArr[num] = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_HelperData>();
		this.m_DeckCurrentEquipBombArr[num] = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_BombData>();
		this.m_DeckCurrentEquipShieldArr[num] = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_SheildData>();
		this.m_DeckCurrentEquipNitroArr[num] = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_NitroData>();
	}

	/// <summary>
	/// The SHIP type uses badge object 0; every other item type shares badge object 1.
	/// </summary>
	public void DeckMachineBadgeRefresh(ItemType p_Type, bool p_Active)
	{
		if (p_Type.Equals(ItemType.SHIP))
		{
			this.m_DeckBadgeObjectArr[0].SetActive(p_Active);
		}
		else
		{
			this.m_DeckBadgeObjectArr[1].SetActive(p_Active);
		}
	}

	public void DeckInvenEquipItemChange(DeckEquipPacket p_Packet)
	{
		// Each case runs in the same order. First, the item now in the packet's deck loses its
		// place (Deck 0). Next, the item with the packet's ListSN gets that deck and goes into the
		// slot. Last, the inventory slot is rebuilt. Clearing first keeps one item per deck, which
		// the SingleOrDefault lookup in SetInven*Item depends on.
		switch ((ItemType)((int)p_Packet.data.ItemType))
		{
		case ItemType.SHIP:
			if (this.m_DeckCurrentEquipShipArr[p_Packet.data.Deck - 1] != null)
			{
				this.m_DeckCurrentEquipShipArr[p_Packet.data.Deck - 1].Deck = 0;
			}
			// No null check follows, so the packet's ListSN must exist in the user list.
			User_ShipData user_ShipData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_ShipData>();
			user_ShipData.Deck = p_Packet.data.Deck;
			// Only ships also carry DeckSelect; it is set here and cleared in
			// DeckInvenClearItemChange.
			user_ShipData.DeckSelect = true;
			this.m_DeckCurrentEquipShipArr[p_Packet.data.Deck - 1] = user_ShipData;
			// The slot is rebuilt for the deck on screen, m_BattleDeckType, not for the packet's
			// deck, so an equip to a hidden deck shows no change until that deck is selected.
			this.m_DeckInventory.SetInvenShipItem((int)this.m_BattleDeckType);
			break;
		case ItemType.WING:
			if (this.m_DeckCurrentEquipWingArr[p_Packet.data.Deck - 1] != null)
			{
				this.m_DeckCurrentEquipWingArr[p_Packet.data.Deck - 1].Deck = 0;
			}
			User_WingData user_WingData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_WingData>();
			user_WingData.Deck = p_Packet.data.Deck;
			this.m_DeckCurrentEquipWingArr[p_Packet.data.Deck - 1] = user_WingData;
			this.m_DeckInventory.SetInvenWingItem((int)this.m_BattleDeckType);
			break;
		case ItemType.HELPER:
			if (this.m_DeckCurrentEquipHelperArr[p_Packet.data.Deck - 1] != null)
			{
				this.m_DeckCurrentEquipHelperArr[p_Packet.data.Deck - 1].Deck = 0;
			}
			User_HelperData user_HelperData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_HelperData>();
			user_HelperData.Deck = p_Packet.data.Deck;
			this.m_DeckCurrentEquipHelperArr[p_Packet.data.Deck - 1] = user_HelperData;
			this.m_DeckInventory.SetInvenHelperItem((int)this.m_BattleDeckType);
			break;
		case ItemType.BOMB:
			if (this.m_DeckCurrentEquipBombArr[p_Packet.data.Deck - 1] != null)
			{
				this.m_DeckCurrentEquipBombArr[p_Packet.data.Deck - 1].Deck = 0;
			}
			User_BombData user_BombData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_BombData>();
			user_BombData.Deck = p_Packet.data.Deck;
			this.m_DeckCurrentEquipBombArr[p_Packet.data.Deck - 1] = user_BombData;
			this.m_DeckInventory.SetInvenBombItem((int)this.m_BattleDeckType);
			break;
		case ItemType.SHIELD:
			if (this.m_DeckCurrentEquipShieldArr[p_Packet.data.Deck - 1] != null)
			{
				this.m_DeckCurrentEquipShieldArr[p_Packet.data.Deck - 1].Deck = 0;
			}
			User_SheildData user_SheildData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_SheildData>();
			user_SheildData.Deck = p_Packet.data.Deck;
			this.m_DeckCurrentEquipShieldArr[p_Packet.data.Deck - 1] = user_SheildData;
			this.m_DeckInventory.SetInvenShieldItem((int)this.m_BattleDeckType);
			break;
		case ItemType.NITRO:
			if (this.m_DeckCurrentEquipNitroArr[p_Packet.data.Deck - 1] != null)
			{
				this.m_DeckCurrentEquipNitroArr[p_Packet.data.Deck - 1].Deck = 0;
			}
			User_NitroData user_NitroData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_NitroData>();
			user_NitroData.Deck = p_Packet.data.Deck;
			this.m_DeckCurrentEquipNitroArr[p_Packet.data.Deck - 1] = user_NitroData;
			this.m_DeckInventory.SetInvenNitroItem((int)this.m_BattleDeckType);
			break;
		}
		this.m_DeckInvenScrollView.Reflash();
	}

	public void DeckInvenClearItemChange(DeckEquipPacket p_Packet)
	{
		// In every case the slot is found through the item's current Deck before Deck is
		// overwritten with the packet's value; swapping those two steps would clear the slot of
		// the new deck instead of the old one.
		switch ((ItemType)((int)p_Packet.data.ItemType))
		{
		case ItemType.SHIP:
		{
			User_ShipData user_ShipData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_ShipData>();
			this.m_DeckCurrentEquipShipArr[user_ShipData.Deck - 1] = null;
			user_ShipData.Deck = p_Packet.data.Deck;
			// The ship's DeckSelect flag is reset here, matching the set in
			// DeckInvenEquipItemChange.
			user_ShipData.DeckSelect = false;
			this.m_DeckInventory.SetInvenShipItem((int)this.m_BattleDeckType);
			break;
		}
		case ItemType.WING:
		{
			User_WingData user_WingData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_WingData>();
			this.m_DeckCurrentEquipWingArr[user_WingData.Deck - 1] = null;
			user_WingData.Deck = p_Packet.data.Deck;
			this.m_DeckInventory.SetInvenWingItem((int)this.m_BattleDeckType);
			break;
		}
		case ItemType.HELPER:
		{
			User_HelperData user_HelperData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_HelperData>();
			this.m_DeckCurrentEquipHelperArr[user_HelperData.Deck - 1] = null;
			user_HelperData.Deck = p_Packet.data.Deck;
			this.m_DeckInventory.SetInvenHelperItem((int)this.m_BattleDeckType);
			break;
		}
		case ItemType.BOMB:
		{
			User_BombData user_BombData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_BombData>();
			this.m_DeckCurrentEquipBombArr[user_BombData.Deck - 1] = null;
			user_BombData.Deck = p_Packet.data.Deck;
			this.m_DeckInventory.SetInvenBombItem((int)this.m_BattleDeckType);
			break;
		}
		case ItemType.SHIELD:
		{
			User_SheildData user_SheildData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_SheildData>();
			this.m_DeckCurrentEquipShieldArr[user_SheildData.Deck - 1] = null;
			user_SheildData.Deck = p_Packet.data.Deck;
			this.m_DeckInventory.SetInvenShieldItem((int)this.m_BattleDeckType);
			break;
		}
		case ItemType.NITRO:
		{
			User_NitroData user_NitroData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList
			where x.ListSN == p_Packet.data.ListSN
			select x).SingleOrDefault<User_NitroData>();
			this.m_DeckCurrentEquipNitroArr[user_NitroData.Deck - 1] = null;
			user_NitroData.Deck = p_Packet.data.Deck;
			this.m_DeckInventory.SetInvenNitroItem((int)this.m_BattleDeckType);
			break;
		}
		}
		this.m_DeckInvenScrollView.Reflash();
	}

	public void OnChangedBattleDeckToggle()
	{
		UIToggle currentToggle = UIToggle.current;
		// A toggle group also fires for the toggle being switched off; only the toggle turned on
		// is handled.
		if (!currentToggle.value)
		{
			return;
		}
		for (int i = 0; i < this.m_BattleDeckToggleArr.Length; i++)
		{
			if (this.m_BattleDeckToggleArr[i] == currentToggle)
			{
				// Index maps to deck number, e.g. the third toggle (i = 2) selects Deck_03; if no
				// toggle matches, the deck stays as it was.
				this.m_BattleDeckType = i + UIDeck.UIBattleDeckType.Deck_01;
			}
		}
		// Only the six inventory slots follow the deck change; the current tab's scroll list is
		// not rebuilt here.
		this.m_DeckInventory.SetDeckInventory((int)this.m_BattleDeckType);
	}

	public void OnChangedDecInvenToggle()
	{
		UIToggle currentToggle = UIToggle.current;
		if (!currentToggle.value)
		{
			return;
		}
		for (int i = 0; i < this.m_DeckItemToggleArr.Length; i++)
		{
			if (this.m_DeckItemToggleArr[i] == currentToggle)
			{
				// The index is cast straight to the tab enum, so the toggles must be laid out in
				// enum order.
				this.m_DeckInvenType = (UIDeck.UIDeckInvenType)i;
			}
		}
		this.m_DeckInvenScrollView = this.m_DeckInvenScrollArr[(int)this.m_DeckInvenType];
		// The Etc tab shows sort object 1; the Fighter, Wing and Helper tabs show sort object 0.
		if (this.m_DeckInvenType == UIDeck.UIDeckInvenType.Etc)
		{
			this.m_DeckSortObject[1].SetActive(true);
			this.m_DeckSortObject[0].SetActive(false);
		}
		else
		{
			this.m_DeckSortObject[1].SetActive(false);
			this.m_DeckSortObject[0].SetActive(true);
		}
		this.m_DeckInvenScrollView.SetDeckInven();
	}

	protected override void _Destroy()
	{
		// Saves the deck on screen so the next Init opens on it.
		game_local_data.set_local_data_int("DeckNumber", (int)this.m_BattleDeckType);
	}
}
