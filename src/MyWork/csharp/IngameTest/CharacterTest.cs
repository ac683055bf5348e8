/*
 * Inspector holder for ship test values (speed, roll angle, upgrade level and bullet settings),
 * with a helper that lists bullet indices per upgrade level; Awake and SettingCharacter are empty.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;


public class CharacterTest : MonoBehaviour
{
    public Ship m_MyCharacter;

    private string v_TempStr = string.Empty;

    public float m_MoveSpeed = 10f;
    public float m_RollAngle = 30f;

    public int m_UpgradeLV = 1;
    public float m_BulletSpeed = 10;
    public int m_BulletNum = 1;

    public float m_BulletSpaceTime;
    public float m_BulletDelaySpeed;

    private bool m_Open;

    private GUIStyle m_GuiStyle;

    private void Awake()
    {

    }

    private void SettingCharacter()
    {
    }

    /// <summary>
    /// Levels 1 to 5 give [0], [1,2], [0,1,2], [1,2,3,4] and [0,1,2,3,4]. Odd levels include 0 and
    /// even ones do not, and any other level returns an empty list.
    /// </summary>
    private List<int> GetUpgradeLVBulletData(int v_UpLV)
    {
        List<int> l_List = new List<int>();

        switch (v_UpLV)
        {
            case 1:
                l_List.Add((int)0);
                break;
            case 2:
                l_List.Add((int)1);
                l_List.Add((int)2);
                break;
            case 3:
                l_List.Add((int)0);
                l_List.Add((int)1);
                l_List.Add((int)2);
                break;
            case 4:
                l_List.Add((int)1);
                l_List.Add((int)2);
                l_List.Add((int)3);
                l_List.Add((int)4);
                break;
            case 5:
                l_List.Add((int)0);
                l_List.Add((int)1);
                l_List.Add((int)2);
                l_List.Add((int)3);
                l_List.Add((int)4);
                break;
        }

        return l_List;
    }
}
