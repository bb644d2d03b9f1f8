// Stand-in for Unity's built-in components: Camera, Canvas, CanvasGroup, renderers, ParticleSystem, AudioSource.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Camera.main falls back to the first active camera when none is tagged MainCamera, where
    /// Unity returns null; audio is only printed to the console and recorded in Played, never
    /// heard.
    /// </summary>
    public sealed class Camera : Behaviour {
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
        public static Camera main {
            get {
                var cameras = PlayerLoop.Objects.SelectMany(g => g.GetComponents<Camera>()).Where(c => c.isActiveAndEnabled).ToList();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Material : Object {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component {
        public Material material { get; set; }
    }

    public sealed class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class AudioSource : Behaviour {
        double _startedAt;
        bool _playing;
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => _playing && clip != null && (loop || AudioSettings.dspTime - _startedAt < clip.length);
        public void Play() {
            if (clip == null) return;
            _playing = true;
            _startedAt = AudioSettings.dspTime;
            Played.Add(clip);
            Print("Play " + clip.name);
        }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
            if (clip == null) Debug.LogError("PlayOneShot was called with a null AudioClip.");
            else { Played.Add(clip); Print("PlayOneShot " + clip.name); }
        }
        public void Stop() { _playing = false; Print("Stop " + clip?.name); }
        // What would be heard; a muted source prints nothing.
        void Print(string what) { if (!mute) System.Console.WriteLine("Audio: " + what); }
    }
}
