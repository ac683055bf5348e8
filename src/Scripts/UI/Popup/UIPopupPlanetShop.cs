/*
 * Runs a shop popup that shows either a planet list or a booster list and plays purchase feedback
 * over it. SetUIPlanetShop turns the popup on and shows one of the two scrolls. It fills only the
 * scroll it shows. The success methods take pooled label or effect objects, parent them under the
 * popup and start them at the given position.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class UIPopupPlanetShop : UiBaseObject<UIPopupPlanetShop>
{
  public UIShopGalaxyScroll m_PlanetShopScroll;
  public UIShopGalaxyScroll m_BoosterShopScroll;

  private UIShopSuccessItem m_SuccessAction;
  private UIEffectSystem m_UIEffect;
  private string m_UIEffectName;

  protected override void __Awake()
  {
    m_GO.SetActive(false);
  }

  public void SetUIPlanetShop(bool p_Planet = true)
  {
    m_GO.SetActive(true);
    if (p_Planet)
    {
      m_PlanetShopScroll.gameObject.SetActive(true);
      m_PlanetShopScroll.SetShopScroll();
      m_BoosterShopScroll.gameObject.SetActive(false);
    }
    else
    {
      m_BoosterShopScroll.gameObject.SetActive(true);
      m_BoosterShopScroll.SetShopScroll();
      m_PlanetShopScroll.gameObject.SetActive(false);
    }
  }

  public void SuccessBuyAction(Vector3 p_Pos)
  {
    m_SuccessAction = NormalSingleton<UILobbyPoolManager>.instance.Get_pool_object("Label_BuySuccess");
    // The object is reparented under the popup, then both positions are zeroed. The local reset
    // places it at the popup's origin before SetPosition moves it.
    m_SuccessAction.transform.parent = m_GO.transform;
    m_SuccessAction.transform.position = Vector3.zero;
    m_SuccessAction.transform.localPosition = Vector3.zero;

    m_SuccessAction.SetLabelText("Common_Buy");
    m_SuccessAction.SetPosition(p_Pos, 720);
    m_SuccessAction.PlayUI();
  }

  public void SuccessEnergyAction(Vector3 p_Pos)
  {
    m_UIEffectName = "Fx_BuyEnergy";
    m_UIEffect = NormalSingleton<UILobbyEffectPoolManager>.instance.Get_pool_object(m_UIEffectName);
    m_UIEffect.transform.parent = m_GO.transform;
    m_UIEffect.transform.position = Vector3.zero;
    m_UIEffect.transform.localPosition = Vector3.zero;
    m_UIEffect.EffectStart(p_Pos);
  }

  public void OnExitButtonClick()
  {
    m_GO.SetActive(false);
  }
}
