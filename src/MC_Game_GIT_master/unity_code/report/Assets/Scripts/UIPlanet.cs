/*
 * Shows the planet selection screen. SetPlanet refreshes planet data and binds each UIPlanetItem
 * child to the planet table entry with the same index. It places a marker on the item whose index
 * equals the played-planet count, or on the last item once every planet is played, and scrolls the
 * NGUI view so the last played planet sits in the panel centre. CenterOn moves the panel transform
 * and its clipOffset by opposite amounts, then clamps to content bounds. UIPlanetItem shows
 * locked, open or cleared state and forwards clicks to the planet popup, and the exit handler
 * returns to the battle menu and hides the banner ad.
 */
using UnityEngine;

public class UIPlanet : UiBaseObject<UIPlanet>
{
	public UIScrollView m_ScrollView;
	public UIPlanetItem[] m_PlanetItemArr;
	/// <summary>
	/// Marker moved onto the item that SetPlanet selects.
	/// </summary>
	public Transform m_TargetTransform;
	
	int m_TestIdx;

	protected override void __Awake()
	{
		// Collected in hierarchy order, which must match the order of
		// data_manager.m_TablePlanetInfoArr; only active children are found, so this runs before
		// the panel hides itself below.
		m_PlanetItemArr = GetComponentsInChildren<UIPlanetItem>();
		m_GO.SetActive(false);
	}

	public void SetPlanet()
	{
		m_GO.SetActive(true);
		CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.PlanetListRefresh();
		SetPlanetItemArrData();
		// Index of the last played planet, used for centring: 3 planets played gives index 2, and
		// none played falls back to 0.
		int l_PositionIndex = 0;
		if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserPlanetPlayList.Count > 0)
			l_PositionIndex = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserPlanetPlayList.Count - 1;
		// With 10 items and 4 played the marker goes to item 4, the fifth; with all 10 played,
		// index 10 would be out of range, so it stays on item 9.
		if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserPlanetPlayList.Count == m_PlanetItemArr.Length) {
			m_TargetTransform.localPosition = m_PlanetItemArr[CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserPlanetPlayList.Count - 1].m_Trans.localPosition;
		} else {
			m_TargetTransform.localPosition = m_PlanetItemArr[CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserPlanetPlayList.Count].m_Trans.localPosition;
		}
		SetPlanetItemPosition(l_PositionIndex);
		CYNOVIA.Common.Utils.DontDestroySingleton<GoogleAdmobManager>.instance.BannerActive(true);
	}

	void SetPlanetItemArrData()
	{
		for(int i = 0; i < m_PlanetItemArr.Length; i++) {
			// Item i takes table entry i, so the table needs at least as many entries as there are
			// items.
			m_PlanetItemArr[i].SetPlanetItem(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr[i]);
		}
	}

	void SetPlanetItemPosition(int p_Index)
	{
		// p_Index must be within m_PlanetItemArr.
		CenterOn(m_PlanetItemArr[p_Index].m_Trans);
	}
	
	public void CenterOn(Transform target)
	{
		// NGUI worldCorners index 0 is bottom-left and index 2 is top-right, so their midpoint is
		// the panel centre in world space.
		if (m_ScrollView != null && m_ScrollView.panel != null)
		{
			Vector3[] corners = m_ScrollView.panel.worldCorners;
			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
			CenterOn(target, panelCenter);
		}
	}
	
	void CenterOn (Transform target, Vector3 panelCenter)
	{
		// Works in the panel's local space so the offset is in the same units as localPosition and
		// clipOffset.
		if (target != null && m_ScrollView != null && m_ScrollView.panel != null)
		{
			Transform mTrans = m_ScrollView.panel.cachedTransform;
			// Figure out the difference between the chosen child and the panel's center in local coordinates
			Vector3 cp = mTrans.InverseTransformPoint(target.position);
			Vector3 cc = mTrans.InverseTransformPoint(panelCenter);
			Vector3 localOffset = cp - cc;
			
			// Offset shouldn't occur if blocked
			if (!m_ScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!m_ScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;
			
			// Move the panel to this calculated position
			mTrans.localPosition = mTrans.localPosition - localOffset;

			Vector4 v = (UnityEngine.Vector4)m_ScrollView.panel.clipOffset;
			v.x += localOffset.x;
			v.y += localOffset.y;
			m_ScrollView.panel.clipOffset = (UnityEngine.Vector2)v;

			// Clamps at once (the true argument) so centring an end item never leaves empty space
			// past the content edge.
			m_ScrollView.RestrictWithinBounds(true);
		}
	}

	protected override void __Destroy()
	{
	}

	public void OnEnergyShopButtonClick()
	{
		// Opens the energy shop popup over this screen.
		CYNOVIA.Common.Utils.NormalSingleton<UIPopupPlanetShop>.instance.SetUIPlanetShop(true);
	}

	public void OnExitButton()
	{
		// Battle UI and main menu are reactivated and the menu is forced to the Battle tab before
		// this panel hides; the banner shown in SetPlanet is turned off last.
		CYNOVIA.Common.Utils.NormalSingleton<UIBattle>.instance.m_GO.SetActive(true);
		CYNOVIA.Common.Utils.NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Battle);
		CYNOVIA.Common.Utils.NormalSingleton<UIMainMenu>.instance.m_GO.SetActive(true);
		m_GO.SetActive(false);
		CYNOVIA.Common.Utils.DontDestroySingleton<GoogleAdmobManager>.instance.BannerActive(false);
	}
}

/// <summary>
/// One selectable planet slot; its state comes entirely from the table_Planet_Info passed to
/// SetPlanetItem.
/// </summary>
public class UIPlanetItem : MonoBehaviour
{
	GameObject m_Gameobject;
	/// <summary>
	/// Caches gameObject on first access.
	/// </summary>
	public GameObject m_GO
	{
		get{
			if(m_Gameobject == null)
				m_Gameobject = gameObject;
			return m_Gameobject;
		}
	}
	
	Transform m_Transform;
	/// <summary>
	/// Caches transform on first access; UIPlanet reads it for marker placement and centring.
	/// </summary>
	public Transform m_Trans
	{
		get{
			if(m_Transform == null)
				m_Transform = transform;
			return m_Transform;
		}
	}

	public UISprite m_LockSprite;
	public UISprite m_ClearSprite;
	public UIButton m_Button;

	UITweener m_Tweener;

	table_Planet_Info m_Planet_Info;

	void Awake()
	{
		// The UITweener on the same object; must be found before SetPlanetItem runs.
		m_Tweener = GetComponent<UITweener>();
	}

	public void SetPlanetItem(table_Planet_Info p_Info)
	{
		m_Planet_Info = p_Info;
		
		// Open and cleared planets are both selectable; the tween restarts from the current value
		// each time so repeated refreshes do not jump.
		if(m_Planet_Info.State == PlanetState.Open || m_Planet_Info.State == PlanetState.Clear) {
			m_Tweener.SetStartToCurrentValue();
			m_Tweener.enabled = true;
			m_Tweener.ResetToBeginning();
			m_Tweener.PlayForward();
			m_LockSprite.enabled = false;
			m_Button.enabled = true;
			m_Button.state = UIButtonColor.State.Normal;
			// The cleared mark shows only for Clear, not for Open.
			if(m_Planet_Info.State == PlanetState.Clear) {
				m_ClearSprite.cachedGameObject.SetActive(true);
			} else {
				m_ClearSprite.cachedGameObject.SetActive(false);
			}
		} else {
			// Any other state is locked: the tween stops, the lock sprite shows and the button is
			// disabled both as a component and in its visual state.
			m_ClearSprite.cachedGameObject.SetActive(false);
			m_Tweener.SetStartToCurrentValue();
			m_Tweener.enabled = false;
			m_LockSprite.enabled = true;
			m_Button.enabled = false;
			m_Button.state = UIButtonColor.State.Disabled;
		}
	}

	public void OnPlanetButtonClick()
	{
		// Passes the stored table entry, so this relies on SetPlanetItem having been called first.
		CYNOVIA.Common.Utils.NormalSingleton<UIPopupPlanet>.instance.SetUIPlanet(m_Planet_Info);
	}
}
