// Stand-in for UnityEngine's built-in components and assets: Camera (a plain projection), Rigidbody
// (velocity from impulses, no integration), HingeJoint, LineRenderer, Renderer, SpriteRenderer,
// Animator, AudioSource, AudioClip, colliders, Physics gravity and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main => Engine.MainCamera();

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographic ? orthographicSize : p.z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(0.5f + p.x / (2f * halfHeight * aspect), 0.5f + p.y / (2f * halfHeight), p.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    /// <summary>
    /// Fixed at 1920 by 1080, unlike Unity, which reports the real window size.
    /// </summary>
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum ForceMode { Impulse }

    /// <summary>
    /// Forces only change velocity and nothing moves the body, unlike Unity, where the physics step
    /// moves a non-kinematic body by its velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity, angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;

        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.rotation * force, mode);

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode) => angularVelocity += transform.rotation * new Vector3(x, y, z) / mass;

        public bool IsSleeping() => isKinematic || velocity.magnitude == 0f;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
    }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public class HingeJoint : Component
    {
        public JointSpring spring;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();

        /// <summary>
        /// Grows the list to fit any index, unlike Unity, which reports an out-of-bounds error when
        /// index is not below positionCount.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    // A source plays while a clip of its length runs, in real time.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        float until;

        public bool isPlaying => Engine.realTime < until;

        public void Play()
        {
            if (clip == null) return;
            until = Engine.realTime + clip.length;
            Engine.Print("play: " + clip.name);
        }

        public void PlayOneShot(AudioClip shot, float volumeScale = 1f)
        {
            if (shot == null) return;
            until = MathF.Max(until, Engine.realTime + shot.length);
            Engine.Print("sound: " + shot.name);
        }

        public void Stop() => until = 0f;

        /// <summary>
        /// Same as Stop here; Unity keeps the playback position so UnPause can resume.
        /// </summary>
        public void Pause() => until = 0f;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
