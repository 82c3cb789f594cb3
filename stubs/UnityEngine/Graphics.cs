// A stand-in for the Unity engine: screen texts and textures, immediate GUI, lights, materials and
// sound. It renders nothing: the host lists what the screen shows, and sounds are console lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// GUI.Box and GUI.DrawTexture only add a line to the host's listing, and AudioSource.Play and
    /// PlayOneShot print the source's name instead of sounding a clip. Unity, by contrast, draws on
    /// screen and plays the sound.
    /// </summary>
    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

    public class GUIText : Behaviour
    {
        public string text = "";
        public TextAnchor anchor;
        public Vector2 pixelOffset;
        public Color color = Color.white;
        public int fontSize;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.white;
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) => Host._drawn.Add($"box \"{text}\" at {position}");

        public static void DrawTexture(Rect position, Texture image) => Host._drawn.Add($"draw {image?.name} at {position}");
    }

    public class GUIStyle { }

    // Art is a blank placeholder: a texture is only its name.
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound: " + name);

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"sound: {name} {Mathf.Text(volumeScale)}");
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color) => _colors[propertyName] = color;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        float _targetAlpha = 1;
        float _alphaPerSecond;

        public Transform rectTransform => transform;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            _targetAlpha = alpha;
            _alphaPerSecond = Math.Abs(color.a - alpha) / duration;
        }

        void Update() => color.a = Mathf.MoveTowards(color.a, _targetAlpha, _alphaPerSecond * Time.deltaTime);
    }
}
