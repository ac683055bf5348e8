using UnityEngine;

public class ToggleObject : MonoBehaviour //메인메뉴 토글과 그 토글이 여는 화면
{
    public UIToggle m_Toggle;
    public GameObject m_ReflashObject;

    //토글이 선택되면 화면을 켜고 새로 고친다
    public void ToggleReflashObject()
    {
        m_ReflashObject.SetActive(true);
        m_ReflashObject.GetComponent<IUIObject>().Reflash();
    }
}
