// Stand-in for Unity's serializer (the Unity engine can't be had here): field defaults on creation, and the field copy Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(object);
        }

        // Public and [SerializeField] fields that are not [NonSerialized], readonly or const.
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (f.IsPublic) return true;
            foreach (object a in f.GetCustomAttributes(true))
            {
                string n = a.GetType().Name;
                if (n == "SerializeField" || n == "SerializeFieldAttribute") return true;
            }
            return false;
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        // A [Serializable] class of the game or the stand-ins, that Unity would create itself.
        internal static bool IsPlainSerializable(Type t)
        {
            if (!t.IsClass || t.IsAbstract || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void ApplyDefaults(object target) { Fill(target, new List<Type>()); }

        // Null arrays and lists become empty, null [Serializable] fields get a new instance; a type is not nested in itself.
        static void Fill(object target, List<Type> filling)
        {
            Type type = target.GetType();
            // A field whose type is already being filled stays null here, while Unity nests such a
            // type down to its serialization depth limit of ten levels.
            filling.Add(type);
            for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    object value = f.GetValue(target);
                    if (value == null)
                    {
                        if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (IsList(ft)) f.SetValue(target, Activator.CreateInstance(ft));
                        else if (IsPlainSerializable(ft) && !filling.Contains(ft))
                        {
                            value = Activator.CreateInstance(ft);
                            f.SetValue(target, value);
                            Fill(value, filling);
                        }
                    }
                    else if (IsPlainSerializable(ft) && !filling.Contains(ft)) Fill(value, filling);
                }
            }
            filling.Remove(type);
        }
    }

    // Instantiate: the copy keeps the serialized fields (all fields of the stand-ins' own types),
    // references into the copied hierarchy point at the copies, and the lifecycle starts fresh.
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> originals = new List<Component>();
            Engine.BeginDefer();
            GameObject root = CopyTree(go, map, originals);
            root.name = go.name + "(Clone)";
            bool stays = worldPositionStays || parent == null;
            root.transform.localPosition = stays ? go.transform.position : go.transform.localPosition;
            foreach (Component c in originals)
            {
                Component copy = (Component)map[c];
                CopyFields(c, copy, c.GetType(), map, 0);
                if (c is Behaviour) ((Behaviour)copy).SetEnabledRaw(((Behaviour)c).enabled);
            }
            if (parent != null) root.transform.SetParent(parent, worldPositionStays);
            Engine.EndDefer();
            return root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> originals)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActiveRaw(source.activeSelf);
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.Attach(copy);
                copy.components.Add(cc);
                map[c] = cc;
                originals.Add(c);
                Engine.OnComponentAdded(cc);
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map, originals);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // The kinds of field Unity keeps when it copies a game script.
        static bool Keeps(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsArray && t.GetArrayRank() == 1) || Serialization.IsList(t) || Serialization.IsPlainSerializable(t);
        }

        static void CopyFields(object source, object target, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && !Serialization.IsCoreType(t); t = t.BaseType)
            {
                bool standIn = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsLiteral || f.IsNotSerialized) continue;
                    if (!standIn && (!Serialization.IsSerialized(f) || !Keeps(f.FieldType))) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsValueType || value is string || value is Delegate) return value;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
                return dst;
            }
            if (Serialization.IsList(t))
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) dst.Add(CopyValue(item, map, depth));
                return dst;
            }
            // Past eight levels the copy keeps the original's nested object; Unity's Instantiate
            // gives every serialized plain-class field its own copy.
            if (depth < 8 && t.IsClass && (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(value, copy, t, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
