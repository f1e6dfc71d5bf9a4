// Stand-in for Unity's built-in components and assets: camera, physics with sphere colliders,
// rigidbody, character controller, animation, sound, UI and the navigation agent. Nothing is
// drawn or heard; physics is the raycast alone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }
    public class Texture2D : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        /// <summary>From the camera through the viewport point, with a vertical field of view.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * t * Screen.width / Screen.height, (position.y - 0.5f) * 2 * t, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /// <summary>The nearest active sphere collider ahead of the ray; one the ray starts in is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (Component c in Host.ActiveComponents())
            {
                if (!(c is SphereCollider sphere)) continue;
                Vector3 oc = ray.origin - (sphere.transform.position + sphere.transform.rotation * sphere.center);
                float b = Vector3.Dot(oc, ray.direction);
                float inside = Vector3.Dot(oc, oc) - sphere.radius * sphere.radius;
                float disc = b * b - inside;
                float t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
                if (inside > 0 && disc >= 0 && t >= 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.transform = sphere.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool freezeRotation;
    }

    /// <summary>Moves its transform; there are no collisions.</summary>
    public class CharacterController : Component
    {
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Host.Log(gameObject.name + ": animator trigger " + name); }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        /// <summary>Host part: the clip last cross-faded to.</summary>
        public string nowPlaying;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public void CrossFade(string animation) { nowPlaying = animation; }

        internal override void Reset() { states = new Dictionary<string, AnimationState>(); }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Host.Log("sound: " + clip.name); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination each frame, unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        bool stopped, hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
            set { target = value; hasDestination = true; }
        }

        public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

        public void Stop() { stopped = true; }
        public void Stop(bool stopUpdates) { stopped = true; }
        public void Resume() { stopped = false; }

        internal void Step()
        {
            float left = remainingDistance, step = speed * Time.deltaTime;
            if (stopped || left == 0) return;
            transform.position = left <= step ? target : transform.position + (target - transform.position) * (step / left);
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>The scripts name this namespace and use nothing from it; a namespace needs a type to be seen.</summary>
    internal static class Placeholder { }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The ad service's stand-in is this empty namespace; a namespace needs a type to be seen.</summary>
    internal static class Placeholder { }
}
