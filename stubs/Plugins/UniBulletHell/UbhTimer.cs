// Stand-in for Uni Bullet Hell's UbhTimer: the clock of shots and bullets; while it is paused they stand still.
using System.Collections;
using UnityEngine;

public class UbhTimer : UbhSingletonMonoBehavior<UbhTimer>
{
    private bool m_Pause;

    // Seconds of this frame for the shots and bullets: none while paused.
    public float DeltaTime
    {
        get { return m_Pause ? 0f : Time.deltaTime; }
    }

    public void Pause()
    {
        m_Pause = true;
    }

    public void Resume()
    {
        m_Pause = false;
    }

    // Waits p_Time seconds of the timer's clock (a paused timer does not count).
    internal static IEnumerator WaitTime(float p_Time)
    {
        float v_Timer = 0f;
        while (v_Timer < p_Time)
        {
            yield return null;
            v_Timer += Instance.DeltaTime;
        }
    }
}
