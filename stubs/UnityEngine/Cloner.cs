// Stand-in for the engine's Instantiate: clones a hierarchy, constructing each component anew and
// copying only serialized fields (public non-static fields without [NonSerialized], and [SerializeField]
// ones, of serializable types), deep-copied, with references inside the copied hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Clone(Object original, Action<GameObject> place)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcGo = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject root;
            using (Engine.Hold())
            {
                root = CloneTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
                Engine.Register(root);
                place?.Invoke(root);
            }
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, _active = src._active };
            map[src] = go;
            foreach (var comp in src._components)
            {
                if (comp._destroyed) continue;
                Component copy;
                if (comp is Transform)
                {
                    if (comp is RectTransform) go.AddComponent(typeof(RectTransform));
                    copy = go._transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                    go.Attach(copy);
                }
                map[comp] = copy;
            }
            foreach (var child in src._transform._children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc._transform._parent = go._transform;
                go._transform._children.Add(cc._transform);
            }
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    yield return f;
                }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Because the element type is checked recursively, jagged arrays and lists of lists or
            // arrays count as serializable here, unlike Unity, which does not serialize nested
            // containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.IsValueType) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object o)
            {
                if (o is StateMachineBehaviour || o is ScriptableObject) return o;
                return map.TryGetValue(o, out var m) ? m : o;
            }
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            var obj = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
            if (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && SerializedFieldCount(t) == 0) return v;
            foreach (var f in SerializedFields(t)) f.SetValue(obj, CopyValue(f.GetValue(v), map));
            return obj;
        }

        static int SerializedFieldCount(Type t) { int n = 0; foreach (var _ in SerializedFields(t)) n++; return n; }
    }
}
