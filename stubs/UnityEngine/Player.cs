// Stands in for the Unity player: the scene registry, the lifecycle, the frame loop, deferred
// destroys and coroutines. Not Unity's API: the host's and the tests' handle on the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static List<GameObject> listObject = new List<GameObject>();
        internal static List<MonoBehaviour> listBehaviour = new List<MonoBehaviour>();
        internal static int nSuspend;
        static List<Coroutine> listCoroutine = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> listDestroy = new List<KeyValuePair<Object, float>>();
        static Dictionary<int, KeyValuePair<string, Action>> dicScene = new Dictionary<int, KeyValuePair<string, Action>>();
        static Dictionary<string, MethodInfo> dicMethod = new Dictionary<string, MethodInfo>();
        static GameObject goPrefabRoot;
        static int nSceneNext = -1;
        internal static int nScene = -1;
        internal static KeyCode keyDown = KeyCode.None;

        /// <summary>Set once Application.Quit has run: the host's loop ends.</summary>
        public static bool bQuit;

        /// <summary>How many exceptions the game's code has thrown (logged, as Unity does) since the reset.</summary>
        public static int nExceptions;

        /// <summary>
        /// The inactive root that keeps prefabs across scene loads: they get no Awake or Update and
        /// Find does not see them.
        /// </summary>
        public static Transform prefabRoot
        {
            get
            {
                if (goPrefabRoot == null)
                {
                    goPrefabRoot = new GameObject("Prefabs");
                    goPrefabRoot.bActiveSelf = false;
                    goPrefabRoot.bKeep = true;
                }
                return goPrefabRoot.transform;
            }
        }

        public static void registerScene(int nIndex, string strName, Action build)
        {
            dicScene[nIndex] = new KeyValuePair<string, Action>(strName, build);
        }

        internal static int sceneIndex(string strName)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> pair in dicScene)
            {
                if (pair.Value.Key == strName)
                {
                    return pair.Key;
                }
            }
            throw new ArgumentException("no scene " + strName);
        }

        internal static string sceneName(int nIndex)
        {
            return dicScene.ContainsKey(nIndex) ? dicScene[nIndex].Key : "";
        }

        internal static void requestScene(int nIndex)
        {
            if (!dicScene.ContainsKey(nIndex))
            {
                throw new ArgumentException("no scene " + nIndex);
            }
            nSceneNext = nIndex;
        }

        /// <summary>
        /// Loads a scene now: destroys every object not kept, then builds the scene with Awake and
        /// OnEnable held back until the build returns.
        /// </summary>
        public static void loadScene(int nIndex)
        {
            foreach (GameObject go in listObject.ToArray())
            {
                if (!go.bDestroyed && go.transform.parent == null && !go.bKeep)
                {
                    destroyNow(go);
                }
            }
            nScene = nIndex;
            Time.timeSinceLevelLoad = 0f;
            int nFirst = listObject.Count;
            nSuspend++;
            try
            {
                dicScene[nIndex].Value();
            }
            finally
            {
                nSuspend--;
            }
            foreach (GameObject go in listObject.GetRange(nFirst, listObject.Count - nFirst))
            {
                refresh(go, false);
            }
        }

        /// <summary>Empties the world, the prefabs and the saved settings' cache (for tests).</summary>
        public static void reset(string strDataPath = null)
        {
            // The old world reads as destroyed, so the game's cached singletons find the new one.
            foreach (GameObject go in listObject)
            {
                go.bDestroyed = true;
                go.listComponent.ForEach(c => c.bDestroyed = true);
            }
            listObject.Clear();
            listBehaviour.Clear();
            listCoroutine.Clear();
            listDestroy.Clear();
            dicScene.Clear();
            goPrefabRoot = null;
            nSceneNext = -1;
            nScene = -1;
            nSuspend = 0;
            keyDown = KeyCode.None;
            bQuit = false;
            nExceptions = 0;
            Time.reset();
            Application.strDataPath = strDataPath;
            PlayerPrefs.reload();
        }

        /// <summary>The root objects of the world in creation order, prefabs aside.</summary>
        public static List<GameObject> roots()
        {
            return listObject.FindAll(go => go.transform.parent == null && go != goPrefabRoot);
        }

        /// <summary>Presses a key for the next frame (Input.GetKeyDown).</summary>
        public static void pressKey(KeyCode key)
        {
            keyDown = key;
        }

        /// <summary>
        /// Runs one frame: Start, Update, coroutines, then the end of the frame (destroys,
        /// scene load).
        /// </summary>
        public static void frame(float fDelta)
        {
            Time.deltaTime = fDelta;
            Time.time += fDelta;
            Time.timeSinceLevelLoad += fDelta;
            MonoBehaviour[] arrBehaviour = listBehaviour.ToArray();
            Coroutine[] arrCoroutine = listCoroutine.ToArray();
            foreach (MonoBehaviour mb in arrBehaviour)
            {
                if (!mb.bDestroyed && !mb.bStarted && mb.isActiveAndEnabled)
                {
                    mb.bStarted = true;
                    object result = call(mb, "Start");
                    if (result is IEnumerator)
                    {
                        startCoroutine(mb, (IEnumerator)result);
                    }
                }
            }
            // Only Start and Update are called here, so LateUpdate and FixedUpdate never run,
            // unlike Unity, which calls them every frame or physics step.
            foreach (MonoBehaviour mb in arrBehaviour)
            {
                if (!mb.bDestroyed && mb.bStarted && mb.isActiveAndEnabled)
                {
                    call(mb, "Update");
                }
            }
            foreach (Coroutine co in arrCoroutine)
            {
                advance(co);
            }
            keyDown = KeyCode.None;
            endOfFrame(fDelta);
        }

        static void endOfFrame(float fDelta)
        {
            foreach (KeyValuePair<Object, float> pair in listDestroy.ToArray())
            {
                listDestroy.Remove(pair);
                if (pair.Value - fDelta > 0f)
                {
                    listDestroy.Add(new KeyValuePair<Object, float>(pair.Key, pair.Value - fDelta));
                }
                else
                {
                    destroyNow(pair.Key);
                }
            }
            if (nSceneNext >= 0)
            {
                int nIndex = nSceneNext;
                nSceneNext = -1;
                loadScene(nIndex);
            }
        }

        internal static void destroyLater(Object obj, float fTime)
        {
            listDestroy.Add(new KeyValuePair<Object, float>(obj, fTime));
        }

        internal static void destroyNow(Object obj)
        {
            if (obj.bDestroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                bool bActive = go.activeInHierarchy;
                foreach (Transform child in go.transform.listChild.ToArray())
                {
                    destroyNow(child.gameObject);
                }
                foreach (Component c in go.listComponent.ToArray())
                {
                    destroyComponent(c, bActive);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.listChild.Remove(go.transform);
                }
                go.bDestroyed = true;
                listObject.Remove(go);
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                destroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.listComponent.Remove(c);
            }
            else
            {
                obj.bDestroyed = true;
            }
        }

        static void destroyComponent(Component c, bool bActive)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.bEnableCalled)
                {
                    mb.bEnableCalled = false;
                    call(mb, "OnDisable");
                }
                if (mb.bAwoken)
                {
                    call(mb, "OnDestroy");
                }
                listBehaviour.Remove(mb);
            }
            c.bDestroyed = true;
        }

        /// <summary>
        /// Brings the behaviours of an object (and its children) in line with its activation:
        /// Awake on first activation, OnEnable/OnDisable on changes. Held back while suspended.
        /// </summary>
        internal static void refresh(GameObject go, bool bChildren)
        {
            if (nSuspend > 0 || go.bDestroyed)
            {
                return;
            }
            bool bActive = go.activeInHierarchy;
            foreach (Component c in go.listComponent.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.bDestroyed)
                {
                    continue;
                }
                if (bActive && !mb.bAwoken)
                {
                    mb.bAwoken = true;
                    call(mb, "Awake");
                }
                bool bEnable = mb.bAwoken && !mb.bDestroyed && mb.enabled && go.activeInHierarchy;
                if (bEnable && !mb.bEnableCalled)
                {
                    mb.bEnableCalled = true;
                    call(mb, "OnEnable");
                }
                else if (!bEnable && mb.bEnableCalled)
                {
                    mb.bEnableCalled = false;
                    call(mb, "OnDisable");
                }
            }
            if (bChildren)
            {
                foreach (Transform child in go.transform.listChild.ToArray())
                {
                    refresh(child.gameObject, true);
                }
            }
        }

        internal static MethodInfo findMethod(Type type, string strMethod, bool bArgument)
        {
            string strKey = type.FullName + "." + strMethod + (bArgument ? "(1)" : "(0)");
            MethodInfo found;
            if (dicMethod.TryGetValue(strKey, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int nParams = method.GetParameters().Length;
                    if (method.Name == strMethod && (nParams == 0 || (bArgument && nParams == 1)))
                    {
                        if (found == null || nParams == (bArgument ? 1 : 0))
                        {
                            found = method;
                        }
                    }
                }
            }
            dicMethod[strKey] = found;
            return found;
        }

        internal static object invoke(object target, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As the Unity player does: the error is logged and the frame goes on.
                nExceptions++;
                Debug.Log("Exception: " + e.InnerException);
                return null;
            }
        }

        internal static object call(MonoBehaviour mb, string strMethod)
        {
            MethodInfo method = findMethod(mb.GetType(), strMethod, false);
            return method == null ? null : invoke(mb, method, null);
        }

        /// <summary>Calls OnApplicationQuit on every behaviour and ends the loop.</summary>
        internal static void quit()
        {
            foreach (MonoBehaviour mb in listBehaviour.ToArray())
            {
                if (!mb.bDestroyed)
                {
                    call(mb, "OnApplicationQuit");
                }
            }
            // Quitting only sets bQuit here, and no object is destroyed or gets OnDisable or
            // OnDestroy, unlike Unity, which tears the scene down after OnApplicationQuit.
            bQuit = true;
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            // Whatever the routine yields resumes it next frame.
            co.bDone = !routine.MoveNext();
            if (!co.bDone)
            {
                listCoroutine.Add(co);
            }
            return co;
        }

        static void advance(Coroutine co)
        {
            if (co.bDone || co.owner.bDestroyed || !co.owner.gameObject.activeInHierarchy)
            {
                co.bDone = true;
                listCoroutine.Remove(co);
                return;
            }
            // A yielded WaitForSeconds or nested routine is not waited on here, unlike Unity,
            // which holds the routine until that wait or routine completes.
            co.bDone = !co.routine.MoveNext();
            if (co.bDone)
            {
                listCoroutine.Remove(co);
            }
        }
    }
}
