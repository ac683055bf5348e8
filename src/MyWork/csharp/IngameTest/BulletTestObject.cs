/*
 * Keyboard harness for trying bullet types: keys 1 to 8 pick a BulletTestType, and Space clones
 * the matching prefab and calls its setup method with fixed test arguments taken from this
 * object's position, its up vector or Target.
 */
using UnityEngine;

public class BulletTest : MonoBehaviour
{
    /// <summary>
    /// Only the AIMING, SPLIT and GUIDE cases read this field; the other cases work without it.
    /// </summary>
    public GameObject Target;
    public AimingBullet m_AimingB;
    public DirectBullet m_DirectB;
    public NwayBullet m_NWayB;
    public CircleBullet m_CircleB;
    public SplitBullet m_SplitB;
    public GuideBullet m_GuideB;
    /// <summary>
    /// This is the type Space will fire; it starts at the inspector value and changes when a digit
    /// key is pressed.
    /// </summary>
    public BulletTestType p_BulletType;
    void Update()
    {
        // Firing is checked before the digit keys, so pressing Space and a digit in the same frame
        // fires the type selected before that frame.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            CreateBullet(p_BulletType);
        }
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            p_BulletType = BulletTestType.AIMING;
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            p_BulletType = BulletTestType.DIRECT;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            p_BulletType = BulletTestType.NWAYODD;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            p_BulletType = BulletTestType.NWAYEVEN;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            p_BulletType = BulletTestType.CIRCLEODD;
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            p_BulletType = BulletTestType.CIRCLEEVEN;
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            p_BulletType = BulletTestType.SPLIT;
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            p_BulletType = BulletTestType.GUIDE;
        }
    }
    public void CreateBullet(BulletTestType p_Type)
    {
        // Each case clones its prefab field with Instantiate and configures only that clone; a
        // value with no case creates nothing.
        switch (p_Type)
        {
            case BulletTestType.AIMING:
                AimingBullet l_AimingBullet = (AimingBullet)Instantiate(m_AimingB);
                l_AimingBullet.SetAimingBullet(transform.position, Target.transform.position, 10f);
                break;
            case BulletTestType.DIRECT:
                DirectBullet l_DirectBullet = (DirectBullet)Instantiate(m_DirectB);
                l_DirectBullet.SetDirectBullet(transform.position, transform.up, 120f, 10f);
                break;
            case BulletTestType.NWAYODD:
                NwayBullet l_NWayOddBullet = (NwayBullet)Instantiate(m_NWayB);
                // The ODD and EVEN N-way cases differ only in the third argument, 5 against 6.
                l_NWayOddBullet.SetNWayBullet(transform.position, transform.up, 5, 30f, 10f);
                break;
            case BulletTestType.NWAYEVEN:
                NwayBullet l_NWayEvenBullet = (NwayBullet)Instantiate(m_NWayB);
                l_NWayEvenBullet.SetNWayBullet(transform.position, transform.up, 6, 30f, 10f);
                break;
            case BulletTestType.CIRCLEODD:
                CircleBullet l_CircleOddBullet = (CircleBullet)Instantiate(m_CircleB);
                // The circle cases start at the world origin rather than at this object, and they
                // differ in the second and third arguments.
                l_CircleOddBullet.SetCircleBullet(Vector2.zero, 10, true, 10);
                break;
            case BulletTestType.CIRCLEEVEN:
                CircleBullet l_CircleEvenBullet = (CircleBullet)Instantiate(m_CircleB);
                l_CircleEvenBullet.SetCircleBullet(Vector2.zero, 11, false, 10);
                break;
            case BulletTestType.SPLIT:
                SplitBullet l_SplitBullet = (SplitBullet)Instantiate(m_SplitB);
                l_SplitBullet.SetSpiltBullet(transform.position, Target.transform.position, 10f, 1);
                break;
            case BulletTestType.GUIDE:
                GuideBullet l_GuideBullet = (GuideBullet)Instantiate(m_GuideB);
                // This passes Target's Transform itself, not a copied position as the aiming and
                // split cases do.
                l_GuideBullet.SetGuideBullet(transform.position, Target.transform, transform.up,10f, 2);
            break;
        }
    }
 }
