// Stands in for the Unity engine's Component, Behaviour, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        internal virtual void onAttach()
        {
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return mGameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool bEnabled = true;

        public bool enabled
        {
            get { return bEnabled; }
            set
            {
                if (bEnabled != value)
                {
                    bEnabled = value;
                    Player.refresh(gameObject, false);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return bEnabled && gameObject.activeInHierarchy; }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool bDone;
    }

    public class WaitForEndOfFrame
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool bAwoken;
        internal bool bEnableCalled;
        internal bool bStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.startCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Translation-only hierarchy: position is the parent's position plus localPosition.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 vecLocalPosition;
        private Vector3 vecLocalScale = Vector3.one;
        private Quaternion mRotation = Quaternion.identity;
        private Transform mParent;
        internal List<Transform> listChild = new List<Transform>();

        public Vector3 localPosition
        {
            get { return vecLocalPosition; }
            set { vecLocalPosition = value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? vecLocalPosition : mParent.position + vecLocalPosition; }
            set { vecLocalPosition = mParent == null ? value : value - mParent.position; }
        }

        public Vector3 localScale
        {
            get { return vecLocalScale; }
            set { vecLocalScale = value; }
        }

        /// <summary>
        /// The same field as localRotation, so the parents' rotations are never combined in;
        /// Unity's rotation is the world rotation.
        /// </summary>
        public Quaternion rotation
        {
            get { return mRotation; }
            set { mRotation = value; }
        }

        public Quaternion localRotation
        {
            get { return mRotation; }
            set { mRotation = value; }
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        public void SetParent(Transform newParent, bool bWorldPositionStays = true)
        {
            // Only the world position is kept when bWorldPositionStays is true; Unity also keeps
            // the world rotation and scale.
            Vector3 vecWorld = position;
            if (mParent != null)
            {
                mParent.listChild.Remove(this);
            }
            mParent = newParent;
            if (mParent != null)
            {
                mParent.listChild.Add(this);
            }
            if (bWorldPositionStays)
            {
                position = vecWorld;
            }
            Player.refresh(gameObject, true);
        }

        public int childCount
        {
            get { return listChild.Count; }
        }

        public Transform GetChild(int nIndex)
        {
            return listChild[nIndex];
        }

        /// <summary>
        /// Matches direct children by exact name only; Unity's Transform.Find also takes a path
        /// such as "Arm/Hand".
        /// </summary>
        public Transform Find(string strName)
        {
            foreach (Transform child in listChild)
            {
                if (child.gameObject.name == strName)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds straight to localPosition and ignores rotation; Unity's default Space.Self moves
        /// along the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 vecMove)
        {
            vecLocalPosition += vecMove;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }
}
