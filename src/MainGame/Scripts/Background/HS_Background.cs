/*
 * Scrolls a background texture vertically by moving the material's main texture offset each frame
 * by a current speed. Callers can ramp that speed toward a top speed or back to the serialized
 * base speed. Start can stretch the object to cover the camera view, then starts the endless
 * scroll coroutine and copies _Speed into m_Speed. AccelBGSpeed replaces any running ramp with one
 * chosen by the sign of _Speed. The ramp and the scroll loop share m_Speed.
 */
using UnityEngine;
using System.Collections;

public class HS_Background : UbhMonoBehaviour
{
    private Renderer _Renderer;
    private const string TEX_OFFSET_PROPERTY = "_MainTex";
    [SerializeField] private float _Speed = 0.1f;
    private Vector2 _Offset = Vector2.zero;
    float m_Speed;
    IEnumerator m_AccelSpeedRoutine;
    IEnumerator m_BackGroundRoutine;

    private void Awake()
    {
        _Renderer = GetComponent<Renderer>();
    }

    private void Start()
    {
        InGameManager t_Ingame = FindObjectOfType<InGameManager>();

        if (t_Ingame != null && t_Ingame.m_ScaleToFit)
        {
            // The viewport corner (1,1) in world space gives the half extents of the view for a
            // camera centred on the origin, and doubling gives the full size; a corner at (2.8, 5)
            // yields a scale of (5.6, 10).
            Vector2 t_Scale = (Vector2)Camera.main.ViewportToWorldPoint(new Vector2(1.0f, 1.0f));
            Vector2 t_Size = t_Scale * 2f;

            transform.localScale = t_Size;
        }

        m_BackGroundRoutine = UpdateRoutine();
        // StartCoroutine runs the loop up to its first yield at once, so the first offset step
        // uses m_Speed's default of zero before it is assigned below.
        StartCoroutine(m_BackGroundRoutine);

        m_Speed = _Speed;
    }

    public void AccelBGSpeed(float p_TopSpeed, float p_Speed, bool p_Start)
    {
        // Stopping the previous ramp first keeps two coroutines from changing m_Speed at the same
        // time.
        if (m_AccelSpeedRoutine != null)
        {
            StopCoroutine(m_AccelSpeedRoutine);
            m_AccelSpeedRoutine = null;
        }

        // The base speed's sign picks the direction: with _Speed 0.1 the up ramp runs, and with
        // _Speed -0.1 the down ramp treats p_TopSpeed as a magnitude and drives toward
        // -p_TopSpeed.
        if (_Speed > 0)
            m_AccelSpeedRoutine = _AccelBgUpSpeed(p_TopSpeed, p_Speed, p_Start);
        else
            m_AccelSpeedRoutine = _AccelBgDownSpeed(p_TopSpeed, p_Speed, p_Start);

        StartCoroutine(m_AccelSpeedRoutine);
    }

    /// <summary>
    /// Starting adds p_Speed per second until m_Speed passes p_TopSpeed and clamps there; stopping
    /// subtracts until it falls below _Speed and clamps to it. From 0.1 with p_Speed 2 at 60 fps,
    /// each frame adds about 0.033, so reaching 1 takes about 27 frames.
    /// </summary>
    IEnumerator _AccelBgUpSpeed(float p_TopSpeed, float p_Speed, bool p_Start)
    {
        while (true)
        {
            float v_Speed = Time.deltaTime * p_Speed;

            if (p_Start)
            {
                m_Speed += v_Speed;

                if (m_Speed > p_TopSpeed)
                {
                    m_Speed = p_TopSpeed;
                    break;
                }
            }
            else
            {
                m_Speed -= v_Speed;
                if(m_Speed < _Speed)
                {
                    m_Speed = _Speed;
                    break;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Mirror of the up ramp for negative speeds: starting moves m_Speed down to -p_TopSpeed, and
    /// stopping moves it back up to _Speed.
    /// </summary>
    IEnumerator _AccelBgDownSpeed(float p_TopSpeed, float p_Speed, bool p_Start)
    {
        while (true)
        {
            float v_Speed = Time.deltaTime * p_Speed;

            if (p_Start)
            {
                m_Speed -= v_Speed;

                if (m_Speed < -p_TopSpeed)
                {
                    m_Speed = -p_TopSpeed;
                    break;
                }
            }
            else
            {
                m_Speed += v_Speed;
                if (m_Speed > _Speed)
                {
                    m_Speed = _Speed;
                    break;
                }
            }

            yield return null;
        }
    }

    void OnDestroy()
    {
        m_AccelSpeedRoutine = null;
        m_BackGroundRoutine = null;
        StopAllCoroutines();
    }

    private IEnumerator UpdateRoutine()
    {
        while (true)
        {
            // The offset accumulates without wrapping and x stays at 0; writing to sharedMaterial
            // changes the offset for every renderer that uses this material.
            _Offset.x = 0f;
            _Offset.y += m_Speed * Time.deltaTime;
            _Renderer.sharedMaterial.SetTextureOffset(TEX_OFFSET_PROPERTY, _Offset);
            yield return Yielders.EndOfFrame;
        }
    }
}
