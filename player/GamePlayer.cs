// The start: Unity's part of the game. It registers the scenes' builders, loads a scene, runs frames, and passes the
// user's clicks, text, touches and keys to the game; Screen lists what the renderer would show.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GalaxyAttack.Player
{
    public static class GamePlayer
    {
        public const string FirstScene = "LogoScene";
        public const string TestScene = "IngameTestScene";

        // A fresh engine with the game's scenes registered; the game's own caches of the last run's objects cleared.
        public static void Reset()
        {
            EngineHost.Reset();
            GallgPreafabCacshe.ClearCache();
            // IAPManager keeps the store it connected to in static fields: a new run connects again.
            foreach (string field in new[] { "storeController", "extensionProvider" })
                typeof(IAPManager).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            CYNOVIA.Common.Utils.DontDestroyManager.initialize();
            SceneBuilders.Register();
            EngineHost.Deserialized = Prefabs.Complete;
        }

        // Loads the scene; it is built at the end of the first frame.
        public static void Start(string p_Scene)
        {
            SceneManager.LoadScene(p_Scene);
            EngineHost.Frame();
        }

        // The test scene comes after the game's own start: the logo, then the login that loads the game data; once the
        // lobby is reached, the test scene. The frames the login took, or -1 when it didn't reach the lobby.
        public static int StartTestScene()
        {
            Start(FirstScene);
            int frames = Until("LobbyScene", 1500);
            if (frames < 0) return -1;
            Frames(10);
            SceneManager.LoadScene(TestScene);
            EngineHost.Frame();
            return frames;
        }

        public static void Frames(int p_Count)
        {
            for (int i = 0; i < p_Count && !EngineHost.QuitRequested; i++) EngineHost.Frame();
        }

        // Frames until the scene is active; the number of frames it took, or -1.
        public static int Until(string p_Scene, int p_MaxFrames)
        {
            for (int i = 0; i <= p_MaxFrames; i++)
            {
                if (EngineHost.ActiveScene == p_Scene) return i;
                if (i < p_MaxFrames) EngineHost.Frame();
            }
            return -1;
        }

        public static string PathOf(GameObject p_Object)
        {
            List<string> names = new List<string>();
            for (Transform t = p_Object.transform; t != null; t = t.parent) names.Add(t.name);
            names.Reverse();
            return string.Join("/", names);
        }

        // The first active object whose name path ends with the given path.
        public static GameObject Find(string p_Path)
        {
            string path = p_Path.Trim('/');
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                string full = PathOf(go);
                if (full == path || full.EndsWith("/" + path)) return go;
            }
            return null;
        }

        // The click lands on the object, as NGUI's camera delivers it.
        public static bool Click(string p_Path)
        {
            GameObject target = Find(p_Path);
            if (target == null) return false;
            UICamera.Notify(target, "OnClick", null);
            return true;
        }

        // Types the text into the UIInput there and submits it.
        public static bool Input(string p_Path, string p_Text)
        {
            GameObject target = Find(p_Path);
            UIInput input = target != null ? target.GetComponent<UIInput>() ?? target.GetComponentInChildren<UIInput>() : null;
            if (input == null) return false;
            input.value = p_Text;
            input.Submit();
            return true;
        }

        public static void Touch(float p_X, float p_Y)
        {
            Drag(p_X, p_Y, p_X, p_Y, 0);
        }

        // A finger put down at the first point, moved to the second over the frames, and lifted.
        public static void Drag(float p_X1, float p_Y1, float p_X2, float p_Y2, int p_Frames)
        {
            Vector2 from = new Vector2(p_X1, p_Y1), to = new Vector2(p_X2, p_Y2), last = from;
            UnityEngine.Input.mousePosition = from;
            UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began, tapCount = 1 });
            EngineHost.Frame();
            for (int i = 1; i <= p_Frames; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, (float)i / p_Frames);
                UnityEngine.Input.mousePosition = p;
                UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = p - last, phase = TouchPhase.Moved, tapCount = 1 });
                last = p;
                EngineHost.Frame();
            }
            UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended, tapCount = 1 });
            EngineHost.Frame();
            UnityEngine.Input.SetTouches();
        }

        // A key pressed for one frame.
        public static void Key(KeyCode p_Key)
        {
            UnityEngine.Input.PressKey(p_Key);
            EngineHost.Frame();
            UnityEngine.Input.ReleaseKey(p_Key);
        }

        // The renderer's part: one line per visible widget of the active objects: path, label text, sprite name; and each
        // toggle, on or off.
        public static List<string> Screen()
        {
            List<string> lines = new List<string>();
            foreach (GameObject go in EngineHost.AllObjects().Where(g => g.transform.parent == null)) Visit(go, lines);
            return lines;
        }

        static void Visit(GameObject p_Object, List<string> p_Lines)
        {
            if (!p_Object.activeInHierarchy) return;
            UIWidget widget = p_Object.GetComponent<UIWidget>();
            if (widget != null && widget.enabled && widget.isVisible)
            {
                StringBuilder line = new StringBuilder(PathOf(p_Object));
                UILabel label = widget as UILabel;
                UISprite sprite = widget as UISprite;
                if (label != null) line.Append(" \"").Append(label.text).Append('"');
                if (sprite != null) line.Append(" [").Append(sprite.spriteName).Append(']');
                if (sprite != null && sprite.fillAmount < 1f) line.Append(" fill ").Append(sprite.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                p_Lines.Add(line.ToString());
            }
            UIToggle toggle = p_Object.GetComponent<UIToggle>();
            if (toggle != null && toggle.enabled) p_Lines.Add(PathOf(p_Object) + (toggle.value ? " (on)" : " (off)"));
            foreach (Transform child in p_Object.transform) Visit(child.gameObject, p_Lines);
        }
    }
}
