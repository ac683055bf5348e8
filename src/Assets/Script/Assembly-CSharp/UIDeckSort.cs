/*
 * Turns a sort toggle into a DeckInvenSortType and passes it to m_DeckSortAction. The type is
 * taken from m_DeckInvenSortTypeArr at the toggle's index. Nothing is sent until SetDeckSort(true)
 * has been called. ManualSort re-sends the last chosen type.
 */
using UnityEngine;

public class UIDeckSort : MonoBehaviour
{
	public enum UIDectSortType
	{
		Machine,
		ETC
	}

	public delegate void DeckSortDeleagate(DeckInvenSortType p_Type);

	private GameObject m_Gameobject;

	public UIDeckSort.UIDectSortType m_UIDeckSortType;

	public DeckInvenSortType[] m_DeckInvenSortTypeArr;

	private DeckInvenSortType m_DeckInvenSortType;

	public UIToggle[] m_DectSortToggleArr;

	public UIDeckSort.DeckSortDeleagate m_DeckSortAction;

	private bool IsSortOn;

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
	}

	public virtual void SetDeckSort(bool p_IsOn)
	{
		this.IsSortOn = p_IsOn;
	}

	public void OnChangedDecInvenToggle()
	{
		UIToggle currentToggle = UIToggle.current;
		if (!currentToggle.value)
		{
			return;
		}
		for (int i = 0; i < this.m_DectSortToggleArr.Length; i++)
		{
			if (this.m_DectSortToggleArr[i] == currentToggle)
			{
				// Toggle and type arrays are parallel by index; before any toggle fires, the type
				// is the enum's default value.
				this.m_DeckInvenSortType = this.m_DeckInvenSortTypeArr[i];
			}
		}
		if (this.m_DeckSortAction != null && this.IsSortOn)
		{
			this.m_DeckSortAction(this.m_DeckInvenSortType);
		}
	}

	public void ManualSort()
	{
		if (this.m_DeckSortAction != null && this.IsSortOn)
		{
			this.m_DeckSortAction(this.m_DeckInvenSortType);
		}
	}
}
