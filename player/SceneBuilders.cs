// The scenes' objects, as the game's .unity scenes held them: root objects, their components and the inspector values
// the code needs. The engine fills the other serialized references when a builder returns.
using System.Linq;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        public static void Register()
        {
            EngineHost.RegisterScene("LogoScene", BuildLogoScene);
            EngineHost.RegisterScene("LoginScene", BuildLoginScene);
            EngineHost.RegisterScene("LobbyScene", BuildLobbyScene);
            EngineHost.RegisterScene("IngameScene", BuildIngameScene);
            EngineHost.RegisterScene("IngameTestScene", BuildIngameTestScene);
        }

        static GameObject Root(string p_Name)
        {
            return new GameObject(p_Name);
        }

        static GameObject Child(GameObject p_Parent, string p_Name)
        {
            GameObject go = new GameObject(p_Name);
            go.transform.SetParent(p_Parent.transform, false);
            return go;
        }

        static void BuildLogoScene()
        {
            LogoScene logo = Root("LogoScene").AddComponent<LogoScene>();
            logo.SceneName = "LoginScene";
            logo.Delay = 2f;
            logo.m_LogoObject = Child(logo.gameObject, "Logo");
            logo.m_LogoObject.AddComponent<UITexture>();
        }

        // Array fields the inspector held: count objects named after the field, children of the owner.
        static GameObject[] Objects(Component p_Owner, string p_Name, int p_Count)
        {
            GameObject[] objects = new GameObject[p_Count];
            for (int i = 0; i < p_Count; i++) objects[i] = Child(p_Owner.gameObject, p_Name + i);
            return objects;
        }

        static T[] Components<T>(Component p_Owner, string p_Name, int p_Count) where T : Component
        {
            return Objects(p_Owner, p_Name, p_Count).Select(go => go.AddComponent<T>()).ToArray();
        }

        static void BuildLoginScene()
        {
            Root("LoginSystem").AddComponent<LoginSystem>();
            BuildPopupInfo();
        }

        static void BuildPopupInfo()
        {
            UIPopupInfo popup = Root("UIPopupInfo").AddComponent<UIPopupInfo>();
            popup.m_ButtonObjectArr = Objects(popup, "m_ButtonObjectArr", 2);
            popup.m_PopupInfoTypeObject = Objects(popup, "m_PopupInfoTypeObject", 2);
        }
    }
}
