// Part of the Unity engine stand-in: builds a prefab's template from Resources/<path>.json (the
// format is fixed in ENGINE.md); Instantiate clones the template.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static GameObject Load(string file)
        {
            using (var doc = JsonDocument.Parse(System.IO.File.ReadAllText(file)))
            {
                var fields = new List<Action>();
                var root = Build(doc.RootElement, null, fields, null);
                foreach (var set in fields) set();
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<Action> fields, GameObject root)
        {
            var types = e.TryGetProperty("components", out var comps)
                ? comps.EnumerateArray().Select(c => FindType(c.GetProperty("type").GetString())).ToArray()
                : new Type[0];
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", true,
                types.Where(t => typeof(Transform).IsAssignableFrom(t)).ToArray());
            root = root ?? go;
            if (parent != null) go.transform.Reparent(parent, false);
            if (e.TryGetProperty("active", out var a)) go.m_ActiveSelf = a.GetBoolean();
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out var layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("position", out var p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), root);
            if (e.TryGetProperty("rotation", out var r)) go.transform.localEulerAngles = (Vector3)Convert(r, typeof(Vector3), root);
            if (e.TryGetProperty("scale", out var s)) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), root);
            if (e.TryGetProperty("components", out comps))
            {
                int i = 0;
                foreach (var c in comps.EnumerateArray())
                {
                    var type = types[i++];
                    var component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                    if (c.TryGetProperty("enabled", out var en) && component is Behaviour b) b.enabled = en.GetBoolean();
                    if (c.TryGetProperty("fields", out var f))
                    {
                        var values = f.Clone();
                        fields.Add(() => SetFields(component, values, root));
                    }
                }
            }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, go.transform, fields, root);
            return go;
        }

        static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes)
                .FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name));
            // An unknown type name throws and stops the whole load; Unity instead loads the object
            // with a missing-script placeholder and logs a warning.
            if (t == null) throw new InvalidOperationException("Prefab component type not found: " + name);
            return s_Types[name] = t;
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
        }

        static void SetFields(object target, JsonElement values, GameObject root)
        {
            foreach (var prop in values.EnumerateObject())
            {
                var field = FindField(target.GetType(), prop.Name);
                // Any instance field with the name is set, private ones included; Unity's
                // serializer only fills public fields and those marked SerializeField.
                if (field != null) { field.SetValue(target, Convert(prop.Value, field.FieldType, root)); continue; }
                // Writable properties are a fallback here, so their setters run during loading;
                // Unity's serializer writes fields only and never calls property setters.
                var property = target.GetType().GetProperty(prop.Name, Members);
                if (property == null || !property.CanWrite)
                    throw new InvalidOperationException("Prefab field not found: " + target.GetType().Name + "." + prop.Name);
                property.SetValue(target, Convert(prop.Value, property.PropertyType, root));
            }
        }

        internal static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.True:
                case JsonValueKind.False: return v.GetBoolean();
                case JsonValueKind.Number:
                    if (type.IsEnum) return Enum.ToObject(type, v.GetInt32());
                    return System.Convert.ChangeType(v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
                case JsonValueKind.String:
                    var s = v.GetString();
                    if (type.IsEnum) return Enum.Parse(type, s);
                    if (s.StartsWith("@")) return Reference(s.Substring(1), type, root);
                    if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
                    return s;
                case JsonValueKind.Array:
                    var items = v.EnumerateArray().ToArray();
                    if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion) || type == typeof(Color))
                    {
                        var f = items.Select(x => x.GetSingle()).Concat(new float[4]).ToArray();
                        if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
                        if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
                        if (type == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
                        if (type == typeof(Quaternion)) return new Quaternion(f[0], f[1], f[2], f[3]);
                        return new Color(f[0], f[1], f[2], items.Length > 3 ? f[3] : 1f);
                    }
                    if (type.IsArray)
                    {
                        var array = Array.CreateInstance(type.GetElementType(), items.Length);
                        for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], type.GetElementType(), root), i);
                        return array;
                    }
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in items) list.Add(Convert(item, type.GetGenericArguments()[0], root));
                    return list;
                default:
                    // Any JSON object value becomes a new instance, even through a non-public
                    // constructor, with no check for the Serializable attribute that Unity
                    // requires before it fills a nested class.
                    var obj = Activator.CreateInstance(type, true);
                    SetFields(obj, v, root);
                    return obj;
            }
        }

        // "@path#Type": the component Type on the object at path inside the prefab ("" is the root);
        // without "#Type", the GameObject, or the component of the field's type.
        static object Reference(string spec, Type type, GameObject root)
        {
            var parts = spec.Split('#');
            var t = parts[0].Length == 0 ? root.transform : root.transform.Find(parts[0]);
            if (t == null) throw new InvalidOperationException("Prefab path not found: " + spec);
            if (parts.Length > 1)
                return t.gameObject.m_Components.First(c => c.GetType().Name == parts[1] || FindType(parts[1]).IsInstanceOfType(c));
            if (type.IsAssignableFrom(typeof(GameObject))) return t.gameObject;
            return t.gameObject.GetComponent(type);
        }
    }
}
