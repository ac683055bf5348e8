// The inspector wiring the scenes and prefabs held and nothing in the code does: each public handler of a component
// (OnXxxButtonClick, OnXxxButton, OnChangedXxxToggle, ...) runs from the button, toggle or popup list field it belongs
// to; a handler with no such field gets a child button named after it, so that `click Owner/OnXxxButtonClick` presses it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static class Inspector
    {
        static readonly string[] s_Messages = { "OnEnable", "OnDisable", "OnDestroy", "OnClick", "OnApplicationPause", "OnApplicationFocus", "OnApplicationQuit", "OnGUI", "OnDrawGizmos", "OnValidate", "OnPress", "OnDrag", "OnSubmit" };

        public static void Wire(GameObject p_Root)
        {
            // Handlers the builder already wired to a control keep that control.
            HashSet<string> wired = new HashSet<string>(p_Root.GetComponentsInChildren<MonoBehaviour>(true)
                .Where(c => Control(c.GetType()) != null).SelectMany(c => Control(c.GetType())(c))
                .Where(d => d.target != null).Select(d => Key(d.target, d.methodName)));
            foreach (MonoBehaviour component in p_Root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (component.GetType().Assembly == typeof(LogoScene).Assembly) WireComponent(component, wired);
            }
        }

        static string Key(MonoBehaviour p_Target, string p_Method)
        {
            return p_Target.GetInstanceID() + ":" + p_Method;
        }

        static void WireComponent(MonoBehaviour p_Component, HashSet<string> p_Wired)
        {
            Type type = p_Component.GetType();
            FieldInfo[] controls = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && Control(f.FieldType) != null).ToArray();
            foreach (MethodInfo handler in Handlers(type))
            {
                FieldInfo field = controls.Where(f => Belongs(handler.Name, f.Name)).OrderBy(f => Apart(handler.Name, f.Name)).ThenBy(f => Words(f.Name).Count).FirstOrDefault();
                EventDelegate.Callback callback = (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), p_Component, handler);
                object value = field != null ? field.GetValue(p_Component) : null;
                IEnumerable<object> targets = value is Array ? ((Array)value).Cast<object>() : new[] { value };
                if (field == null && p_Wired.Contains(Key(p_Component, handler.Name))) continue;
                if (field == null || targets.All(t => t == null))
                {
                    Transform child = p_Component.transform.Find(handler.Name);
                    GameObject button = child != null ? child.gameObject : new GameObject(handler.Name);
                    button.transform.SetParent(p_Component.transform, false);
                    targets = new object[] { button.GetComponent<UIButton>() != null ? button.GetComponent<UIButton>() : button.AddComponent<UIButton>() };
                }
                foreach (object target in targets.Where(t => t != null)) EventDelegate.Add(Control(target.GetType())(target), callback);
            }
        }

        // The event list of a button, toggle or popup list (or of an array of them).
        static Func<object, List<EventDelegate>> Control(Type p_Type)
        {
            Type element = p_Type.IsArray ? p_Type.GetElementType() : p_Type;
            if (typeof(UIButton).IsAssignableFrom(element)) return o => ((UIButton)o).onClick;
            if (typeof(UIToggle).IsAssignableFrom(element)) return o => ((UIToggle)o).onChange;
            if (typeof(UIPopupList).IsAssignableFrom(element)) return o => ((UIPopupList)o).onChange;
            return null;
        }

        static IEnumerable<MethodInfo> Handlers(Type p_Type)
        {
            return p_Type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name.StartsWith("On") && m.ReturnType == typeof(void) && m.GetParameters().Length == 0
                    && m.DeclaringType.Assembly == p_Type.Assembly && !s_Messages.Contains(m.Name) && !m.Name.StartsWith("OnTrigger"))
                .GroupBy(m => m.Name).Select(g => g.First());
        }

        // OnBuyButtonClick belongs to m_BuyButton or m_ItemBuyButton, OnChangedBattleDeckToggle to m_BattleDeckToggleArr.
        static bool Belongs(string p_Handler, string p_Field)
        {
            List<string> handler = Words(Regex.Replace(p_Handler, "^On(Changed|Change)?|Click(ed)?$", ""));
            List<string> field = Words(Regex.Replace(p_Field, "^m_|Arr$", ""));
            return handler.All(field.Contains) || field.All(handler.Contains);
        }

        // OnChangeStoryModeRankToggle is closer to m_StoryModeRankToggleArr than to m_ModeToggleArr: fewer words apart.
        static int Apart(string p_Handler, string p_Field)
        {
            List<string> handler = Words(Regex.Replace(p_Handler, "^On(Changed|Change)?|Click(ed)?$", ""));
            List<string> field = Words(Regex.Replace(p_Field, "^m_|Arr$", ""));
            return handler.Count(w => !field.Contains(w)) + field.Count(w => !handler.Contains(w));
        }

        static List<string> Words(string p_Name)
        {
            return Regex.Matches(p_Name, "[A-Z]+(?![a-z])|[A-Z]?[a-z]+|[0-9]+").Cast<Match>().Select(m => m.Value.ToLowerInvariant()).ToList();
        }
    }
}
