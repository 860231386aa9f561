// Stand-ins for the packages the game's scripts use beside the engine: Unity UI (Slider, Image),
// TextMesh Pro (TextMeshProUGUI), the post-processing stack (PostProcessVolume and its settings)
// and DOTween (DOMove, DORotateQuaternion, OnComplete). Only what the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    /// <summary>Prints "name: text" whenever its text changes, as a player would see it change.</summary>
    public class TextMeshProUGUI : Behaviour
    {
        string shown = "";

        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                Console.WriteLine($"{name}: {value}");
            }
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T>
    {
        public T value;

        public override string ToString() => value.ToString();
    }

    public class FloatParameter : ParameterOverride<float> { }
    public class Vector4Parameter : ParameterOverride<Vector4> { }

    public class PostProcessEffectSettings : ScriptableObject { }

    public class ColorGrading : PostProcessEffectSettings
    {
        public Vector4Parameter gamma = new Vector4Parameter();
        public FloatParameter contrast = new FloatParameter();
    }

    public class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter();
    }

    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new();

        /// <summary>The profile's settings of that kind, or null where it has none.</summary>
        public T GetSetting<T>() where T : PostProcessEffectSettings => settings.OfType<T>().FirstOrDefault();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            // A second settings object of a kind already in the profile is simply added, unlike
            // the post-processing stack, which throws when that effect type is already present.
            var added = new T { name = typeof(T).Name };
            settings.Add(added);
            return added;
        }
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Moves its target over its duration as frames pass, then calls OnComplete once.</summary>
    public class Tween
    {
        internal static readonly List<Tween> running = new();
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        TweenCallback onComplete;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in running.ToList())
            {
                tween.elapsed += deltaTime;
                bool done = tween.elapsed >= tween.duration - 0.0001f;
                // Progress is linear in elapsed time, unlike DOTween, whose default ease is
                // OutQuad.
                tween.apply(done ? 1f : tween.elapsed / tween.duration);
                if (done)
                {
                    running.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return new Tween(duration, progress => target.position = Vector3.Lerp(start, endValue, progress));
        }

        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = target.rotation;
            return new Tween(duration, progress => target.rotation = Quaternion.Lerp(start, endValue, progress));
        }
    }
}
