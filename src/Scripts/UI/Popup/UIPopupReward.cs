/*
 * Plays a present-box reward reveal. SetPopupReward resets the popup to a closed box, styles the
 * box and its glow by box type, and lays out the reward cards. Clicking the box starts a coroutine
 * that opens it and flips the cards one at a time, and OK appears once the reveal ends.
 * m_PopupRewardState moves from NotOpen to Open to OpenComplete and decides when the skip button
 * acts.
 */
using CYNOVIA.Common.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds one reward card's sprite names, localization keys and amount, which are passed to
/// UIRewardBoxItem.SetRewardBoxItem.
/// </summary>
public struct RewardBoxData
{
  public string m_BgName;
  public string m_IconName;
  public string m_ClassKey;
  public string m_TypeKey;
  public int m_Count;

  public RewardBoxData(string p_BgName, string p_IconName, string p_ClassKey, string p_TypeKey, int p_Count)
  {
    m_BgName = p_BgName;
    m_IconName = p_IconName;
    m_ClassKey = p_ClassKey;
    m_TypeKey = p_TypeKey;
    m_Count = p_Count;
  }
}

public class UIPopupReward : UiBaseObject<UIPopupReward>
{
  public GameObject m_OkButton;

  public GameObject m_RewardBoxClose;
  public GameObject m_RewardBoxOpen;
  public GameObject m_RewardEffect;

  public UIRewardBoxItem[] m_RewardBoxItemArr;

  public UIButton m_RewardBoxButton;
  public UISprite[] m_RewardBoxEffectArr;
  public TweenScale[] m_RewardBoxEffectTweenArr;
  public TweenAlpha[] m_PresentBoxOpenEffectTweenAlphaArr;

  private UISpriteAnimation m_SpriteAni;

  private int m_ItemCount;

  private Color m_BoxEffectColor = Color.white;

  private List<RewardBoxData> m_RewardBoxDataList = new List<RewardBoxData>();

  /// <summary>
  /// Card x positions for the two-card and three-card layouts. Every card uses the y from
  /// m_ItemYPoint.
  /// </summary>
  private static readonly float[] m_Item2Point = new float[] { -100.0f, 100.0f };
  private static readonly float[] m_Item3Point = new float[] { -220.0f, 0.0f, 220.0f };
  private static readonly float m_ItemYPoint = 368.0f;

  private float[] m_ItemPointArr;

  private IEnumerator m_RewardActionRoutine;

  private StringBuilder m_StrBuilder = new StringBuilder();

  private PopupRewardState m_PopupRewardState;
  private bool m_ForceOpen;

  protected override void __Awake()
  {
    m_SpriteAni = m_RewardBoxOpen.GetComponent<UISpriteAnimation>();
    m_GO.SetActive(false);
  }

  private void OnEnable()
  {
  }

  public void SetPopupReward(List<RewardBoxData> p_List, string p_BoxName = "")
  {
    // 박스 출력 이펙트 연출이 진행중인지 체크
    m_PopupRewardState = PopupRewardState.NotOpen;
    // 보상 연출을 강제로 스킵했는지 체크
    m_ForceOpen = false;

    m_StrBuilder.Remove(0, m_StrBuilder.Length);

    m_RewardBoxDataList = p_List;

    m_RewardBoxClose.SetActive(true);
    m_RewardBoxOpen.SetActive(false);
    m_OkButton.SetActive(false);

    // Builds the animation prefix, then appends to the same builder to get the first frame name. A
    // box name B gives prefix B_ani_ and button sprite B_ani_01.
    m_StrBuilder.AppendFormat("{0}_ani_", p_BoxName);
    m_SpriteAni.namePrefix = m_StrBuilder.ToString();
    m_RewardBoxButton.normalSprite = m_StrBuilder.Append("01").ToString();
    m_SpriteAni.ResetToBeginning();

    // The box type picks the glow tint and the scale ranges. The first two entries of
    // m_PresentBoxTypeArr get their own styles, and any other name, including empty, falls to the
    // last branch.
    if (string.Equals(p_BoxName, GallgDefine.m_PresentBoxTypeArr[0]))
    {
      // Channels are written on a 0–255 scale and divided down, so an alpha of 50 becomes about
      // 0.2.
      m_BoxEffectColor = (new Color(222.0f, 222.0f, 255.0f, 50.0f) / 255.0f);
      m_RewardBoxEffectTweenArr[0].from = Vector3.one * 0.8f;
      m_RewardBoxEffectTweenArr[0].to = Vector3.one * 0.9f;

      m_RewardBoxEffectTweenArr[1].from = Vector3.one * 0.8f;
      m_RewardBoxEffectTweenArr[1].to = Vector3.one * 1.1f;
    }
    else if (string.Equals(p_BoxName, GallgDefine.m_PresentBoxTypeArr[1]))
    {
      m_BoxEffectColor = (new Color(255.0f, 255.0f, 100.0f, 50.0f) / 255.0f);
      m_RewardBoxEffectTweenArr[0].from = Vector3.one * 0.9f;
      m_RewardBoxEffectTweenArr[0].to = Vector3.one * 1.1f;

      m_RewardBoxEffectTweenArr[1].from = Vector3.one * 0.9f;
      m_RewardBoxEffectTweenArr[1].to = Vector3.one * 1.2f;
    }
    else
    {
      m_BoxEffectColor = (new Color(255.0f, 150.0f, 100.0f, 50.0f) / 255.0f);
      m_RewardBoxEffectTweenArr[0].from = Vector3.one;
      m_RewardBoxEffectTweenArr[0].to = Vector3.one * 1.1f;

      m_RewardBoxEffectTweenArr[1].from = Vector3.one;
      m_RewardBoxEffectTweenArr[1].to = Vector3.one * 1.3f;
    }

    // Index i is used on the sprite, scale tween and alpha tween arrays together, so all three
    // need at least as many entries as m_RewardBoxEffectArr.
    for (int i = 0; i < m_RewardBoxEffectArr.Length; i++)
    {
      m_RewardBoxEffectArr[i].color = m_BoxEffectColor;
      m_RewardBoxEffectTweenArr[i].ResetToBeginning();
      m_RewardBoxEffectTweenArr[i].PlayForward();

      m_PresentBoxOpenEffectTweenAlphaArr[i].ResetToBeginning();
      m_PresentBoxOpenEffectTweenAlphaArr[i].PlayForward();
    }

    // One or two rewards use the two-slot layout at x -100 and 100. Three or more use three slots
    // at x -220, 0 and 220.
    if (m_RewardBoxDataList.Count < 3)
    {
      m_ItemCount = 2;
      m_ItemPointArr = m_Item2Point;
    }
    else
    {
      m_ItemCount = 3;
      m_ItemPointArr = m_Item3Point;
    }

    // Every card is reset, but only cards with a matching data entry get content and a position.
    for (int i = 0; i < m_RewardBoxItemArr.Length; i++)
    {
      m_RewardBoxItemArr[i].InitRewardBoxItem();

      if (i < m_RewardBoxDataList.Count)
      {
        m_RewardBoxItemArr[i].SetRewardBoxItem(m_RewardBoxDataList[i].m_BgName, m_RewardBoxDataList[i].m_IconName, m_RewardBoxDataList[i].m_ClassKey, m_RewardBoxDataList[i].m_TypeKey, m_RewardBoxDataList[i].m_Count, new Vector3(m_ItemPointArr[i], m_ItemYPoint, 0.0f));
      }
    }

    this.m_GO.SetActive(true);

    m_OkButton.SetActive(false);
    m_RewardEffect.SetActive(false);
  }

  public void OnRewardBoxClick()
  {
    DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ui_boxopen);

    // Restarting drops any reveal already running, so two coroutines never flip cards at once.
    if (m_RewardActionRoutine != null)
      StopCoroutine(m_RewardActionRoutine);

    m_RewardActionRoutine = RewardBoxAction();
    StartCoroutine(m_RewardActionRoutine);
  }

  public void OnOkButtonClick()
  {
    DontDestroySingleton<GalaxySoundManager>.instance.StopLoopSound(SfxName.sfx_ui_firework);
    this.m_GO.SetActive(false);

    // TutorialState goes up by one while the tutorial is not complete or the state is below 44.
    // After that the main menu checks the tutorial again.
    if (game_local_data.get_local_data_int("TutoralComplete") <= 0 ||
         game_local_data.get_local_data_int("TutorialState") < 44)
    {
      game_local_data.set_local_data_int("TutorialState", game_local_data.get_local_data_int("TutorialState") + 1);
    }

    NormalSingleton<UIMainMenu>.instance.TutorialCheck();
  }

  public void OnForceOpenClick()
  {
    // Skip works only in the Open state. It is ignored during the opening wait and after the
    // reveal has finished.
    if (m_PopupRewardState.Equals(PopupRewardState.Open))
    {
      if (m_RewardActionRoutine != null)
      {
        StopCoroutine(m_RewardActionRoutine);
        m_RewardActionRoutine = null;
      }

      for (int i = 0; i < m_RewardBoxItemArr.Length; i++)
      {
        m_RewardBoxItemArr[i].ForceOpenItem();
      }

      m_PopupRewardState = PopupRewardState.OpenComplete;
      m_OkButton.SetActive(true);
    }
  }

  private IEnumerator RewardBoxAction()
  {
    m_RewardBoxClose.SetActive(false);
    m_RewardBoxOpen.SetActive(true);
    m_RewardEffect.SetActive(true);

    DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopSound(SfxName.sfx_ui_firework, 1.0f, 0.0f);

    // Waits one frame's length times the animation frame rate before the cards start, for example
    // 0.0167 s × 30 fps ≈ 0.5 s.
    yield return Yielders.Get((Time.deltaTime * m_SpriteAni.framesPerSecond));

    m_PopupRewardState = PopupRewardState.Open;

    for (int i = 0; i < m_ItemCount; i++)
    {
      // Each card flips, then the loop waits that card's m_TweenTime, so the cards open one after
      // another.
      m_RewardBoxItemArr[i].PlayRewardBoxItem();

      DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ui_cardopen);

      yield return Yielders.Get(m_RewardBoxItemArr[i].m_TweenTime);
    }

    m_PopupRewardState = PopupRewardState.OpenComplete;
    m_OkButton.SetActive(true);
  }
}
