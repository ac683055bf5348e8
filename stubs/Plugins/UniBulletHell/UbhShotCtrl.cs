// Stand-in for Uni Bullet Hell's UbhShotCtrl: fires the shots of _ShotList in order, waiting each one's _AfterDelay before the next.
using System;
using System.Collections;
using System.Collections.Generic;

public class UbhShotCtrl : UbhMonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot _ShotObj;
        public float _AfterDelay = 0.1f;
    }

    public List<ShotInfo> _ShotList = new List<ShotInfo>();

    private IEnumerator m_ShotRoutine;

    public void StartShotRoutine()
    {
        StopShotRoutine();
        m_ShotRoutine = ShotRoutine();
        StartCoroutine(m_ShotRoutine);
    }

    public void StopShotRoutine()
    {
        if (m_ShotRoutine != null)
        {
            StopCoroutine(m_ShotRoutine);
            m_ShotRoutine = null;
        }
        for (int i = 0; i < _ShotList.Count; i++)
        {
            _ShotList[i]._ShotObj.StopShotRoutine();
        }
    }

    IEnumerator ShotRoutine()
    {
        for (int i = 0; i < _ShotList.Count; i++)
        {
            UbhBaseShot v_Shot = _ShotList[i]._ShotObj;
            v_Shot.Shot(v_Shot.m_Power, v_Shot.m_Penetration);
            yield return UbhTimer.WaitTime(_ShotList[i]._AfterDelay);
        }
        m_ShotRoutine = null;
    }
}
