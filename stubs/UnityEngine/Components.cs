// Stand-in for the Unity engine: colliders, sound, effects, renderers, assets, gizmos, logging and
// the script attributes, written from what the game's scripts call. There is no sound or particle
// device here: a sound or an effect prints one line naming it. Not the engine's own code.
using System;
using System.Linq;

namespace UnityEngine {
    public class Collider2D : Behaviour {
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
    }

    /// <summary>
    /// Overlaps in the x-y plane, over the circle colliders of active objects whose layer is in the mask.
    /// </summary>
    public static class Physics2D {
        public static Collider2D OverlapPoint(Vector3 point, int layerMask) {
            return OverlapCircleAll(point, 0, layerMask).FirstOrDefault();
        }

        public static Collider2D OverlapCircle(Vector3 point, float radius, int layerMask) {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector3 point, float radius, int layerMask) {
            return Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && Flat(c.transform.position - point) <= radius + c.radius).ToArray();
        }

        static float Flat(Vector3 v) => new Vector3(v.x, v.y, 0).magnitude;
    }

    public class AudioClip : Object {
    }

    public class Texture : Object {
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component {
        public void Play() {
            Console.WriteLine("effect: " + name);
        }
    }

    public class SpriteRenderer : Component {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// The editor's drawing: nothing is drawn here.
    /// </summary>
    public static class Gizmos {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius) {
        }
    }

    public static class Debug {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) {
        }
    }
}

namespace UnityEngine.UI {
    /// <summary>
    /// Alpha fades over game time.
    /// </summary>
    public class Graphic : MonoBehaviour {
        float fromAlpha = 1, toAlpha = 1, duration;
        double fadeStart;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
            fromAlpha = GetAlpha();
            toAlpha = alpha;
            this.duration = duration;
            fadeStart = Time.now;
        }

        public float GetAlpha() {
            double done = duration <= 0 ? 1 : (Time.now - fadeStart) / duration;
            return done >= 1 ? toAlpha : fromAlpha + (toAlpha - fromAlpha) * (float)done;
        }
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Image : Graphic {
        public float fillAmount = 1;
    }
}
