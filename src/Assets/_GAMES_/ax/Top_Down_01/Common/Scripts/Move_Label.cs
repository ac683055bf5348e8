/*
 * Scrolls an NGUI label leftward like a marquee when its printed width is at least the parent
 * panel's width, wrapping it back once it has moved fully out. Update resets the label to its
 * start position whenever the text changes, then moves it by m_fSpeed units per second. Left and
 * Center modes differ in the start offset and the wrap bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Move_Label : MonoBehaviour
{
    private UILabel m_pkLabel;
    private UIPanel m_pkPanel;
    private Vector3 m_OriPos = new Vector3();

    private string m_prvText = string.Empty;

    public float m_fSpeed = 50f;
    public AligementType aligementType;
    public enum AligementType { Left, Center };
    // Use this for initialization
    void Start()
    {
        m_pkLabel = gameObject.GetComponent<UILabel>();
        if (m_pkLabel == null)
            Debug.LogError("Can not find UILabel component for moving");

        m_pkPanel = gameObject.GetComponentInParent<UIPanel>();
        if (m_pkPanel == null)
            Debug.LogError("Can not find UIPanel component for moving");

        // The panel is switched off here and back on one frame later by PanelActive.
        m_pkPanel.enabled = false;
        StartCoroutine(PanelActive());

        m_OriPos = m_pkLabel.transform.localPosition;
    }

    private void OnEnable()
    {
        // The first OnEnable runs before Start has found the panel and returns here; later
        // re-enables switch the panel back on.
        if (m_pkPanel == null)
            return;
        m_pkPanel.enabled = true;
    }

    IEnumerator PanelActive()
    {
        yield return null;
        m_pkPanel.enabled = true;
    }

    public void ResetPos()
    {
        m_pkLabel.transform.localPosition = m_OriPos;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 labelsize = m_pkLabel.printedSize;

        if( m_pkLabel.text != m_prvText )
        {
            m_pkLabel.transform.localPosition = m_OriPos;
            // Center mode starts an overflowing label shifted right by the overflow: a label 300
            // wide in a panel 200 wide moves +100.
            if ( aligementType == AligementType.Center && m_pkPanel.width <= labelsize.x )
            {
                float l_mod = 0f;
                l_mod = labelsize.x - m_pkPanel.width;

                Vector3 l_pos = m_pkLabel.transform.localPosition;
                Vector3 l_newpos = new Vector3( l_pos.x + l_mod, l_pos.y, l_pos.z );

                m_pkLabel.transform.localPosition = l_newpos;
            }
            m_prvText = m_pkLabel.text;
        }

        if( m_prvText == string.Empty )
        {
            return;
        }

        // Only a panel strictly wider than the label stops scrolling; equal widths still scroll.
        if( m_pkPanel.width > labelsize.x )
        {
            return;
        }

        Vector3 l_CurLabelpos = m_pkLabel.transform.localPosition;
        Vector3 l_newlabelpos = new Vector3(l_CurLabelpos.x - m_fSpeed * Time.deltaTime, l_CurLabelpos.y, l_CurLabelpos.z);

        m_pkLabel.transform.localPosition = l_newlabelpos;

        if( aligementType == AligementType.Left )
        {
            // Left wrap example: with m_OriPos.x 0, a label 300 wide and a panel 200 wide, once x
            // reaches -300 the label jumps to 200, just past the panel's width.
            if (l_newlabelpos.x <= -labelsize.x + m_OriPos.x)
            {
                l_newlabelpos.x = m_pkPanel.width + m_OriPos.x;
                m_pkLabel.transform.localPosition = l_newlabelpos;
            }
        }
        else
        {

            // Center bounds ignore m_OriPos: a label 300 wide in a panel 200 wide wraps at -250
            // back to +250.
            float fLableHalf = labelsize.x / 2.0f;
            float fPanelHalf = m_pkPanel.width / 2.0f;

            if (l_newlabelpos.x <= -(fLableHalf + fPanelHalf))
            {
                l_newlabelpos.x = (fLableHalf + fPanelHalf);
                m_pkLabel.transform.localPosition = l_newlabelpos;
            }
        }
    }
}
