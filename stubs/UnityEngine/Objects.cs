// Stand-in for the game engine's objects and components: GameObject, Component, Behaviour,
// MonoBehaviour, Transform, and the sprite, animation, audio and 2D physics components.
using System.Collections;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.loading && was != activeInHierarchy)
            {
                if (value) Engine.Activate(this);
                else Engine.Deactivate(this);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        /// <summary>
        /// Compares the whole name, unlike Unity, which treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// An undefined tag gives null here and an empty array below, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Position is kept relative to the parent, so children move with it.
        public Vector3 position
        {
            // Parent scale and rotation are not applied, unlike Unity's world position.
            get
            {
                if (parentTransform == null) return local;
                Vector3 p = parentTransform.position;
                return new Vector3(p.x + local.x, p.y + local.y, p.z + local.z);
            }
            set
            {
                Vector3 p = parentTransform == null ? new Vector3() : parentTransform.position;
                local = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Sprite
    {
        public string name;
    }

    public class AudioClip
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Component
    {
        public string lastTrigger;

        /// <summary>
        /// Only remembers the name, unlike Unity, which sets the trigger on the animator's state
        /// machine.
        /// </summary>
        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool played;

        /// <summary>
        /// Only records the call and ignores the delay, unlike Unity, which plays the clip after
        /// that many samples.
        /// </summary>
        public void Play(ulong delay)
        {
            played = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Every collider is a circle of this radius times the x scale of its object and parents.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider2D : Collider2D
    {
    }
}
