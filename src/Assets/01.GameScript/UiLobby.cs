using UnityEngine;
using CYNOVIA.Common.Utils;


public class UiLobbyController : UiBaseObject<UiLobbyController>
{
    /// <summary>
    /// Runs Init once on Awake, the same pattern as the other UiBaseObject screens.
    /// </summary>
    protected override void __Awake()
    {
        // 초기화를 하는 부분.
        Init();
    }

    /// <summary>
    /// 로비 화면에서 보여주는 버튼들에 대한 초기화 초기화.
    /// </summary>
    public override void Init()
    {
    }

    public override void Reflash()
    {
    }

    protected override void __Destroy()
    {
    }
}
