// Stand-in for the Unity engine (not Unity's code): camera, sprites, animator, audio and gizmos. Nothing is drawn or played here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, 1920 x 1080 pixels for 10 world units of height, centred on its position.
    public class Camera : Component
    {
        const float Width = 1920, Height = 1080, PixelsPerUnit = Height / 10;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray(new Vector3(transform.position.x + (pos.x - Width / 2) / PixelsPerUnit, transform.position.y + (pos.y - Height / 2) / PixelsPerUnit, transform.position.z), new Vector3(0, 0, 1));
        public Vector3 WorldToScreenPoint(Vector3 pos) =>
            new Vector3((pos.x - transform.position.x) * PixelsPerUnit + Width / 2, (pos.y - transform.position.y) * PixelsPerUnit + Height / 2, pos.z - transform.position.z);
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Bool parameters and triggers by name, and one clip event: once the bool eventState has stood true
    // for eventTime seconds, eventFunction is called on the object's components (as a death clip's event would).
    public class Animator : Component
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public string eventState, eventFunction;
        public float eventTime;
        float eventTimer;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;

        void Update()
        {
            if (eventState == null || !GetBool(eventState) || eventTimer >= eventTime) return;
            eventTimer += Time.deltaTime;
            if (eventTimer >= eventTime)
                foreach (var c in gameObject.components.ToArray()) Engine.Send(c, eventFunction);
        }
    }

    public struct AnimatorStateInfo { }

    // No animation state machine runs here: a behaviour's callbacks are never called.
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object { }

    // No sound device: the source keeps its state only.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    // Moves the main camera to its Follow target's x and y after the frame's updates.
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow, LookAt;

        void LateUpdate()
        {
            var camera = Camera.main;
            if (Follow != null && camera != null)
                camera.transform.position = new Vector3(Follow.position.x, Follow.position.y, camera.transform.position.z);
        }
    }
}
