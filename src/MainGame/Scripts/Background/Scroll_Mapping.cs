/*
 * Scrolls the renderer's main texture vertically. Each frame the offset is set to elapsed time
 * times scrollSpeed, so it is absolute rather than accumulated.
 */
using UnityEngine;

public class Scroll_Mapping : MonoBehaviour
{

    public Renderer rend;
    public float scrollSpeed = 0.1f;

    void Start()
    {
        rend = GetComponent<Renderer>();

    }
    void Update()
    {
        float offset = Time.time * scrollSpeed;
        rend.material.mainTextureOffset = new Vector2(0, offset);
    }

}
