// Part of the Unity engine stand-in: Object.Instantiate. A GameObject is cloned with its whole
// hierarchy and components; references inside it point at the clones. Game scripts copy their
// serialized fields (public or [SerializeField]) as Unity does; engine components copy their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // An Object that is neither a GameObject nor a Component is copied field by field,
                // so its lists, arrays and other references are shared with the original. Unity's
                // Instantiate copies such an object through serialization instead.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.m_InstanceId = new Object().m_InstanceId;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var root = CloneTree(sourceGo, map);
            root.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, IsEngineType(c.GetType()));
                else if (pair.Key is RectTransform rt) CopyFields(rt, pair.Value, map, true);

            if (parent != null) root.transform.Reparent(parent, worldSpace);
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            EngineHost.RefreshActivation(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false, source.transform.GetType());
            map[source] = go;
            map[source.transform] = go.transform;
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.m_GameObject = go;
                go.m_Components.Add(clone);
                map[c] = clone;
                if (clone is MonoBehaviour mb) EngineHost.Track(mb);
            }
            foreach (var child in source.transform.m_Children)
            {
                var childClone = CloneTree(child.gameObject, map);
                childClone.transform.Reparent(go.transform, false);
            }
            return go;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, bool engine)
        {
            for (var t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineLevel = engine || IsEngineType(t);
                foreach (var f in t.GetFields(Members))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!engineLevel && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engineLevel && !Serializable(f.FieldType)) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map, engineLevel));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            // Nested lists, and arrays of lists, pass this check and are copied into the clone.
            // Unity does not serialize nested collections, so it does not copy them.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return IsEngineType(t) || t.IsSerializable;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, bool engine)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, engine), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) copy.Add(CopyValue(item, map, engine));
                return copy;
            }
            if (type.IsValueType || engine || !type.IsSerializable) return value;
            var obj = Activator.CreateInstance(type, true);
            CopyFields(value, obj, map, false);
            return obj;
        }
    }
}
