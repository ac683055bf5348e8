/*
 * When the in-game manager asks for scale-to-fit, this sizes the object relative to the camera
 * view and fills two corner pairs. One pair is a bullet area taken from the new scale, the other a
 * background area taken from the full view size. Index 0 of each pair is the top-left corner and
 * index 1 the bottom-right. Without scale-to-fit, the serialized values stay as set.
 */
using UnityEngine;

public class HS_BackgroundBulletArea : MonoBehaviour
{
    public BoxCollider m_AreaCollider;
    public float m_AreaScale;
    public Vector2[] m_BackGroundBulletAreaArr = new Vector2[2];
    public Vector2[] m_BackGroundAreaArr = new Vector2[2];

    public string[] m_BulletTagArr;

    private void Start()
    {
        InGameManager t_Ingame = FindObjectOfType<InGameManager>();

        if (t_Ingame != null && t_Ingame.m_ScaleToFit)
        {
            Vector2 t_Scale = (Vector2)Camera.main.ViewportToWorldPoint(new Vector2(1.0f, 1.0f));
            Vector2 t_Scale_BG_BulletArea = t_Scale * m_AreaScale;
            Vector2 t_Size = t_Scale * 2f;

            transform.localScale = new Vector3(t_Scale_BG_BulletArea.x, t_Scale_BG_BulletArea.y, 1f);

            // The bullet area spans 0.8 of the scale horizontally and 0.5 vertically; a scale of
            // (5, 10) gives corners (-4, 5) and (4, -5).
            m_BackGroundBulletAreaArr[0].x =  - transform.localScale.x * 0.8f;
            m_BackGroundBulletAreaArr[0].y = transform.localScale.y * 0.5f;
            m_BackGroundBulletAreaArr[1].x = transform.localScale.x * 0.8f;
            m_BackGroundBulletAreaArr[1].y = - transform.localScale.y * 0.5f;

            // Half the view size in each direction, so this area matches the visible rectangle
            // around the origin.
            m_BackGroundAreaArr[0].x = - t_Size.x * 0.5f;
            m_BackGroundAreaArr[0].y = t_Size.y * 0.5f;
            m_BackGroundAreaArr[1].x = t_Size.x * 0.5f;
            m_BackGroundAreaArr[1].y = -t_Size.y * 0.5f;
        }
        
    }
}
