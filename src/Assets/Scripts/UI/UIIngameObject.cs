using UnityEngine;

public class UIIngameObject : MonoBehaviour //인게임 UI 풀 오브젝트 : 위치에서 텍스트를 띄워 올리고 사라지면 풀로 돌아간다
{
    private Transform m_Transform;
    private GameObject m_Gameobject;

    public UILabel m_Label;
    public TweenAlpha m_TweenAlpha;
    public TweenPosition m_TweenPos;
    public float m_TweenHeight;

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
    }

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
    }

    private void Awake()
    {
        EventDelegate.Add(m_TweenAlpha.onFinished, Remove);
        m_TweenPos.worldSpace = true;
    }

    public void SetPosition(Vector3 p_Pos)
    {
        m_Trans.position = new Vector3(p_Pos.x, p_Pos.y, m_Trans.position.z);
        m_TweenPos.from = new Vector3(p_Pos.x, p_Pos.y, m_Trans.position.z);
        m_TweenPos.to = new Vector3(p_Pos.x, p_Pos.y + m_TweenHeight, m_Trans.position.z);
        m_TweenPos.value = m_TweenPos.from;
    }

    public void SetLabelText(string p_Text)
    {
        m_Label.text = p_Text;
    }

    public void PlayUI()
    {
        m_TweenAlpha.ResetToBeginning();
        m_TweenAlpha.PlayForward();
        m_TweenPos.ResetToBeginning();
        m_TweenPos.PlayForward();
    }

    public void Remove()
    {
        UIIngamePoolManager.instance.Relese_Pool_Object(m_GO.name, this);
    }
}
