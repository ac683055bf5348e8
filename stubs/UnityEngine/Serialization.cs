// Stand-in for Unity's serialization of components: which fields are serialized, their default values (no null strings,
// lists, arrays or serializable classes), the field copy of Instantiate, and the filling of unset references that a
// scene or prefab held (see DESIGN.md: a type the scene already holds at a root object points there, any other gets
// a new child named after the field).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serialization
    {
        const int MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly ConditionalWeakTable<Component, object> s_AutoCreated = new ConditionalWeakTable<Component, object>();

        public static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (IsSerializable(f.FieldType, 0)) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static bool IsSerializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && depth == 0 && IsSerializable(t.GetElementType(), 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return depth == 0 && IsSerializable(t.GetGenericArguments()[0], 1);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsSerializable && t != typeof(object) && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static object NewPlain(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Unity never leaves a serialized string, list, array or serializable class null.
        public static void FillDefaults(object obj) { FillDefaults(obj, 0); }

        static void FillDefaults(object obj, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || f.GetValue(obj) != null) continue;
                if (t == typeof(string)) f.SetValue(obj, string.Empty);
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(obj, Activator.CreateInstance(t));
                else if (depth < MaxDepth && t != obj.GetType())
                {
                    object value = NewPlain(t);
                    FillDefaults(value, depth + 1);
                    f.SetValue(obj, value);
                }
            }
        }

        public static void CopyFields(object source, object target, Dictionary<object, object> map) { CopyFields(source, target, map, 0); }

        static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (t.IsValueType || depth >= MaxDepth || !t.IsSerializable) return value;
            object clone = NewPlain(t);
            CopyFields(value, clone, map, depth + 1);
            return clone;
        }

        // After a scene builder: fill the unset references of every component it made.
        public static void WireScene(Component[] p_Components)
        {
            foreach (Component c in p_Components)
                if (!c.m_Destroyed) Wire(c, new List<Component> { c }, null);
        }

        // A placeholder prefab: fill the references of its components, its own parts first.
        public static void WireReferences(GameObject p_Root)
        {
            foreach (Component c in p_Root.GetComponentsInChildren<Component>(true))
                if (!(c is Transform)) Wire(c, new List<Component> { c }, p_Root);
        }

        static void Wire(Component c, List<Component> chain, GameObject scope)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                if (!(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) continue;
                if (f.GetCustomAttribute<HideInInspector>() != null) continue;
                if ((Object)f.GetValue(c) != null) continue;
                if (t != typeof(GameObject) && t != typeof(Transform))
                {
                    Component existing = chain.FirstOrDefault(x => t.IsInstanceOfType(x)) ?? FindHeld(t, scope);
                    if (existing != null)
                    {
                        f.SetValue(c, existing);
                        continue;
                    }
                    if (t.IsAbstract) continue;
                }
                GameObject child = new GameObject(f.Name);
                if (c.gameObject.m_IsAsset) child.m_IsAsset = true;
                child.transform.SetParent(c.transform, false);
                if (t == typeof(GameObject)) f.SetValue(c, child);
                else if (t == typeof(Transform)) f.SetValue(c, child.transform);
                else
                {
                    Component created = child.AddComponentInternal(t, true);
                    s_AutoCreated.Add(created, null);
                    f.SetValue(c, created);
                    chain.Add(created);
                    Wire(created, chain, scope);
                    chain.Remove(created);
                }
            }
        }

        // A component the scene holds at one of its root objects (or the prefab holds in its own parts).
        static Component FindHeld(Type t, GameObject scope)
        {
            object ignored;
            if (scope != null)
            {
                foreach (Component c in scope.GetComponentsInChildren<Component>(true))
                    if (t.IsInstanceOfType(c) && !s_AutoCreated.TryGetValue(c, out ignored)) return c;
            }
            foreach (GameObject root in EngineHost.RootObjects())
            {
                foreach (Component c in root.m_Components)
                    if (!c.m_Destroyed && t.IsInstanceOfType(c) && !s_AutoCreated.TryGetValue(c, out ignored)) return c;
            }
            return null;
        }
    }
}
