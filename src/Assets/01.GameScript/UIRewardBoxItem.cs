using UnityEngine;
using CYNOVIA.Common.Utils;

/// <summary>
/// One reward card that slides from the origin to a target position, or can be forced straight to
/// its end pose.
/// </summary>
public class UIRewardBoxItem : MonoBehaviour {

    // 캐싱을 사용하기 위해서 정의해둔다.
    private GameObject m_Gameobject;
    /// <summary>
    /// Caches gameObject on first use, and m_Trans caches transform the same way.
    /// </summary>
    public GameObject m_GO
    {
        get
        {
            if(m_Gameobject == null)
            {
                m_Gameobject = this.gameObject;
            }

            return m_Gameobject;
        }
    }
    private Transform m_Transform;
    public Transform m_Trans
    {
        get
        {
            if(m_Transform == null)
            {
                m_Transform = this.transform;
            }

            return m_Transform;
        }
    }

    // 등급
    public UILabel m_LabelClass;
    // 타입
    public UILabel m_LabelType;
    // 받는 개수
    public UILabel m_LabelNum;
    // 배경
    public UISprite m_SpriteBG;
    // 스프라이트
    public UISprite m_SpriteTarget;
    // 주머니를 터트렸을 경우 전환 되는 모습을 표현해주는 것.
    public TweenPosition m_TweenPos;
    // 확대 효과 보여주기
    public Animator m_Animator;
    // 시간 표시를 해줌 (플레이 시간 + delay) 시간
    public float m_TweenTime;
    // 플레이 시간만 보여줌 delay 시간 뺀 시간
    public float m_TweenDuration;

    /// <summary>
    /// Full run time is duration plus delay; for example 0.5 and 0.2 give 0.7 seconds.
    /// </summary>
    void Awake()
    {
        // 트윈 전체 시간 계산
        m_TweenTime = m_TweenPos.duration + m_TweenPos.delay;
    }

    // 초기화 작업
    public void InitRewardBoxItem()
    {
         // Both the position and the tween start are set to zero, so each replay starts from the
         // origin and not from the last target.
         m_GO.SetActive(false);

         m_Trans.localPosition = Vector2.zero;
         m_TweenPos.from = Vector3.zero;     
    }
    
    // 데이터 세팅
    public void SetRewardBoxItem(string m_BgSprite, string p_SpriteName,
                                 string p_Class, string p_Type, int p_Num,
                                 Vector3 p_TweenTo)
    {
        m_SpriteBG.spriteName = m_BgSprite;                         // 배경 스프라이트
        m_SpriteTarget.spriteName = p_SpriteName;                   // 스프라이트
        m_LabelClass.text = p_Class;                                // 상품 등급
        m_LabelType.text = p_Type;                                  // 강종명
        // Zero or negative counts show an empty label instead of "0".
        m_LabelNum.text = p_Num > 0 ? p_Num.ToString() : string.Empty;   // 개수
        m_TweenPos.enabled = true;                                  // 트위슨 활성화
        m_TweenPos.to = p_TweenTo;
    }

    public void PlayRewardBoxItem()
    {
        // 활성화
        m_Gameobject.SetActive(true);
        
        // to 값으로 진행으로 진행되도록.
        m_TweenPos.ResetToBeginning();
        // ResetToBeginning comes first, so a replay starts again from 'from' instead of resuming
        // where it stopped.
        m_TweenPos.PlayForward();
    }

    // 보상 보기 강제로 보여주는 방법.
    public void ForceOpenItem()
    {
        // 강제 보여줌.
        m_Gameobject.SetActive(true);

        // 보여지는 곳으로 이동.
        m_Animator.Play("Card_Reward", 0, 1f);

        // 보여지는 곳으로 이동을 멈춘다.
        m_TweenPos.enabled = false;

        // 위치를 이동.
        m_Trans.localPosition = m_TweenPos.to;
    }
}
