/*
 * Moves a group of warp dummies downward and reacts when the player touches it. OnEnable
 * reactivates every child dummy and the collider so a pooled formation can be reused.
 * WarpFormationMove runs a coroutine that moves the object down each frame until it passes the
 * lower bullet-area bound, then returns it to the pool and sets m_IsEnd. On contact with the
 * player the collider is disabled so the hit is handled once, and each dummy explodes; in nitro
 * warps it drops gold only when m_Index exceeds a break point chosen from the nitro distance.
 */
using System.Collections;
using CYNOVIA.Common.Utils;
using UnityEngine;

public class WarpFormation : MonoBehaviour
{
	private Transform m_Transform;
	private GameObject m_Gameobject;

	public Transform m_Trans
	{
		get{
			if( m_Transform == null )
			{
				m_Transform = transform;
			}
			return m_Transform;
		}
		set{
			m_Transform = value;
		}
	}

	public GameObject m_GO
	{
		get{
			if( m_Gameobject == null )
			{
				m_Gameobject = gameObject;
			}
			return m_Gameobject;
		}
		set{
			m_Gameobject = value;
		}
	}

	public float m_FormationSpeed;
	private Vector3 m_ForamationVec = Vector3.down;

	public int m_Index;
	public bool m_IsEnd;

	private IEnumerator m_WarpFormationRoutine;

	private WarpDummy[] m_WarpDummyArr;

	private Collider m_Collider;

	void Awake ()
	{
		m_WarpFormationRoutine = _WarpFormationMove();
		m_WarpDummyArr = GetComponentsInChildren<WarpDummy>();
		m_Collider = GetComponent<Collider>();
	}

	void OnEnable ()
	{
		for (int i = 0; i < m_WarpDummyArr.Length; i++) {
			m_WarpDummyArr[i].m_GO.SetActive(true);
		}
		m_Collider.enabled = true;
		m_IsEnd = false;
	}

	public void SetPosition (Vector3 p_Pos)
	{
		m_Transform.position = p_Pos;
	}

	public void SetIndex (int p_Index = 0)
	{
		m_Index = p_Index;
	}

	public void WarpFormationMove ()
	{
		// An iterator cannot be restarted once advanced, so the old coroutine is stopped and a
		// fresh enumerator is created before starting.
		if( m_WarpFormationRoutine != null )
		{
			StopCoroutine( m_WarpFormationRoutine );
			m_WarpFormationRoutine = _WarpFormationMove();
		}
		StartCoroutine( m_WarpFormationRoutine );
	}

	private IEnumerator _WarpFormationMove ()
	{
		while( true )
		{
			m_Transform.position += m_ForamationVec * m_FormationSpeed * Time.deltaTime;
			// The y of element 1 in the background bullet-area array serves as the lower limit.
			if( m_Transform.position.y <= NormalSingleton<InGameManager>.
				instance.m_BackgroundBulletArea.m_BackGroundBulletAreaArr[ 1 ].y )
			{
				NormalSingleton<WarpFormationPoolManager>.instance.Relese_Pool_Object( name, this );
				m_IsEnd = true;
				yield break;
			}
			yield return null;
		}
	}

	void OnTriggerStay (Collider p_Col)
	{
		if( p_Col.CompareTag( "Player" ) )
		{
			m_Collider.enabled = false;
			bool IsEffect = false;
			if( NormalSingleton<InGameManager>.instance.m_WarpType.Equals( InGameWarpType.Nitro ) )
			{
				int breakPoint = 0;
				// Longer nitro distance lowers the break point: distance 10 gives 8 and 40 gives
				// 5, while any other distance leaves it at 0.
				switch( ( int )DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_NitroInfo.Distance )
				{
				case 10:
					breakPoint = 8;
					break;
				case 20:
					breakPoint = 7;
					break;
				case 30:
					breakPoint = 6;
					break;
				case 40:
					breakPoint = 5;
					break;
				}
				// With distance 20 the break point is 7, so formations with index 8 and up drop
				// gold and indices 0 to 7 only explode.
				if( m_Index > breakPoint )
				{
					IsEffect = true;
				}
				else
				{
					IsEffect = false;
				}
				for (int i = 0; i < m_WarpDummyArr.Length; i++)
				{
					m_WarpDummyArr[i].WarpDummyAction( true, IsEffect );
				}
			}
			else
			{
				for (int i = 0; i < m_WarpDummyArr.Length; i++)
				{
					m_WarpDummyArr[i].WarpDummyAction( true, true );
				}
			}
		}
	}
}
