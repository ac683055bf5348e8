using System;
using UnityEngine;

/// <summary>
/// Detects upward swipes of the first touch on Android and iOS players only.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    /// <summary>
    /// 터치 민감도: 낮으면 민감함 [0.0 ~ 1.0], 작으면 민감
    /// </summary>
    public float minSwipeDistY;
    public float minSwipeDistX;
    /// <summary>
    /// 계산 위치 변수들
    /// </summary>
    private Vector2 startPos;
    private Vector2 secondPos;
    private Vector2 _currentSwipe;
    /// <summary>
    /// 측정 시간
    /// </summary>
    private float m_StartTime;
    private float m_EndTime;
    /// <summary>
    /// 계산 식에 대입을 위한 변수들
    /// </summary>
    private float swipeDistVertical;
    private float swipeValue;

    private bool m_IsPlay;

    Action m_UpSwipeAction; // 스와이프 업 시 실행시킬 수행 델리게이트
    Action m_DownSwipeAction; // 스와이프 다운시 ㅣ실행시킬 수행 델리게이트

    void Awake()
    {
        m_IsPlay = false;
    }

    public void Play( bool p_IsPlay )
    {
       m_IsPlay = p_IsPlay;

       // Enabling during an existing touch seeds startPos, so an Ended touch without a new Began
       // still has a start. Disabling zeroes it.
       if ( m_IsPlay )
       {
            //터치 위치를 의미하는 변수
            if ( Input.touchCount > 0 )
            {
                Touch touch = Input.touches[ 0 ];
                startPos = new Vector2( touch.position.x, touch.position.y );
            }
       }
       else
       {
            startPos = Vector3.zero;
       }
    }
    /// <summary>
    /// Omitted arguments clear the matching action to null.
    /// </summary>
    public void SetActions( Action p_UpAction = null, Action p_DownAction = null )
    {
        m_UpSwipeAction = p_UpAction;
        m_DownSwipeAction = p_DownAction;
    }


    //주기가 0.016초 정도로 약 60Hz마다 프레임이 수행된다 
    //터치했을 때 화면의 각 좌표위치 값으로 움직임을 파악한다
    private float swipeActionTime = 1.0f;
    void Update()
    {
        if ( m_IsPlay )
        {
            // In the Editor and on other platforms, nothing is detected.
            if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
            {
                if ( Input.touchCount > 0 )
                {
                    // Only the first touch is read. Other fingers are ignored.
                    Touch touch = Input.touches[ 0 ];

                    // Only Began and Ended act. A Canceled touch never fires an action.
                    switch ( touch.phase )
                    {
                        case TouchPhase.Began:
                            //터치 위치를 의미하는 변수
                            startPos = new Vector2( touch.position.x, touch.position.y );
                            // The z value becomes 0. Start and end are both in UICamera.mainCamera
                            // world units, so minSwipeDistY is in those units, not pixels.
                            startPos = UICamera.mainCamera.ScreenToWorldPoint( startPos );
                            break;
                        case TouchPhase.Stationary:
                            break;
                        case TouchPhase.Ended:
                            //터치 위치를 의미하는 변수
                            secondPos = new Vector2( touch.position.x, touch.position.y );
                            secondPos = UICamera.mainCamera.ScreenToWorldPoint( secondPos );

                            // This equals |secondPos.y - startPos.y|. Horizontal movement is not
                            // measured.
                            swipeDistVertical = ( new Vector3( 0, secondPos.y, 0 ) - new Vector3( 0, startPos.y, 0 ) ).magnitude;
                            // Positive when the touch ended higher in world y than it began.
                            swipeValue = secondPos.y - startPos.y;

                            //최소 이동거리 이상 이동하지 않으면 작동 안함
                            if ( swipeDistVertical < minSwipeDistY )
                                return;

                            //아래에서 위로 스와이프
                            if ( swipeValue < 0 )
                                return;

                            //Run Action
                            if ( swipeDistVertical > 0 && m_UpSwipeAction != null)
                            {
                                // Reached only when the distance is positive, so a zero-length
                                // touch never fires even if minSwipeDistY is 0.
                                m_UpSwipeAction();
                                return;
                            }
                            break;
                    }
                }
            }
        }
    }
}
