// Stands in for the Unity engine's assets and plain components: audio, Animator, ParticleSystem,
// renderers, sprites, text assets and colliders. Nothing is drawn or heard: they keep state and time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float fLength;

        public AudioClip(string strName, float fLength)
        {
            name = strName;
            this.fLength = fLength;
        }

        public float length
        {
            get { return fLength; }
        }
    }

    /// <summary>
    /// Plays for the clip's length (isPlaying until then); keeps the last clip played, one-shots too.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        private float fEnd = -1f;
        private bool bLoopPlaying;

        /// <summary>The last clip played or played as a one-shot.</summary>
        public AudioClip clipLast;

        public bool isPlaying
        {
            get { return bLoopPlaying || Time.time < fEnd; }
        }

        public void Play()
        {
            if (clip != null)
            {
                clipLast = clip;
                fEnd = Time.time + clip.length;
                bLoopPlaying = loop;
            }
        }

        public void Stop()
        {
            fEnd = -1f;
            bLoopPlaying = false;
        }

        public void PlayOneShot(AudioClip clipShot, float fVolume = 1f)
        {
            clipLast = clipShot;
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public float fStateLength = 1f;
        public string strState = "";

        public void Play(string strStateName)
        {
            strState = strStateName;
        }

        /// <summary>
        /// Stores the trigger name as the state name; in Unity a trigger is a parameter that
        /// changes state only through a transition.
        /// </summary>
        public void SetTrigger(string strTrigger)
        {
            strState = strTrigger;
        }

        /// <summary>
        /// The layer is ignored, and the length is whatever fStateLength holds, 1 by default.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int nLayer)
        {
            return new AnimatorStateInfo { length = fStateLength };
        }
    }

    /// <summary>Alive for its duration from the time it is made.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        private float fStart;

        internal override void onAttach()
        {
            fStart = Time.time;
        }

        public bool isPlaying
        {
            get { return Time.time - fStart < duration; }
        }

        public bool IsAlive()
        {
            return isPlaying;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string strName)
        {
            name = strName;
        }
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] arrMaterial = { new Material() };

        /// <summary>
        /// Returns the shared array itself; Unity's materials getter returns a new array of
        /// instanced materials.
        /// </summary>
        public Material[] materials
        {
            get { return arrMaterial; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class TextAsset : Object
    {
        [SerializeField] private string strText;

        public TextAsset(string strText)
        {
            this.strText = strText;
        }

        public override string ToString()
        {
            return strText;
        }
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
