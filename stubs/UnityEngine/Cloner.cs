// Stand-in for the Unity engine (not available here): Instantiate. A whole hierarchy is copied
// the way Unity does it: a new instance of every component, its public and [SerializeField]
// fields copied, references into the copied hierarchy pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("Instantiate: nothing to copy (null)");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;
            // Any other object comes back uncopied here, while Unity returns a new copy, as of a
            // material or ScriptableObject.
            if (source == null) return original;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject rootCopy = null;
            World.Deferred(() =>
            {
                rootCopy = CopyHierarchy(source, map);
                rootCopy.name = source.name + "(Clone)";
                Transform t = rootCopy.transform;
                if (placed)
                {
                    t.SetParent(parent, true);
                    t.position = position;
                    t.rotation = rotation;
                }
                else
                {
                    t.SetParent(parent, false);
                }
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            });
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.tag = source.tag;
            map[source] = copy;
            Transform st = source.transform;
            if (st is RectTransform)
            {
                copy.AddComponent(typeof(RectTransform));
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)st).sizeDelta;
            }
            copy.transform.localPosition = st.localPosition;
            copy.transform.localRotation = st.localRotation;
            copy.transform.localScale = st.localScale;
            map[st] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                World.OnComponentAdded(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_Destroyed) continue;
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            s_Fields[type] = result = list.ToArray();
            return result;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
            // Serializable classes from other assemblies are left uncopied here, while Unity
            // copies them too.
            if (t.Assembly != typeof(Cloner).Assembly) return false;
            return t.IsSerializable;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || vt == typeof(string) || vt.IsValueType) return value;
            if (vt.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(vt.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), vt.GetElementType(), map), i);
                return dst;
            }
            if (value is IList && vt.IsGenericType)
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(vt);
                Type element = vt.GetGenericArguments()[0];
                foreach (object item in src) dst.Add(CopyValue(item, element, map));
                return dst;
            }
            object copy = Activator.CreateInstance(vt, true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
