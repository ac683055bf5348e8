// What the scenes' objects and the prefabs held besides the fields the code names: the inspector's wiring of buttons
// and toggles, and the parts a prefab carried that no field names.
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static class Prefabs
    {
        public static void Complete(string p_Source, GameObject p_Root)
        {
            // The deck's display models carry their display script, not the game object's script of their name.
            if (p_Source.StartsWith(SceneBuilders.DeckModels))
            {
                foreach (MonoBehaviour script in p_Root.GetComponents<MonoBehaviour>())
                    if (script.GetType().Name == p_Root.name) Object.DestroyImmediate(script);
            }
            // The floating labels of the shop and the game are panels of their own.
            if ((Has<UIShopSuccessItem>(p_Root) || Has<UIIngameObject>(p_Root)) && !Has<UIPanel>(p_Root))
            {
                p_Root.AddComponent<UIPanel>();
            }
            // Tweens wait until the code plays them.
            foreach (UITweener tween in p_Root.GetComponentsInChildren<UITweener>(true)) tween.enabled = false;
            Inspector.Wire(p_Root);
        }

        // Asks without the placeholder's answer of adding what is asked for.
        static bool Has<T>(GameObject p_Object)
        {
            return p_Object.GetComponents<T>().Length > 0;
        }
    }
}
