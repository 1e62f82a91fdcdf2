// Stand-in for the Unity engine: navigation agent, animator, particles, sound and camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Walks its object straight toward the destination at speed, facing the way it goes.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        public float remainingDistance;
        Vector3 destination;
        bool hasPath;

        /// <summary>
        /// This always returns true and heads straight for the target. Unity's agent plans a route
        /// over the navigation mesh and returns false when the destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            remainingDistance = Way().magnitude;
            return true;
        }

        Vector3 Way()
        {
            Vector3 way = destination - transform.position;
            way.y = 0;
            return way;
        }

        internal override void Tick()
        {
            velocity = Vector3.zero;
            Vector3 way = Way();
            if (!enabled || speed <= 0 || !hasPath || way.magnitude == 0) return;
            velocity = way.normalized * speed;
            transform.rotation = Quaternion.LookRotation(way);
            transform.position += way.normalized * Math.Min(speed * Time.deltaTime, way.magnitude);
            remainingDistance = Way().magnitude;
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    /// <summary>
    /// Keeps what the scripts set in values. Each clip calls its method on the object's scripts
    /// every interval while its bool parameter is true and its layer weighs more than zero.
    /// </summary>
    public class Animator : Behaviour
    {
        public struct Clip
        {
            public int layer;
            public string parameter, method;
            public float interval;
        }

        public Clip[] clips = new Clip[0];
        [NonSerialized] public Dictionary<string, object> values = new Dictionary<string, object>();
        float[] timers;

        public void SetFloat(string name, float value) { values[name] = value; }
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once; Unity eases the
        /// parameter toward it over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { values[name] = value; }
        public void SetBool(string name, bool value) { values[name] = value; }
        /// <summary>
        /// The trigger stays true until something sets it otherwise; in Unity a trigger resets once
        /// a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { values[name] = true; }
        public void SetLayerWeight(int layerIndex, float weight) { values["Layer" + layerIndex] = weight; }
        public void SetLookAtWeight(float weight) { values["LookAtWeight"] = weight; }
        public void SetLookAtPosition(Vector3 position) { values["LookAtPosition"] = position; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { values["IKPositionWeight" + goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { values["IKRotationWeight" + goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { values["IKPosition" + goal] = position; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { values["IKRotation" + goal] = rotation; }

        internal override void Tick()
        {
            if (!enabled) return;
            timers = timers ?? new float[clips.Length];
            for (int i = 0; i < clips.Length; i++)
            {
                bool playing = values.TryGetValue(clips[i].parameter, out object on) && (bool)on
                    && (!values.TryGetValue("Layer" + clips[i].layer, out object weight) || (float)weight > 0);
                timers[i] = playing ? timers[i] + Time.deltaTime : 0;
                if (playing && timers[i] >= clips[i].interval)
                {
                    timers[i] -= clips[i].interval;
                    gameObject.Message(clips[i].method);
                }
            }
            gameObject.Message("OnAnimatorIK", 0);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>
        /// The aspect is fixed at 16:9; Unity uses the camera's current aspect.
        /// </summary>
        const float aspect = 16f / 9f;

        /// <summary>A point at depth z through the viewport point x, y (0 to 1 across the view).</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float half = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            return transform.position + transform.rotation * new Vector3((position.x - 0.5f) * 2 * half * aspect, (position.y - 0.5f) * 2 * half, position.z);
        }
    }
}
