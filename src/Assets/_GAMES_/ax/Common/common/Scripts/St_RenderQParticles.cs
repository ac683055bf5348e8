using UnityEngine;

public class St_RenderQParticles : MonoBehaviour
{
    public UIWidget m_TargetPanel;  // drawcall 을 가지고 있는 UIWidget
    public string m_TargetShaderName = string.Empty;
    public int m_AddRenderQ;    // basic 3000 + m_AddRenderQ -> 3000번대만 측정 -> 555 일경우 3555

    public int m_RenderQ;       // -> Editor 툴에서 manual column 업데이트 필요
    public int m_RenderSortingOrder;

    // 렌더링 컨트롤 시 이펙트 렌더링 앞으로 내보낼지 뒤에서 렌더링 할지
    public RenderingPosition m_RenderPos; 
    public enum RenderingPosition
    {
        FRONT,  // 가장 가까운 패널 앞에 렌더링
        BACK    // 가장 먼 패널 뒤에 렌더링
    }

    Renderer m_Renderer;
     
    void Awake()
    {
        // Renderer.material gives this object its own material instance, so the shader and queue
        // changes below stay local to this renderer.
        m_Renderer = gameObject.GetComponent<Renderer>();

        if(m_TargetShaderName != string.Empty)
        {
            m_Renderer.material.shader = Shader.Find(m_TargetShaderName);
        }

        m_Renderer.sortingOrder = m_RenderSortingOrder; 
    }

    void Update()
    {
        // Checked every frame, but the material is written only when the computed queue differs
        // from m_RenderQ.
        CheckRenderQueue();
    }

    void CheckRenderQueue()
    {
        if(m_TargetPanel != null && m_TargetPanel.drawCall != null)
        {
            // With a draw call queue of 3100 and m_AddRenderQ 5, FRONT gives 3105 and BACK gives
            // 3095.
            if((m_RenderPos == RenderingPosition.FRONT && m_RenderQ != (m_TargetPanel.drawCall.renderQueue + m_AddRenderQ)) ||
                (m_RenderPos == RenderingPosition.BACK && m_RenderQ != (m_TargetPanel.drawCall.renderQueue - m_AddRenderQ)))
            {
                if(m_RenderPos == RenderingPosition.BACK)
                {
                    m_RenderQ = m_TargetPanel.drawCall.renderQueue - m_AddRenderQ;
                }
                else
                {
                    m_RenderQ = m_TargetPanel.drawCall.renderQueue + m_AddRenderQ;
                }

                // For example, BACK with 3010 and 20 would give 2990, which is raised to 3000.
                if(m_RenderQ < 3000)
                {
                    m_RenderQ = 3000;   // 3000 번대 기반
                }

                m_Renderer.material.renderQueue = m_RenderQ;
            }
        }
    }
}
