// Stand-in for Unity's serializer: which fields are serialized, Instantiate's copy of them, and
// JsonUtility (public and [SerializeField] fields, arrays, lists, [Serializable] classes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    internal static class Serializer
    {
        /// <summary>The fields Unity would serialize on this type, base classes first.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type, Type stopAt)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && IsSerializable(f.FieldType))
                        yield return f;
        }

        internal static bool IsSerializable(Type t)
        {
            // Jagged arrays and lists of lists pass this check through the recursion, unlike
            // Unity, which does not serialize nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && !t.IsGenericTypeDefinition);
        }

        /// <summary>A new object, through its parameterless constructor where it has one.</summary>
        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static bool IsPlainClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !IsList(t) && !typeof(Object).IsAssignableFrom(t);
        }
    }

    internal static class Cloner
    {
        /// <summary>Copies a hierarchy; references inside it point to the copies, others stay.</summary>
        internal static Dictionary<object, object> Clone(GameObject source)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject[] objects = source.Subtree().ToArray();
            foreach (GameObject g in objects)
            {
                GameObject copy = new GameObject(g.name, true) { m_ActiveSelf = g.m_ActiveSelf, tag = g.tag };
                map[g] = copy;
                foreach (Component c in g.m_Components)
                {
                    if (c is Transform) { map[c] = copy.transform; continue; }
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.m_GameObject = copy;
                    copy.m_Components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (GameObject g in objects)
            {
                Transform t = g.transform, ct = ((GameObject)map[g]).transform;
                if (g != source) { ct.m_Parent = ((GameObject)map[t.m_Parent.gameObject]).transform; ct.m_Parent.m_Children.Add(ct); }
                ct.m_LocalPosition = t.m_LocalPosition; ct.m_LocalScale = t.m_LocalScale; ct.m_LocalEuler = t.m_LocalEuler;
                if (t is RectTransform rt) { RectTransform crt = (RectTransform)ct; crt.sizeDelta = rt.sizeDelta; crt.pivot = rt.pivot; }
                foreach (Component c in g.m_Components) if (!(c is Transform)) CopyFields(c, map[c], map);
            }
            ((GameObject)map[source]).m_IsAsset = false;
            return map;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            IEnumerable<FieldInfo> fields = engineType
                ? from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(MonoBehaviour))
                : Serializer.Fields(from.GetType(), from is Object ? typeof(MonoBehaviour) : typeof(object)).Concat(from is Behaviour ? new[] { typeof(Behaviour).GetField("m_Enabled", BindingFlags.Instance | BindingFlags.NonPublic) } : new FieldInfo[0]);
            foreach (FieldInfo f in fields) f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array a = (Array)value, copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (Serializer.IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(Map(item, map));
                return copy;
            }
            if (Serializer.IsPlainClass(t) && Serializer.IsSerializable(t))
            {
                object copy = Serializer.New(t);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) Write(writer, obj);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                return (T)Read(doc.RootElement, typeof(T));
            }
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            if (value == null) { w.WriteNullValue(); return; }
            Type t = value.GetType();
            if (value is string s) w.WriteStringValue(s);
            else if (value is bool b) w.WriteBooleanValue(b);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(value));
            else if (t.IsPrimitive) w.WriteRawValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            else if (value is IList list)
            {
                w.WriteStartArray();
                foreach (object item in list) Write(w, item);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                foreach (FieldInfo f in Serializer.Fields(t, typeof(object)))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(value));
                }
                w.WriteEndObject();
            }
        }

        internal static object Read(JsonElement e, Type t)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : null;
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
            if (t.IsArray || Serializer.IsList(t))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                object[] items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().Select(x => Read(x, item)).ToArray() : new object[0];
                if (t.IsArray) { Array a = Array.CreateInstance(item, items.Length); Array.Copy(items, a, items.Length); return a; }
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object x in items) list.Add(x);
                return list;
            }
            object obj = Serializer.New(t);
            if (e.ValueKind != JsonValueKind.Object) return obj;
            foreach (FieldInfo f in Serializer.Fields(t, typeof(object)))
                if (e.TryGetProperty(f.Name, out JsonElement v) && v.ValueKind != JsonValueKind.Null) f.SetValue(obj, Read(v, f.FieldType));
            return obj;
        }
    }
}
