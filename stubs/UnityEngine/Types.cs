// Stand-in for the Unity engine's value types, maths, attributes and components (camera,
// animation, audio) as far as the game's scripts call them. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>Placeholder: declared by the scripts, never cast.</summary>
    public struct Ray
    {
    }

    /// <summary>Placeholder: declared by the scripts, never filled.</summary>
    public struct RaycastHit
    {
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => _random.Next(min, max);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    /// <summary>An orthographic camera whose view is orthographicSize high on each side of it.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            // Only the camera's position is used; Unity also applies the camera's rotation.
            Vector3 eye = transform.position;
            return new Vector3((position.x - Screen.width * 0.5f) * unit + eye.x, (position.y - Screen.height * 0.5f) * unit + eye.y, position.z + eye.z);
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public float normalizedTime { get; set; }
        public float length { get; }
        public WrapMode wrapMode { get; set; }

        internal AnimationState(AnimationClip clip)
        {
            length = clip.length;
            wrapMode = clip.wrapMode;
        }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        private string _playing;

        public AnimationClip clip { get; set; }

        public AnimationState this[string name] => _states[name];

        public void AddClip(AnimationClip clip, string newName)
        {
            _states[newName] = new AnimationState(clip);
        }

        public bool Play()
        {
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            _playing = _states.ContainsKey(animation) ? animation : null;
            return null != _playing;
        }

        /// <summary>
        /// A played state stays playing until Stop or another Play, and normalizedTime never
        /// advances in this stub; in Unity a Once clip stops at its end.
        /// </summary>
        public bool IsPlaying(string name)
        {
            return name == _playing;
        }

        public void Stop()
        {
            _playing = null;
        }

        /// <summary>
        /// Applies the states' times to the animated objects; the stand-in has none to move.
        /// </summary>
        public void Sample()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            // The stub logs the clip's name instead of playing it, and only when not muted.
            if (!mute)
                Debug.Log("Sound: " + clip.name);
        }
    }
}
