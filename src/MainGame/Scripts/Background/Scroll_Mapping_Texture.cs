/*
 * Scrolls a UITexture vertically by setting the UV rect's y to elapsed time times scrollSpeed each
 * frame. The width and height are kept, and x is reset to 0.
 */
using UnityEngine;

public class Scroll_Mapping_UiTexture : MonoBehaviour
{
    UITexture m_Texture;
    public float scrollSpeed = 0.1f;
    float offset;

    void Awake()
    {
        m_Texture = GetComponent<UITexture>();
    }

    void Start()
    {
    }

    void Update()
    {
        offset = Time.time * scrollSpeed;
        m_Texture.uvRect = new Rect(0, offset, m_Texture.uvRect.width, m_Texture.uvRect.height);
    }

}
