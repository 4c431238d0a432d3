// Stands in for the Unity engine's GameObject: components, activation, messages, Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> listComponent = new List<Component>();
        internal bool bActiveSelf = true;
        internal bool bKeep;
        private Transform mTransform;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string strName)
        {
            name = strName;
            mTransform = new Transform();
            attach(mTransform);
            Player.listObject.Add(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return bActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return bActiveSelf && !bDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy);
            }
        }

        [Obsolete("use activeSelf / SetActive")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool bValue)
        {
            if (bActiveSelf != bValue)
            {
                bActiveSelf = bValue;
                Player.refresh(this, true);
            }
        }

        void attach(Component c)
        {
            c.mGameObject = this;
            listComponent.Add(c);
            c.onAttach();
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            attach(c);
            if (c is MonoBehaviour)
            {
                Player.listBehaviour.Add((MonoBehaviour)c);
                Player.refresh(this, false);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in listComponent)
            {
                if (!c.bDestroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>
        /// Self first, then the children depth first; active objects only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in mTransform.listChild)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name, public or private, on every component that has it.
        /// Returns whether any component received it.
        /// </summary>
        public bool SendMessage(string strMethod, object value = null)
        {
            // Unity's SendMessage returns nothing and by default logs an error when no component
            // has the method; here the result is a bool and a missing receiver raises no error.
            bool bReceived = false;
            foreach (Component c in listComponent.ToArray())
            {
                if (c.bDestroyed)
                {
                    continue;
                }
                MethodInfo method = Player.findMethod(c.GetType(), strMethod, value != null);
                if (method != null)
                {
                    bReceived = true;
                    Player.invoke(c, method, value);
                }
            }
            return bReceived;
        }

        /// <summary>
        /// An active object by name, or by a path Parent/Child.
        /// </summary>
        public static GameObject Find(string strName)
        {
            foreach (GameObject go in Player.listObject)
            {
                if (!go.bDestroyed && go.activeInHierarchy && go.isNamed(strName))
                {
                    return go;
                }
            }
            return null;
        }

        internal bool isNamed(string strPath)
        {
            string strRest = strPath;
            Transform t = mTransform;
            while (true)
            {
                int nSlash = strRest.LastIndexOf('/');
                string strLast = nSlash < 0 ? strRest : strRest.Substring(nSlash + 1);
                if (t == null || t.gameObject.name != strLast)
                {
                    return false;
                }
                if (nSlash < 0)
                {
                    return true;
                }
                strRest = strRest.Substring(0, nSlash);
                t = t.parent;
            }
        }

        /// <summary>
        /// Any tag string is accepted, and a tag that no object carries gives an empty array; Unity
        /// throws when the tag is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string strTag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Player.listObject)
            {
                if (!go.bDestroyed && go.activeInHierarchy && go.tag == strTag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
