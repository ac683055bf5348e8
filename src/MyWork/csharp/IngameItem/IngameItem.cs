/*
 * Moves a pooled collectible item. SetIngameItem fixes the area limits, picks a random sideways
 * drift and starts the fall. Each frame, _Update applies gravity to the vertical speed and clamps
 * the position inside the background area. A coroutine removes the item once its renderer is no
 * longer seen, and IngameItemAction plays an effect and a sound before removing it. Removal
 * unregisters the item from InGameItemManager and returns it to the pool, and OnEnable resets the
 * motion so a reused item starts fresh.
 */
using ax.util;
using CYNOVIA.Common.Utils;
using System.Collections;
using UnityEngine;

// 인게임 모든 아이템을 관리하는 아이템 부모 클래스.

public class IngameItem : MonoBehaviour
{
	private Transform m_Transform;
	public Transform m_Trans
	{
		get
		{
			if (m_Transform == null)
			{
				m_Transform = transform;
			}
			return m_Transform;
		}
		set { m_Transform = value; }
	}

	private GameObject m_Gameobject;
	public GameObject m_GO
	{
		get
		{
			if (m_Gameobject == null)
			{
				m_Gameobject = gameObject;
			}
			return m_Gameobject;
		}
		set { m_Gameobject = value; }
	}

	protected bool m_IsMagnet;

	protected table_IngameItem_Info m_IngameItemInfo;
	protected table_Helper_Info m_Helper_Info;

	private const float mGravity = 9.80665f;
	private const float m_MaxUpSpeed = 5;//아이템 위로 치솟을 때의  맥스 값.
	private const float m_MaxDownSpeed = -10;//아이템 아래로 내려갈 때의 맥스 값.
	private const float m_SideMoveSpeed = 3;//사이드로 움직이는 맥스 스피드.

	private float m_SideSpeed;//사이드 무빙 스피드.

	private bool m_SideDirLeft;
	private bool m_IsDown;

	private float m_HeightLimit;

	protected Vector3 m_Pos;
	private Renderer m_Renderer;
	private float m_MoveSpeed = 10.0f;
	private float[] m_SideLimitVec = new float[2];

	private void Awake()
	{
		m_Trans = transform;

		m_Renderer = GetComponentInChildren<Renderer>();
	}

	/// <summary>
	/// 화면 밖으로 나갔을 때 / 아이템의 속도를 바꿨을 때 옵젝 리셋때문에 Awake가 아닌 OnEnable에 초기화 시킨다.
	/// </summary>
	private void OnEnable()
	{
		m_IsDown = false;
		m_IsMagnet = false;
		m_MoveSpeed = 5.0f;
	}

	public void SetMoveSpeed(float p_Speed)
	{
		m_MoveSpeed = p_Speed;
	}

	public void SetIngameItem(table_IngameItem_Info p_Info)
	{
		// The x bounds are pulled in by half the item's x scale; with bounds -3 and 3 and a scale
		// of 1, the centre stays within -2.5 to 2.5.
		m_SideLimitVec[0] = NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].x + m_Trans.localScale.x * 0.5f;
		m_SideLimitVec[1] = NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[1].x - m_Trans.localScale.x * 0.5f;
		m_HeightLimit = NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y - m_Trans.localScale.y * 0.5f;

		m_IngameItemInfo = p_Info;
		m_Helper_Info = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_HelperInfo;

		m_IsDown = true;

		// 랜덤으로 좌우 방향과 속도를 지정하여 움직여 준다. 
		m_SideDirLeft = Random.Range(0, 2) > 0 ? true : false;
		// This is the float overload of Random.Range, so the drift lies between 0 and 3 units per
		// second, and it is negated when the drift is to the left.
		m_SideSpeed = Random.Range(0, m_SideMoveSpeed);

		if (m_SideDirLeft)
		{
			m_SideSpeed = -m_SideSpeed;
		}

		StartCoroutine(RemoveVisible());
	}

	//아이템이 유효한 경우 발동하는 이벤트.
	protected virtual void IngameItemAction()
	{
		EffectSystem l_Effect = NormalSingleton<EffectPoolManager>.instance.Get_pool_object(m_IngameItemInfo.EffectName);

		l_Effect.EffectStart(NormalSingleton<InGameManager>.instance.MainShip, true);

		DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ingame_item);
		RemoveItem();
	}

	private IEnumerator RemoveVisible()
	{
		while (true)
		{
			// The check runs after rendering each frame; isVisible turns false once no camera
			// draws the child renderer.
			yield return Yielders.EndOfFrame;

			if (!m_Renderer.isVisible)
			{
				RemoveItem();
			}
		}
	}

	private void RemoveItem()
	{
		StopCoroutine(RemoveVisible());
		NormalSingleton<InGameItemManager>.instance.RemoveIngameItemList(this);
		NormalSingleton<IngameItemPoolManager>.instance.Relese_Pool_Object(name, this);
	}

	private void Update()
	{
		_Update();
	}

	protected virtual void _Update()
	{
		//아이템이 화면 아래로 떨어질 때.
		if (m_IsDown)
		{
			// Positive speed moves the item up. From the 5 set in OnEnable, gravity reaches 0
			// after about 0.51 s and the -10 cap after about 1.53 s, after which the item falls at
			// a steady 10 units per second.
			m_MoveSpeed -= mGravity * Time.deltaTime;
			if (m_MoveSpeed < m_MaxDownSpeed)
			{
				m_MoveSpeed = m_MaxDownSpeed;
			}

			m_Pos = m_Trans.position;
			m_Pos.x += m_SideSpeed * Time.deltaTime;
			m_Pos.y += m_MoveSpeed * Time.deltaTime;

			if (m_Pos.y > m_HeightLimit)
			{
				m_Pos.y = m_HeightLimit;
			}

			// Only the side the item drifts toward is clamped, since the drift direction stays
			// fixed for the whole fall.
			if (m_Pos.x < m_SideLimitVec[0] && m_SideDirLeft == true)
			{
				m_Pos.x = m_SideLimitVec[0];
			}
			else if (m_Pos.x > m_SideLimitVec[1] && m_SideDirLeft == false)
			{
				m_Pos.x = m_SideLimitVec[1];
			}

			m_Trans.position = m_Pos;
		}
	}
}
