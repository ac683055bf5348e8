/*
 * Always stretches the object to the full camera view in Start, then scrolls its material's main
 * texture vertically at the constant serialized speed in an endless coroutine. Unlike the gameplay
 * background scroller, it does no speed ramping and no scale-to-fit check.
 */
using UnityEngine;
using System.Collections;

public class HS_UIBackground : UbhMonoBehaviour
{
    private Renderer _Renderer;
    private const string TEX_OFFSET_PROPERTY = "_MainTex";
    [SerializeField] private float _Speed = 0.1f;
    private Vector2 _Offset = Vector2.zero;
    float m_Speed;
    IEnumerator m_BackGroundRoutine;

    private void Awake()
    {
        _Renderer = GetComponent<Renderer>();
    }

    private void Start()
    {
        Vector2 t_Scale = (Vector2)Camera.main.ViewportToWorldPoint(new Vector2(1.0f, 1.0f));
        Vector2 t_Size = t_Scale * 2f;

        transform.localScale = t_Size;

        m_BackGroundRoutine = UpdateRoutine();
        // The coroutine's first pass runs before m_Speed is set, so the first step adds nothing.
        StartCoroutine(m_BackGroundRoutine);

        m_Speed = _Speed;
    }

    void OnDestroy()
    {
        m_BackGroundRoutine = null;
        StopAllCoroutines();
    }


    private IEnumerator UpdateRoutine()
    {
        while (true)
        {
            _Offset.x = 0f;
            // Only y changes; the offset grows from zero without wrapping.
            _Offset.y += m_Speed * Time.deltaTime;
            _Renderer.sharedMaterial.SetTextureOffset(TEX_OFFSET_PROPERTY, _Offset);
            yield return Yielders.EndOfFrame;
        }
    }
}
