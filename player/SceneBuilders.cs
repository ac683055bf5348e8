// The scenes' objects, as the game's .unity scenes held them: root objects, their components and the inspector values
// the code needs. The engine fills the other serialized references when a builder returns.
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static class SceneBuilders
    {
        public static void Register()
        {
            EngineHost.RegisterScene("LogoScene", BuildLogoScene);
            EngineHost.RegisterScene("LoginScene", BuildLoginScene);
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

        static void BuildLoginScene()
        {
        }
    }
}
