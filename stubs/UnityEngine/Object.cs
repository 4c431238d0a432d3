// Stands in for the Unity engine's Object: names, fake null, deferred Destroy, Instantiate, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    public class Object
    {
        [SerializeField] private string strName = "";
        internal bool bDestroyed;

        public virtual string name
        {
            get { return strName; }
            set { strName = value; }
        }

        internal static bool isNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.bDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool bNullA = isNull(a);
            bool bNullB = isNull(b);
            if (bNullA || bNullB)
            {
                return bNullA && bNullB;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !isNull(obj);
        }

        public override bool Equals(object obj)
        {
            return obj is Object ? this == (Object)obj : (obj == null && bDestroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Uses the short type name, for example "Cube (GameObject)", where Unity shows the
            // namespaced one, "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Destroys at the end of the frame, or after fTime seconds.
        /// </summary>
        public static void Destroy(Object obj, float fTime = 0f)
        {
            if (!isNull(obj))
            {
                Player.destroyLater(obj, fTime);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            if (isNull(obj))
            {
                return;
            }
            GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
            if (go != null)
            {
                // Marks the root of whatever hierarchy obj is in; Unity's DontDestroyOnLoad works
                // only on root objects and gives a warning for others.
                go.transform.root.gameObject.bKeep = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 vecPosition, Quaternion rotation) where T : Object
        {
            return (T)Cloner.clone(original, null, true, vecPosition, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Player.listObject)
            {
                if (!go.bDestroyed && go.activeInHierarchy)
                {
                    Component c = go.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    /// <summary>
    /// Clones a hierarchy as Unity does: new objects, new component instances, public and
    /// [SerializeField] fields copied, references inside the original hierarchy remapped.
    /// </summary>
    internal static class Cloner
    {
        public static Object clone(Object original, Transform parent, bool bPlace, Vector3 vecPosition, Quaternion rotation)
        {
            GameObject goOrg = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>();
            GameObject goNew;
            Player.nSuspend++;
            try
            {
                goNew = cloneObject(goOrg, dicMap);
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(dicMap))
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        copyFields(pair.Key, pair.Value, pair.Key.GetType(), dicMap, 0);
                    }
                }
                goNew.name = goOrg.name + "(Clone)";
                if (parent != null)
                {
                    goNew.transform.SetParent(parent, false);
                }
                else
                {
                    goNew.transform.localPosition = bPlace ? vecPosition : goOrg.transform.position;
                }
                if (bPlace)
                {
                    goNew.transform.position = vecPosition;
                    goNew.transform.rotation = rotation;
                }
            }
            finally
            {
                Player.nSuspend--;
            }
            Player.refresh(goNew, true);
            return dicMap[original];
        }

        static GameObject cloneObject(GameObject goOrg, Dictionary<Object, Object> dicMap)
        {
            GameObject goNew = new GameObject(goOrg.name);
            goNew.bActiveSelf = goOrg.bActiveSelf;
            goNew.tag = goOrg.tag;
            dicMap[goOrg] = goNew;
            dicMap[goOrg.transform] = goNew.transform;
            goNew.transform.localPosition = goOrg.transform.localPosition;
            goNew.transform.localScale = goOrg.transform.localScale;
            goNew.transform.localRotation = goOrg.transform.localRotation;
            foreach (Component c in goOrg.listComponent)
            {
                if (!(c is Transform) && !c.bDestroyed)
                {
                    dicMap[c] = goNew.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in goOrg.transform.listChild)
            {
                if (!child.bDestroyed)
                {
                    GameObject goChild = cloneObject(child.gameObject, dicMap);
                    goChild.transform.SetParent(goNew.transform, false);
                }
            }
            return goNew;
        }

        static bool isSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        static void copyFields(object objFrom, object objTo, Type type, Dictionary<Object, Object> dicMap, int nDepth)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (isSerialized(field) && isCopied(field.FieldType))
                    {
                        field.SetValue(objTo, remap(field.GetValue(objFrom), dicMap, nDepth));
                    }
                }
            }
        }

        static bool isCopied(Type type)
        {
            if (type.IsArray)
            {
                return isCopied(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return isCopied(type.GetGenericArguments()[0]);
            }
            // Fields typed object pass this test and are carried over through remap, while Unity's
            // serializer skips fields of type object entirely.
            return type.IsValueType || type == typeof(string) || type == typeof(object) || typeof(Object).IsAssignableFrom(type)
                || type.IsDefined(typeof(SerializableAttribute), false);
        }

        static object remap(object value, Dictionary<Object, Object> dicMap, int nDepth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return dicMap.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array arrFrom = (Array)value;
                Array arrTo = Array.CreateInstance(value.GetType().GetElementType(), arrFrom.Length);
                for (int i = 0; i < arrFrom.Length; i++)
                {
                    arrTo.SetValue(remap(arrFrom.GetValue(i), dicMap, nDepth), i);
                }
                return arrTo;
            }
            if (value is IList)
            {
                IList listTo = (IList)Activator.CreateInstance(value.GetType());
                foreach (object element in (IList)value)
                {
                    listTo.Add(remap(element, dicMap, nDepth));
                }
                return listTo;
            }
            // Nested [Serializable] instances are copied seven levels deep; from the eighth level
            // down, the clone holds the original's own instance, whereas Unity's serializer copies
            // these classes by value.
            if (nDepth < 7 && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object objTo = Activator.CreateInstance(value.GetType(), true);
                copyFields(value, objTo, value.GetType(), dicMap, nDepth + 1);
                return objTo;
            }
            return value;
        }
    }
}
