// Stand-in for what Unity draws (Sprite, Texture2D, SpriteRenderer, TextMesh, Camera, Animation) and for
// TextAsset: plain holders of the values the scripts set and read. Nothing is rendered; the game ships
// no art, so a texture is a blank placeholder of a size.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public float pixelsPerUnit = 100;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

        /// <summary>There is no screen: screen coordinates are world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public string playing;
        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation)) return false;
            playing = animation;
            return true;
        }
    }
}
