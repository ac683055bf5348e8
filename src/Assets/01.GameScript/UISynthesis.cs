using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CYNOVIA.Common.Utils;

/// <summary>
/// Tuning screen with four slots filled in class order (Normal, Rare, Unique, Legend) for either
/// fighters or wings. Each tab keeps its own progress in m_ShipState or m_WingState, and m_State
/// mirrors the tab being shown.
/// </summary>
public class UISynthesis : UiBaseObject<UISynthesis>
{
    // 현제 선택되어있는 튜닝의 선택종류 부분.
    private TuningSelectType m_SelectType = TuningSelectType.Fighter;
    // 현제 상태를 알려주기 위한 부분
    private TuningState m_State = TuningState.NotSet;
    // 튜닝 할때 선택된 총알 타입
    [HideInInspector]
    public int m_SelectBulletType = 0;
    // 전투기의 현제 상태를 저장하는 부분.
    private TuningState m_ShipState = TuningState.NotSet;
    // 윙의 현제 상태를 저장하는 부분
    private TuningState m_WingState = TuningState.NotSet;
    // 튜닝에 사용가능한 배를 표현해 주는 데이터 배열
    [HideInInspector]
    public SelectTuningFighter[] m_SelectFighterArr = new SelectTuningFighter[4];
    // 튜닝에 사용가능한 윙을 표현해주는 데이터 배열
    [HideInInspector]
    public SelectTuningWing[] m_SelectWingArr = new SelectTuningWing[4];
    // 튜닝에 사용가능한 배 리스트.
    private List<DeckShipData> m_ShipList = new List<DeckShipData>();
    // 튜닝중일때 사용 가능한 윙 리스트.
    private List<DeckWingData> m_WingList = new List<DeckWingData>();

    // 현제 선택된 영웅 이름 라벨
    public UILabel m_HeroNameLabel;
    // 선택된 기체 or 윙 타입 라벨
    public UILabel m_HeroTypeLabel;
    // 선택된 기체 or 윙 클래스 라벨
    public UILabel m_HeroClassLabel;
    // 기체 or 윙 최대 레벨 라벨
    public UILabel m_HeroMaxLvLabel;
    // 기체 or 윙 파워 라벨
    public UILabel m_HeroPowerLabel;
    // 기체 전용 스피드 라벨
    public UILabel m_HeroSpeedLabel;
    // 기체 or 윙 레벨 라벨
    public UILabel m_HeroLvLabel;
    // 기체 or 윙 레벨을 표시해줄 라벨 기존
    public UILabel m_HeroLvCurrLabel;
    // 기체 or 윙 라벨을 표시해줄 라벨 맨뒤에 붙는 최대 레벨 값
    public UILabel m_HeroLvMaxLabel;
    // 지불해야될 다이아 값 라벨
    public UILabel m_PriceLabel;
    // 기체나 윙이 선택된 곳임을 알려주는 객체.
    public GameObject m_HeroSelectObject;
    // 현제 선택된 기체를 알려주는 스프라이트
    public UISprite m_HeroPlayerSprite;
    // 기체의 스피드를 알려주는 UI
    public UISprite m_SpeedSprite;
    // 기체의 레벨을 알려주는 UI
    public UISprite m_LevelSprite;
    // 창의 처음에 선택되는 배열들의 부모 객재
    public UITuningSelectedItem[] m_SelectedItemArr;
    // 튜닝 성공하기 버튼
    public GameObject m_TuningButtonObject;
    // 기체 or 윙 튜닝을 선택하라는 글씨와 선택라벨등이 있는 정보
    public GameObject m_SelectStartObject;
    // 리스트의 수가 0 이하일 경우 그 리스트가 없음을 알려주는 라벨
    public UILabel m_NotListLabel;
    // 배 리스트를 보여주는 스크롤 뷰
    public UIDraggablePanel2 m_FighterScrollList;
    // 윙 리스트를 보여주는 스크롤 뷰
    public UIDraggablePanel2 m_WingScrollList;
    // 총알의 최대 파워를 구할때 사용하는 테이블
    private table_Bullet_Type m_TableBulletType;
    // 기체 정보를 받아두는 테이블 선언
    private table_Ship_Info m_TempShipHeroInfo;
    // 기체의 레벨별 데이터를 표시해두기 위한 테이블 선언
    private table_Ship_Level_Info m_CurrentLevelInfo;
    // 기체의 제일 높은 레벨 정보를 표시해두기 위한 테이블 선언
    private table_Ship_Level_Info m_MaxLevelInfo;
    // 총알의 정보를 표시해두기 위한 테이블 정보 선언
    private table_Bullet_Type_Info m_TempBulletTypeInfo;
    // 기체의 현제 파워 수치
    private int m_TempPower;
    // 윙의 정보를 받아두는 테이블 선언
    private table_Wing_Info m_TempWingHeroInfo;
    // 윙의 레벨별 데이터를 표시해두기 위한 테이블 선언
    private table_WingLevel_Info m_CurrentWingLevelInfo;
    // 윙의 제일 높은 레벨 정보를 표시해두기 위한 테이블 선언
    private table_WingLevel_Info m_WingMaxLevelInfo;
    // 계산용 정수 임시 선언
    private int m_TempState;
    // 덱의 배 선언
    private DeckShipData m_DeckShipData;
    // 덱의 윙
    private DeckWingData m_DeckWingData;
    // 서버에 있는 클래스 타입 정보
    private ClassType m_TempClassType;
    // 리스트를 가지고있는지 표시해주기 위한 임시 변수
    private bool m_IsList = true;

    /// <summary>
    /// 튜닝 선택 부분. (기체, 윙)
    /// </summary>
    public TuningSelectType SelectType
    {
        get { return m_SelectType; }
        // Only changes the stored tab. State and lists are refreshed when SelectTab runs.
        set { m_SelectType = value; }
    }

    /// <summary>
    /// 튜닝의 현제 상태를 알려주는 부분
    /// </summary>
    public TuningState CurrState
    {
        // Slot items read this to decide which slot may be removed.
        get { return m_State; }
    }

    /// <summary>
    /// Resets to the fighter tab in SelectStart with all slots empty.
    /// </summary>
    protected override void __Awake()
    {
        // 초기화를 하는 부분.
        Init();
    }

    protected override void __Destroy()
    {
        base.__Destroy();
    }

    /// <summary>
    /// 헤더 창의 초기화를 해주는 부분.
    /// </summary>
    public override void Init()
    {
        // 초기 선택은 무조건 기체로.
        m_SelectType = TuningSelectType.Fighter;
        // 기체와 윙 창의 초기 상태를 정해준다.
        m_State = m_ShipState = m_WingState = TuningState.SelectStart;
        // 기체, 윙의 데이터가 소속된 라벨들을 초기화 해준다.
        HeroDataInit();
        // 튜닝에 선택된 강종들의 값들을 초기화해준다.
        for (int i = 0; i < m_SelectFighterArr.Length; ++i)
        {
            // New instances drop any earlier picks. Index 0 to 3 matches the Normal to Legend
            // slots.
            m_SelectFighterArr[i] = new SelectTuningFighter();
        }
        // 튜닝에 선택된 강종들의 값들을 초기화해준다.
        for (int i = 0; i < m_SelectWingArr.Length; ++i)
        {
            m_SelectWingArr[i] = new SelectTuningWing();
        }
        // 처음에는 튜닝할 목록이 없다는 라벨은 보이지 않게 한다.
        m_NotListLabel.cachedGameObject.SetActive(false);
    }

    /// <summary>
    /// 기체나 윙의 정보를 넣어둔 부분들을 초기화해주는 부분.
    /// </summary>
    public void HeroDataInit()
    {
        // 현제 튜닝하고자하는 기체의 이름.
        m_HeroNameLabel.text = string.Empty;
        // 현제 튜닝하고자 하는 기체의 타입.
        m_HeroTypeLabel.text = string.Empty;
        // 현제 튜닝하고자 하는 기체의 최대 레벨
        m_HeroMaxLvLabel.text = string.Empty;
        // 현제 튜닝하고자 하는 기체의 파워
        m_HeroPowerLabel.text = string.Empty;
        // 현제 튜닝하고자 하는 기체의 스피드
        m_HeroSpeedLabel.text = string.Empty;
        // 현제 튜닝하고자 하는 기체의 클래스
        m_HeroClassLabel.text = string.Empty;
        // 현제 튜닝하고자 하는 기체의 레벨 표기
        m_HeroLvLabel.text = string.Empty;
        // 현제 레벨 표기
        m_HeroLvCurrLabel.text = string.Empty;
        // 최대 레벨 표기
        m_HeroLvMaxLabel.text = string.Empty;
        // 기체 이미지 밑에 초록색 표기 숨기기
        m_HeroSelectObject.SetActive(false);
        // 현제 튜닝하고자 하는 기체의 정보
        m_HeroPlayerSprite.spriteName = string.Empty;
        // 현제 튜닝하고자 하는 기체의 스피드 상태
        m_SpeedSprite.fillAmount = 0.0f;
        // 현제 튜닝하고자 하는 기체의 레벨 상태
        m_LevelSprite.fillAmount = 0.0f;
    }

    /// <summary>
    /// 기체를 선택시 기체에 대한 정보들을 넣어주는 부분.
    /// </summary>
    /// <param name="p_Type">기체 타입</param>
    public void SetHeroShipData(int p_Type)
    {
        // 배의 타입을 받아와서 계산한 결과 값을 임시로 선언해둔 헤더 화면의 정보에 옮겨준다.
        m_TempShipHeroInfo = TableLoadManager.instance.get_table<table_Ship>()
                                                      .get_object<table_Ship_Info>
                                       (x => x.Class == (int)ShipWingClassType.Fighter
                                                        && x.Type == p_Type);
        // 텍스트 로컬라이징 부분 객체 선언
        var textLocalize = TextLocalizeManager.instance;

        // 배 정보가 null 이 아닐 경우.
        if (m_TempShipHeroInfo != null)
        {
            // 기체 이름을 할당시켜준다.
            m_HeroNameLabel.text = textLocalize.GetLocalizeText(m_TempShipHeroInfo.NameTextKey);
            // 기체 타입을 할당시켜준다.
            m_HeroTypeLabel.text = textLocalize.GetLocalizeText(m_TempShipHeroInfo.TypeTextKey);
            // 기체 최대 레벨 값을 알려준다.
            m_HeroMaxLvLabel.text = m_TempShipHeroInfo.MaxLevel.ToString();

            // 기체의 정보를 유저에게 있는 기체 데이터 중에서 고른다. 유저가 가진 기체의 index 값은 기체 정보의 List SN 값이 저장되어 있다.
            User_ShipData m_TempUserShipData = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList
                                               .Where(x => x.Index == m_TempShipHeroInfo.Index)
                                               .FirstOrDefault();

            // 데이터가 없을 경우
            if(m_TempUserShipData == null)
            {
                // 데이터가 안맞을 수 있으니 임시로 생성해준다.
                m_TempUserShipData = new User_ShipData(0, 0, 1, 0, 0, 0, 0, string.Empty, 0, 0);
            }

            // 튜닝 테이블의 매니져를 정상시켜둔다.
            m_TableBulletType = TableLoadManager.instance.get_table<table_Bullet_Type>();

            // 기체 임시 파워를 초기화한다.
            m_TempPower = 0;
            // 현제 배의 정보에서 유저가 가지고 있는 배의 정보에 있는 레벨에 해당되는 정보를 가져온다.
            m_CurrentLevelInfo = m_TempShipHeroInfo.LevelInfo[m_TempUserShipData.Level - 1];
            // 배에서 가장 최대치 레벨 정보를 가져온다. 전투기 스피드의 최대치 비교를 위해서 사용된다.
            m_MaxLevelInfo = m_TempShipHeroInfo.LevelInfo[m_TempShipHeroInfo.LevelInfo.Length - 1];

            // 배의 정보에서 총알을 참고해서 배의 파워를 계산한다.
            for (int i = 0; i < m_CurrentLevelInfo.BulletPoint.Count; ++i)
            {
                // 현제 배의 현제 레벨정보에서 총알 타입이 없을경우 혹은 0 일때.
                if(m_CurrentLevelInfo.BulletPoint[i] <= 0)
                {
                    // call continue;
                    continue;
                }
                
                // 현제 배의 현제 레벨정보에서 총알 타입을 이용해 총알의 정보를 얻어온다.
                m_TempBulletTypeInfo = m_TableBulletType.get_object<table_Bullet_Type_Info>(m_CurrentLevelInfo.BulletPoint[i]);

                // 임시 저장된 파워보다 총알의 정보의 데미지가 높을 경우
                if(m_TempPower < m_TempBulletTypeInfo.Power)
                {
                    // 총알의 데미지를 배의 임시 파워에 저장.
                    m_TempPower = m_TempBulletTypeInfo.Power;
                }
            }

            // 기체 파워 라벨에 파워를 입력
            m_HeroPowerLabel.text = m_TempPower.ToString();
            // 기체 스피드 라벨에 스피드를 입력
            m_HeroSpeedLabel.text = m_CurrentLevelInfo.ChSpeed.ToString();
            // 기체 클래스 라벨에 클래스를 입력
            m_HeroClassLabel.text = textLocalize.GetLocalizeText(m_TempShipHeroInfo.ClassTextKey);
            // 기체 레벨 라벨
            m_HeroLvLabel.text = m_TempUserShipData.Level.ToString();
            // 기체 레벨 라벨을 표현. 현제 레벨. 
            m_HeroLvCurrLabel.text = m_TempUserShipData.Level.ToString();
            // 기체 레벨 라벨을 표현. 최대 레벨.
            m_HeroLvMaxLabel.text = m_TempShipHeroInfo.MaxLevel.ToString();
            // 표시 활성화.
            m_HeroSelectObject.SetActive(true);
            // 기체의 스프라이트 할당
            m_HeroPlayerSprite.spriteName = m_TempShipHeroInfo.PrefabName;
            // 기체 스피드 어느 정도의 수치인지 perfectage로.
            m_SpeedSprite.fillAmount = m_CurrentLevelInfo.ChSpeed / m_MaxLevelInfo.ChSpeed;
            // 기체 레벨 얼마나 가지고 있는지 perfectage로
            m_LevelSprite.fillAmount = (float)m_TempUserShipData.Level / (float)m_TempShipHeroInfo.MaxLevel;
        }
    }

    /// <summary>
    /// 윙을 선택시 기체에 대한 정보들을 넣어주는 부분.
    /// </summary>
    /// <param name="p_Type">윙 타입</param>
    public void SetHeroWingData(int p_Type)
    {
        // 윙의 타입을 받아와서 계산한 결과 값을 임시로 선언해둔 헤더 화면의 정보에 옮겨준다.
        m_TempWingHeroInfo = TableLoadManager.instance.get_table<table_Wing>()
                                                      .get_object<table_Wing_Info>
                                       (x => x.Class == (int)ShipWingClassType.Fighter
                                                        && x.Type == p_Type);
        // 텍스트 로컬라이징을 담당하는 객체 정보 선언
        var textLocalize = TextLocalizeManager.instance;

        // 배 정보가 null 이 아닐 경우.
        if (m_TempWingHeroInfo != null)
        {
            // 기체 이름을 할당시켜준다.
            m_HeroNameLabel.text = textLocalize.GetLocalizeText(m_TempWingHeroInfo.NameTextKey);
            // 기체 타입을 할당시켜준다.
            m_HeroTypeLabel.text = textLocalize.GetLocalizeText(m_TempWingHeroInfo.TypeTextKey);
            // 기체 최대 레벨 값을 알려준다.
            m_HeroMaxLvLabel.text = m_TempWingHeroInfo.MaxLevel.ToString();

            // 기체의 정보를 유저에게 있는 기체 데이터 중에서 고른다. 유저가 가진 기체의 index 값은 기체 정보의 List SN 값이 저장되어 있다.
            User_WingData m_TempUserWingData = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList
                                               .Where(x => x.Index == m_TempWingHeroInfo.Index)
                                               .FirstOrDefault();

            // 데이터가 없을 경우
            if (m_TempUserWingData == null)
            {
                // 데이터가 안맞을 수 있으니 임시로 생성해준다.
                m_TempUserWingData = new User_WingData(0, 0, 1, 0, 0, 0, 0, string.Empty, 0, 0);
            }

            // 튜닝 테이블의 매니져를 정상시켜둔다.
            m_TableBulletType = TableLoadManager.instance.get_table<table_Bullet_Type>();

            // 기체 임시 파워를 초기화한다.
            m_TempPower = 0;
            // 현제 배의 정보에서 유저가 가지고 있는 배의 정보에 있는 레벨에 해당되는 정보를 가져온다.
            m_CurrentWingLevelInfo = m_TempWingHeroInfo.LevelInfo[m_TempUserWingData.Level - 1];
            // 배에서 가장 최대치 레벨 정보를 가져온다. 전투기 스피드의 최대치 비교를 위해서 사용된다.
            m_WingMaxLevelInfo = m_TempWingHeroInfo.LevelInfo[m_TempWingHeroInfo.LevelInfo.Length - 1];

            // 현제 배의 현제 레벨정보에서 총알 타입이 없을경우 혹은 0 일때.
            if (m_CurrentWingLevelInfo.BulletPoint > 0)
            {
                // 현제 윙의 현제 레벨정보에서 총알 타입을 이용해 총알의 정보를 얻어온다.
                m_TempBulletTypeInfo = m_TableBulletType.get_object<table_Bullet_Type_Info>(m_CurrentWingLevelInfo.BulletPoint);

                // 임시 저장된 파워보다 총알의 정보의 데미지가 높을 경우
                if (m_TempPower < m_TempBulletTypeInfo.Power)
                {
                    // 총알의 데미지를 윙의 임시 파워에 저장.
                    m_TempPower = m_TempBulletTypeInfo.Power;
                }
            }

            // 윙 파워 라벨에 파워를 입력
            m_HeroPowerLabel.text = m_TempPower.ToString();
            // 기체 스피드 라벨이 윙이 선택되었을 경우 고정 문자열 입력.
            m_HeroSpeedLabel.text = TextLocalizeManager.instance.GetLocalizeText("Common_Type_Untitle");
            // 기체 클래스 라벨에 클래스를 입력
            m_HeroClassLabel.text = textLocalize.GetLocalizeText(m_TempWingHeroInfo.ClassTextKey);
            // 윙 레벨 라벨
            m_HeroLvLabel.text = m_TempUserWingData.Level.ToString();
            // 윙 레벨 라벨을 표현. 현제 레벨. 
            m_HeroLvCurrLabel.text = m_TempUserWingData.Level.ToString();
            // 윙 레벨 라벨을 표현. 최대 레벨.
            m_HeroLvMaxLabel.text = m_TempWingHeroInfo.MaxLevel.ToString();
            // 표시 활성화.
            m_HeroSelectObject.SetActive(true);
            // 기체의 스프라이트 할당
            m_HeroPlayerSprite.spriteName = m_TempWingHeroInfo.PrefabName;
            // 기체 스피드
            m_SpeedSprite.fillAmount = 0.0f;
            // 기체 레벨 얼마나 가지고 있는지 perfectage로
            m_LevelSprite.fillAmount = (float)m_TempUserWingData.Level / (float)m_TempWingHeroInfo.MaxLevel;
        }
    }

    /// <summary>
    /// 튜닝 종류에 따라서 선택되어진 리스트들을 초기화 해주는 부분.
    /// </summary>
    /// <param name="p_Type"></param>
    public void TuningTypeDataInit(TuningSelectType p_Type)
    {
        // 선택 다된 것 표시해주는 버튼. 숨김.
        m_TuningButtonObject.SetActive(false);

        // Resets only the given tab's picks and state. The other tab keeps its progress, and
        // m_SelectedItemArr and m_SelectBulletType are left as they are.
        switch(p_Type)
        {
            case TuningSelectType.Fighter :
                for(int i = 0; i < m_SelectFighterArr.Length; ++i)
                {
                    m_SelectFighterArr[i].Init();
                }

                // 창의 상태를 선택 시작으로 표시.
                m_ShipState = TuningState.SelectStart;
                // m_State is overwritten here even if the other tab is the one on screen.
                m_State = m_ShipState;
                break;

            case TuningSelectType.Wing :
                for (int i = 0; i < m_SelectWingArr.Length; ++i)
                {
                    m_SelectWingArr[i].Init();
                }

                m_WingState = TuningState.SelectStart;
                m_State = m_WingState;
                break;
        }
    }

    /// <summary>
    /// 튜닝 선택한 부분 리스트 초기화.
    /// </summary>
    public void SelectItemListInit()
    {
        // Clears the four on-screen slots only; the pick arrays stay untouched.
        for(int i = 0; i < m_SelectedItemArr.Length; ++i)
        {
            m_SelectedItemArr[i].Init();
        }
    }

    /// <summary>
    /// 튜닝 종류 탭을 표시해주기 위해서 쓰는 부분.
    /// </summary>
    /// <param name="p_Type"></param>
    public void SelectTab(TuningSelectType p_Type)
    {
        // 계산용 임시 변수
        m_TempState = 0;

        // 튜닝 종류중에서.
        switch(p_Type)
        {
            // 전투기 종류
            case TuningSelectType.Fighter :
                // 전투기 튜닝할때 필요한 다이아 표기. users 정보를 이용한다.
                m_PriceLabel.text = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.ComposeShipPrice.ToString();

                // 다이아 표시 자리에 선택된 전투기 정보 표시
                for (int i = 0; i < m_SelectFighterArr.Length; ++i)
                {
                    // 전투기 정보를 선택한 부분
                    if (m_SelectFighterArr[i].m_IsSelect > 0)
                    {
                        // Counts filled slots, and the count is cast straight to TuningState
                        // below. With n slots filled the state is n, and StateCheck highlights
                        // slot n as the next one to fill. For example, two picks give state 2 and
                        // highlight the Unique slot.
                        ++m_TempState;
                    }

                    // 덱을 on_click 시키는 값에 넣어준다.
                    m_SelectedItemArr[i].SetShipItem(m_SelectFighterArr[i]);
                }

                // 선택된 전투기가 있는지 없는지
                if (m_SelectFighterArr[0].m_IsSelect > 0 && m_SelectFighterArr[0].m_ShipData.m_Info != null)
                {
                    // 헤더 화면에 선택된 전투기 표시
                    SetHeroShipData(m_SelectFighterArr[0].m_ShipData.m_Info.Type);
                    // 타입 검사를 하기 위해서
                    m_SelectBulletType = m_SelectFighterArr[0].m_ShipData.m_Info.Type;
                }
                else
                {
                    // With slot 0 empty the header is cleared. A type of 0 means the list below is
                    // not filtered by type.
                    HeroDataInit();
                    // A type set earlier would otherwise keep filtering the list after slot 0 is
                    // emptied.
                    m_SelectBulletType = 0;
                }

                // 전투기 리스트 활성
                m_FighterScrollList.gameObject.SetActive(true);
                // 윙 리스트 비활성
                m_WingScrollList.gameObject.SetActive(false);
                break;

            // 윙 튜닝 종류.
            case TuningSelectType.Wing :
                // 윙 튜닝할때 필요한 다이아 표기. users 정보를 이용한다.
                m_PriceLabel.text = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.ComposeWingPrice.ToString();

                // 다이아 표시 자리에 선택된 전투기 정보 표시
                for (int i = 0; i < m_SelectWingArr.Length; ++i)
                {
                    // 전투기 정보를 선택한 부분
                    if (m_SelectWingArr[i].m_IsSelect > 0)
                    {
                        // Same count as the fighter branch, used for the wing tab.
                        ++m_TempState;
                    }

                    // 덱을 on_click 시키는 값에 넣어준다.
                    m_SelectedItemArr[i].SetWingItem(m_SelectWingArr[i]);
                }

                // 선택된 전투기가 있는지 없는지
                if (m_SelectWingArr[0].m_IsSelect > 0 && m_SelectWingArr[0].m_WingData.m_Info != null)
                {
                    // 헤더 화면에 선택된 전투기 표시
                    SetHeroWingData(m_SelectWingArr[0].m_WingData.m_Info.Type);
                    // 타입 검사를 하기 위해서
                    m_SelectBulletType = m_SelectWingArr[0].m_WingData.m_Info.Type;
                }
                else
                {
                    // With slot 0 empty the header is cleared and the type filter is lifted.
                    HeroDataInit();

                    m_SelectBulletType = 0;
                }

                // 전투기 리스트 비활성
                m_FighterScrollList.gameObject.SetActive(false);
                // 윙 리스트 활성
                m_WingScrollList.gameObject.SetActive(true);
                break;
        }

        // 선택된 값이 없으면 초기 선택으로 돌아간다
        if (m_TempState <= 0)
        {
            // No picks maps to SelectStart instead of to the value 0.
            m_TempState = (int)TuningState.SelectStart;
        }

        // 선택한 창이 비행기였을 경우.
        if (m_SelectType == TuningSelectType.Fighter)
        {
            // 전투기 튜닝 상황은 비행기에 넣어준다 // 윙 튜닝 상황파악은 전투기 튜닝 상황에 넣어준다.
            TuningState m_TuneState = m_State = m_ShipState = (TuningState)m_TempState;
        }
        // 그게 아닐 경우 윙.
        else
        {
            // Which tab's state is stored depends on m_SelectType, not p_Type. Callers in this
            // class pass m_SelectType, so the two agree.
            TuningState m_TuneState = m_State = m_WingState = (TuningState)m_TempState;
        }
                
        // Runs after the state is stored, because SetTuningItemList checks m_State for AllSelect.
        StateCheck((TuningState)m_TempState);
    }

    /// <summary>
    /// 튜닝 현제 진행도 체크.
    /// </summary>
    /// <param name="p_State"></param>
    public void StateCheck(TuningState p_State)
    {
        // 튜닝을 시작할 수 있는 상황일 경우에는 활성. 그 아닐 경우에는 비활성
        m_TuningButtonObject.SetActive(p_State == TuningState.AllSelect);
        // 목록이 없음을 표시해주는 라벨 비활성화
        m_NotListLabel.cachedGameObject.SetActive(false);

        // 초기 선택일때.
        if (p_State == TuningState.SelectStart)
        {
            // 초기 선택 창을 선택 가능하게 만든다.
            m_SelectStartObject.SetActive(true);
            // 튜닝 서포터들을 비활성시킨다.
            for (int i = 0; i < m_SelectedItemArr.Length; ++i)
            {
                // In SelectStart no slot is highlighted, and the scroll list of the current tab is
                // emptied.
                m_SelectedItemArr[i].ActiveSelectObject(false);
            }
            
            // 리스의 활성화 아니라고 표시
            m_IsList = false;
                        
            // 배를 선택중이었을 경우.
            if (m_SelectType == TuningSelectType.Fighter)
            {
                // 본 리스트 제거.
                m_FighterScrollList.RemoveAll();                
            }
            // 윙을 선택중이었을 경우.
            else
            {
                // 본 리스트 제거.
                m_WingScrollList.RemoveAll();
            }
            
        }
        // 초기 선택이 아닐 경우.
        else
        {
            // 초기 선택 창을 비선택으로 만든다.
            m_SelectStartObject.SetActive(false);
            // 튜닝 서포터들을 p_State에 맞게 활성화 시킨다.
            for (int i = 0; i < m_SelectedItemArr.Length; ++i)
            {
                // i 값이 p_State 값과 같을 경우 활성 아닐 경우 비활성
                m_SelectedItemArr[i].ActiveSelectObject(i == (int)p_State);
            }

            // 리스의 활성화 활성이라고 표시.
            m_IsList = true;
            
            // 실질적인 튜닝 상태
            switch(p_State)
            {
                // Maps the state to the class the next slot needs. AllSelect matches no case and
                // keeps the previous class, but SetTuningItemList returns early in that state.
                case TuningState.NormalSelect :
                    m_TempClassType = ClassType.Normal;
                    break;

                case TuningState.RareSelect :
                    m_TempClassType = ClassType.Rare;
                    break;

                case TuningState.UniqueSelect :
                    m_TempClassType = ClassType.Unique;
                    break;

                case TuningState.LegendSelect :
                    m_TempClassType = ClassType.Legend;
                    break;
            }

            // 리스트가 활성화 상태이면 리스트 갱신
            if (m_IsList)
            {
                // Rebuilds the candidate list for the class just chosen.
                SetTuningItemList(m_TempClassType);
            }
        }
    }

    /// <summary>
    /// 서버에 있는 정보를 대입해서 튜닝 재료로 넣을 리스트 받아오기 작업.
    /// </summary>
    /// <param name="p_Type">클래스 타입</param>
    private void SetTuningItemList(ClassType p_Type)
    {
        // 모든 상황이 다 되었을 경우.
        if(m_State == TuningState.AllSelect)
        {
            // With all four slots filled nothing is left to pick, so both lists and both scroll
            // views are emptied.
            m_ShipList.Clear();
            m_WingList.Clear();

            // 전투기 리스트 제거
            m_FighterScrollList.RemoveAll();
            // 윙 리스트 제거
            m_WingScrollList.RemoveAll();
                        
            // 배, 윙에 해당사항이 없을 경우.
            m_NotListLabel.cachedGameObject.SetActive(false);

            // 튜닝 재료에 대한 정보를 넣지 않음.
            return;
        }

        // 튜닝 종류에 따라
        if (m_SelectType == TuningSelectType.Fighter)
        {
            // Rebuilt from scratch on every call. A ship is kept only if it has the same Type as
            // the slot-0 pick (when one is set), the class of the current slot, and a level at or
            // above MaxLevel.
            m_ShipList.Clear();

            // 서버에 있는 배의 전체 정보를 이용해서 계산 작업
            for (int i = 0; i < CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Count; ++i)
            {
                // 서버에 있는 배의 정보를 얻어오기
                m_DeckShipData.m_Data = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList[i];
                // 배의 세부 정보를
                m_DeckShipData.m_Info = CYNOVIA.Common.Utils.DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(m_DeckShipData.m_Data.Index);
                
                // 선택하고자 하는 배의 총알타입과 다른 총알 타입일 경우는 넘어간다.
                if(m_SelectBulletType > 0
                   && m_SelectBulletType != m_DeckShipData.m_Info.Type)
                {
                    // 이유는 여러가지 종류의 총알로 튜닝할 수 있으니까 여기서 제한을 둔다.
                    continue;
                }

                // 배의 클래스가 다를 경우에도 넘어간다.
                if (m_DeckShipData.m_Info.Class != (int)m_TempClassType)
                {
                    // A class mismatch means the ship belongs to another slot.
                    continue;
                }

                // 최대치 레벨이 아닐 경우에도 넘어간다.
                if (m_DeckShipData.m_Data.Level < m_DeckShipData.m_Info.MaxLevel)
                {
                    // Ships below MaxLevel are not offered; Level equal to MaxLevel passes.
                    continue;
                }

                // 리스트에 정보를 넣어준다.
                m_ShipList.Add(m_DeckShipData);
            }

            // 리스트의 구성이 다 될 경우
            // 리스트의 개수를 체크.
            if (m_ShipList.Count > 0)
            {
                // 배 리스트가 하나라도 있을 경우 목록이 없다는 메세지는 비활성화 시킨다.
                m_NotListLabel.cachedGameObject.SetActive(false);
                // 배의 리스트를 만들어낸다.
                m_FighterScrollList.Init(m_ShipList.Count, FighterScrollChangeDelegate, true);
            }
            else
            {
                // 리스트에 들어온 것이 없으니 없앰.
                m_FighterScrollList.RemoveAll();

                // 리스트가 없다는 표시
                m_NotListLabel.cachedGameObject.SetActive(true);
            }
        }
        else
        {
            // Same three filters as ships: type, class and max level.
            m_WingList.Clear();

            // 윙의 리스트를 이용해 준다.
            for (int i = 0; i < CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Count; ++i)
            {
                // 서버에 있는 윙의 정보를 얻어오기
                m_DeckWingData.m_Data = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList[i];
                // 윙의 세부 정보를
                m_DeckWingData.m_Info = CYNOVIA.Common.Utils.DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(m_DeckWingData.m_Data.Index);

                // 선택하고자 하는 윙의 총알타입과 다른 총알 타입일 경우는 넘어간다.
                if (m_SelectBulletType > 0
                   && m_SelectBulletType != m_DeckWingData.m_Info.Type)
                {
                    // 이유는 여러가지 종류의 총알로 튜닝할 수 있으니까 여기서 제한을 둔다.
                    continue;
                }

                // 윙의 클래스가 다를 경우에도 넘어간다.
                if (m_DeckWingData.m_Info.Class != (int)m_TempClassType)
                {
                    // A class mismatch means the wing belongs to another slot.
                    continue;
                }

                // 최대치 레벨이 아닐 경우에도 넘어간다.
                if (m_DeckWingData.m_Data.Level < m_DeckWingData.m_Info.MaxLevel)
                {
                    // Wings below MaxLevel are not offered.
                    continue;
                }

                // 리스트에 정보를 넣어준다.
                m_WingList.Add(m_DeckWingData);
            }

            // 리스트의 구성이 다 될 경우
            // 리스트의 개수를 체크.
            if (m_WingList.Count > 0)
            {
                // 윙 리스트가 리스트가 하나라도 있을 경우 목록이 없다는 메세지는 비활성화 시킨다.
                m_NotListLabel.cachedGameObject.SetActive(false);
                // 윙의 리스트를 만들어낸다.
                m_WingScrollList.Init(m_WingList.Count, WingScrollChangeDelegate, true);
            }
            else
            {
                // 리스트에 들어온 것이 없으니 없앰.
                m_WingScrollList.RemoveAll();

                // 리스트가 없다는 표시
                m_NotListLabel.cachedGameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 배 튜닝 선택 리스트 초기화.
    /// </summary>
    /// <param name="p_Item">아이템 리스트</param>
    /// <param name="i">배열 index</param>
    public void FighterScrollChangeDelegate(UIListItem p_Item, int i)
    {
        // i indexes m_ShipList in the order built above. Init was given m_ShipList.Count, so i
        // stays in range.
        p_Item.Target.GetComponent<UITuningShipItem>().SetTuningShipItem(m_ShipList[i]);
    }

    /// <summary>
    /// 윙 튜닝 선택 리스트 초기화.
    /// </summary>
    /// <param name="p_Item">아이템 리스트</param>
    /// <param name="i">배열 index</param>
    public void WingScrollChangeDelegate(UIListItem p_Item, int i)
    {
        // i indexes m_WingList and is bounded by the count passed to Init.
        p_Item.Target.GetComponent<UITuningWingItem>().SetTuningWingItem(m_WingList[i]);
    }

    /// <summary>
    /// 배 튜닝 장비 탭을 눌렀을 경우
    /// </summary>
    public void OnToggleFighterClick()
    {
        // 튜닝 종류의 탭을 비행기로 설정.
        m_SelectType = TuningSelectType.Fighter;
        // 전투기 종류 탭에서의 튜닝 상태로 설정.
        m_State = m_ShipState;
        // 전투기 탭을 선택
        SelectTab(m_SelectType);
    }

    /// <summary>
    /// 윙 튜닝 장비 탭을 눌렀을 경우
    /// </summary>
    public void OnToggleWingClick()
    {
        // 튜닝 종류의 탭을 윙으로 설정.
        m_SelectType = TuningSelectType.Wing;
        // 윙 종류 탭에서의 튜닝 상태로 설정.
        m_State = m_WingState;
        // 윙 탭을 선택
        SelectTab(m_SelectType);
    }

    /// <summary>
    /// 튜닝 선택 부분을 선택했을 경우
    /// </summary>
    public void OnSelectStartButtonClick()
    {
        // 선택 시작 객체를 없앤다.
        m_SelectStartObject.SetActive(false);
        // 다음 상태로 진행한다.
        NextState();
    }

    /// <summary>
    /// 튜닝 완료 버튼을 눌렀을 경우
    /// </summary>
    public void OnTuningButtonClick()
    {
        // Nothing is sent unless all four slots are filled.
        if (m_State != TuningState.AllSelect)
            return;

        var m_TuningPacket = new ComposeRequestPacket();
        // 튜닝을 할 경우 돈을 측정해서 보내준다. (선언)
        int m_TuningPrice = 0;
        // 튜닝 종류에 따라서 가격을 정해준다.
        m_TuningPrice = m_SelectType == TuningSelectType.Fighter ? CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.ComposeShipPrice : CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.ComposeWingPrice;

        // The price depends on the tab: ComposeShipPrice or ComposeWingPrice, in diamonds.
        int m_AttachedGold =  CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup((int)ProductListType.Diamond, m_TuningPrice, null);

        // The request is built and sent only when the returned value is zero or less.
        if(m_AttachedGold <= 0)
        {
            if (m_SelectType == TuningSelectType.Fighter)
            {
                m_TuningPacket.m_ItemType = (int)ProductListType.Ship;

                // Array indexes 0 to 3 go to Normal, Rare, Unique and Legend, the same order
                // SelectShipItem fills them.
                m_TuningPacket.m_NormalListSN = m_SelectFighterArr[0].m_ShipData.m_Data.ListSN;
                m_TuningPacket.m_RareListSN = m_SelectFighterArr[1].m_ShipData.m_Data.ListSN;
                m_TuningPacket.m_UniqueListSN = m_SelectFighterArr[2].m_ShipData.m_Data.ListSN;
                m_TuningPacket.m_LegendListSN = m_SelectFighterArr[3].m_ShipData.m_Data.ListSN;
            }
            else if (m_SelectType == TuningSelectType.Wing)
            {
                m_TuningPacket.m_ItemType = (int)ProductListType.Wing;

                // Same slot-to-class order as the fighter branch.
                m_TuningPacket.m_NormalListSN = m_SelectWingArr[0].m_WingData.m_Data.ListSN;
                m_TuningPacket.m_RareListSN = m_SelectWingArr[1].m_WingData.m_Data.ListSN;
                m_TuningPacket.m_UniqueListSN = m_SelectWingArr[2].m_WingData.m_Data.ListSN;
                m_TuningPacket.m_LegendListSN = m_SelectWingArr[3].m_WingData.m_Data.ListSN;
            }

            // 패킷 보내기 작업.
            CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_compose, m_TuningPacket, null);
        }
    }

    /// <summary>
    /// 튜닝 슬롯을 눌렀을 경우 이전 탭으로 돌려준다.
    /// </summary>
    public void PreState()
    {
        // 이전 상태로 돌아간다.
        --m_State;

        //  상태가 초기값 이하일때
        if(m_State < TuningState.SelectStart)
        {
            // 선택 시작 상태로.
            m_State = TuningState.SelectStart;
        }

        // 초기 튜닝상태라면
        if (m_SelectType == TuningSelectType.Fighter)
        {
            // Stored back into the tab's own state, so switching tabs and back restores the
            // progress.
            m_ShipState = m_State;
        }
        else
        {
            m_WingState = m_State;
        }

        // 상태 체크.
        StateCheck(m_State);
    }

    /// <summary>
    /// 튜닝의 진행 상태가 다음으로 나가줄 수 있도록 표시해주는 부분.
    /// </summary>
    public void NextState()
    {
        // 다음 상태로 진행
        ++m_State;

        //  상태가 완성 상태 이상일때
        if (m_State > TuningState.AllSelect)
        {
            // Clamped so extra calls cannot move past AllSelect.
            m_State = TuningState.AllSelect;
        }

        // 초기 튜닝상태라면
        if(m_SelectType == TuningSelectType.Fighter)
        {
            // Stored back into the tab's own state, the same as in PreState.
            m_ShipState = m_State;
        }
        else
        {
            m_WingState = m_State;
        }

        // 상태 체크
        StateCheck(m_State);
    }

    /// <summary>
    /// 배 튜닝 리스트 안에서 아이템을 선택해 틀을 채우는 역환을 가지고 있는 부분.
    /// </summary>
    /// <param name="p_Data">덱에 있는 배 데이터</param>
    public void SelectShipItem(DeckShipData p_Data)
    {
        // 정수를 이용해서
        int m_TempInt = 0;

        // 클래스타입에 따라서
        switch((ClassType)p_Data.m_Info.Class)
        {
            // Class to slot index: Normal 0, Rare 1, Unique 2, Legend 3. Any other class falls to
            // slot 0.
            case ClassType.Normal :
                m_TempInt = 0;
                break;

            case ClassType.Rare:
                m_TempInt = 1;
                break;

            case ClassType.Unique:
                m_TempInt = 2;
                break;

            case ClassType.Legend:
                m_TempInt = 3;
                break;
        }

        // 만약 튜닝 선택 노멀이라면.
        if(m_TempInt == 0)
        {
            // Only the slot-0 pick fills the header. Its Type is then used to filter the later
            // slots.
            SetHeroShipData(p_Data.m_Info.Type);
        }

        // 선택한 기체 타입을 선택해둔다.
        m_SelectBulletType = p_Data.m_Info.Type;
        // 선택한 기체의 표시를 선언해둔다.
        m_SelectFighterArr[m_TempInt].m_IsSelect = 1;
        // 선택한 기체의 정보를 m_TempInt 를 이용해서 대입
        m_SelectFighterArr[m_TempInt].m_ShipData = p_Data;
        // 튜닝 선택중인 기체창에 덱데이터 대입
        m_SelectedItemArr[m_TempInt].SetShipItem(m_SelectFighterArr[m_TempInt]);
        // Advances by exactly one state. The list shown was filtered to the current slot's class,
        // so the pick lands in the slot being filled.
        NextState();
    }

    /// <summary>
    /// 튜닝 윙 리스트 안에서 아이템을 선택해 틀을 채우는 역환을 가지고 있는 부분.
    /// </summary>
    /// <param name="p_Data">덱에 있는 윙 데이터</param>
    public void SelectWingItem(DeckWingData p_Data)
    {
        // 정수를 이용해서
        int m_TempInt = 0;

        // 클래스타입에 따라서
        switch ((ClassType)p_Data.m_Info.Class)
        {
            // Same class-to-slot mapping as SelectShipItem.
            case ClassType.Normal:
                m_TempInt = 0;
                break;

            case ClassType.Rare:
                m_TempInt = 1;
                break;

            case ClassType.Unique:
                m_TempInt = 2;
                break;

            case ClassType.Legend:
                m_TempInt = 3;
                break;
        }

        // 만약 튜닝 선택 노멀이라면.
        if (m_TempInt == 0)
        {
            // Only the slot-0 pick fills the header.
            SetHeroWingData(p_Data.m_Info.Type);
        }

        // 선택한 윙 타입을 선택해둔다.
        m_SelectBulletType = p_Data.m_Info.Type;
        // 선택한 윙의 표시를 선언해둔다.
        m_SelectWingArr[m_TempInt].m_IsSelect = 1;
        // 선택한 윙의 정보를 m_TempInt 를 이용해서 대입
        m_SelectWingArr[m_TempInt].m_WingData = p_Data;
        // 튜닝 선택중인 기체창에 덱데이터 대입
        m_SelectedItemArr[m_TempInt].SetWingItem(m_SelectWingArr[m_TempInt]);
        // Advances by exactly one state, the same as for ships.
        NextState();
    }

    // 선택중인 리스트를 갱신하는 부분.
    public void RefrashList()
    {
        // Only the scroll list of the visible tab is refreshed.
        if(m_SelectType == TuningSelectType.Fighter)
        {
            m_FighterScrollList.ResetValue();
        }
        else
        {
            m_WingScrollList.ResetValue();
        }
    }

    public override void Reflash()
    {
       // Rebuilds slots, header, state and list from the stored picks of the current tab.
       SelectTab(m_SelectType);
    }
}
