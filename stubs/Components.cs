// Stand-in for the Unity engine and Cinemachine, written from the scripts' calls: the components
// hold the state that the scripts set and read; no physics, navigation, animation, rendering or
// sound is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;

        /// <summary>Pushes the velocity away from the blast point, falling off to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            // The velocity changes at once in this stub, while Unity applies the force during its
            // physics step.
            var away = transform.position - explosionPosition;
            if (away.magnitude < explosionRadius)
                velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * Engine.step);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set here until SetBool clears it; in Unity a trigger is reset when a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        /// <summary>Reads a bool or whether a trigger is set.</summary>
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Playing lasts until Stop in this stub; in Unity a system that does not loop stops by
        /// itself when it ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
        public void SetColor(string name, Color value) => colors[name] = value;
        internal Material Copy() => new Material { colors = new Dictionary<string, Color>(colors) };
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material() };
        bool own;

        /// <summary>As in Unity, the first read gives this renderer its own copies.</summary>
        public Material[] materials
        {
            get
            {
                if (!own) shared = Array.ConvertAll(shared, m => m.Copy());
                own = true;
                return shared;
            }
        }

        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class ScriptableObject { }

    public class Texture2D { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float stoppingDistance;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            // Only stores the target here; a Unity agent also plans a path and moves along it.
            destination = target;
            return true;
        }
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.Component
    {
        readonly List<object> parts = new List<object>();

        /// <summary>Host side: adds a pipeline component such as the noise.</summary>
        public T AddCinemachineComponent<T>() where T : new()
        {
            var part = new T();
            parts.Add(part);
            return part;
        }

        public T GetCinemachineComponent<T>() => parts.OfType<T>().FirstOrDefault();
    }

    public class CinemachineBasicMultiChannelPerlin
    {
        public float m_AmplitudeGain, m_FrequencyGain;
    }
}
