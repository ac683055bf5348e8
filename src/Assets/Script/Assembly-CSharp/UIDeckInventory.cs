/*
 * Fills the six equipment slots of the deck screen for one deck number. Each SetInven*Item
 * searches the matching data_manager user list for the item whose Deck equals that number. It
 * passes that item, or null when the deck has none, together with the number to its slot widget.
 * SetDeckInventory refreshes all six when the deck changes, while UIDeck calls a single one after
 * an equip or clear packet. The IUIObject members do nothing and return zero or null.
 */
using System.Linq;
using UnityEngine;

public class UIDeckInventory : MonoBehaviour, IUIObject
{
	private GameObject m_Gameobject;

	public DeckShipInvenItem m_DeckShipInvenItem;

	public DeckWingInvenItem m_DeckWingInvenItem;

	public DeckHelperInvenItem m_DeckHelperInvenItem;

	public DeckBombInvenItem m_DeckBombInvenItem;

	public DeckShieldInvenItem m_DeckSheildInvenItem;

	public DeckNitroInvenItem m_DeckNitroInvenItem;

	/// <summary>
	/// Last item found for each slot; every lookup overwrites it, with null when the deck has no
	/// such item.
	/// </summary>
	private User_ShipData m_ShipData;

	private User_WingData m_WingData;

	private User_HelperData m_HelperData;

	private User_BombData m_BombData;

	private User_SheildData m_ShieldData;

	private User_NitroData m_NitroData;

	/// <summary>
	/// Caches gameObject on first read.
	/// </summary>
	public GameObject m_GO
	{
		get
		{
			if (this.m_Gameobject == null)
			{
				this.m_Gameobject = base.gameObject;
			}
			return this.m_Gameobject;
		}
	}

	private void Awake()
	{
		this.Init();
	}

	public void Init()
	{
	}

	public void Reflash()
	{
	}

	public Vector3 GetTutorialPos()
	{
		return Vector3.zero;
	}

	public System.Action GetTutorialAction()
	{
		return null;
	}

	public Vector2 GetTutorialUiSize()
	{
		return Vector2.zero;
	}

	/// <summary>
	/// p_Type is a deck number from 1 to 3, not an item type; the six calls are independent of one
	/// another.
	/// </summary>
	public void SetDeckInventory(int p_Type)
	{
		this.SetInvenShipItem(p_Type);
		this.SetInvenWingItem(p_Type);
		this.SetInvenHelperItem(p_Type);
		this.SetInvenBombItem(p_Type);
		this.SetInvenShieldItem(p_Type);
		this.SetInvenNitroItem(p_Type);
	}

	public void SetInvenShipItem(int p_DeckType)
	{
		// Throws if two ships share this deck, since SingleOrDefault does so on more than one
		// match; the other five lookups follow the same rule.
		this.m_ShipData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_ShipData>();
		this.m_DeckShipInvenItem.SetDeckShipInvenItem(this.m_ShipData, p_DeckType);
	}

	public void SetInvenWingItem(int p_DeckType)
	{
		this.m_WingData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_WingData>();
		this.m_DeckWingInvenItem.SetDeckWingInvenItem(this.m_WingData, p_DeckType);
	}

	public void SetInvenHelperItem(int p_DeckType)
	{
		this.m_HelperData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_HelperData>();
		this.m_DeckHelperInvenItem.SetDeckHelperInvenItem(this.m_HelperData, p_DeckType);
	}

	public void SetInvenBombItem(int p_DeckType)
	{
		this.m_BombData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_BombData>();
		this.m_DeckBombInvenItem.SetDeckBombInvenItem(this.m_BombData, p_DeckType);
	}

	public void SetInvenShieldItem(int p_DeckType)
	{
		this.m_ShieldData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_SheildData>();
		this.m_DeckSheildInvenItem.SetDeckShieldInvenItem(this.m_ShieldData, p_DeckType);
	}

	public void SetInvenNitroItem(int p_DeckType)
	{
		this.m_NitroData = (from x in CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList
		where x.Deck == p_DeckType
		select x).SingleOrDefault<User_NitroData>();
		this.m_DeckNitroInvenItem.SetDeckNitroInvenItem(this.m_NitroData, p_DeckType);
	}
}
