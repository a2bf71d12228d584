// Stand-in for the Unity engine: materials, textures, sprites and the animator, plain. Nothing is
// drawn: the screen and the webcam give blank frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// The format and mip chain flag are ignored here; every texture keeps plain Color pixels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public void SetPixels(Color[] colors)
        {
            // Any array length is taken here, unlike Unity, which rejects an array whose size does
            // not match the texture.
            pixels = (Color[])colors.Clone();
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        /// <summary>Copies a part of the screen, which is a blank frame, to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
            {
                for (int x = 0; x < (int)source.width && destX + x < width; x++) pixels[(destY + y) * width + destX + x] = Color.black;
            }
        }

        /// <summary>Uploads to the graphics card in Unity; nothing to do here.</summary>
        public void Apply()
        {
        }
    }

    /// <summary>A camera device that gives blank frames of a fixed size.</summary>
    public class WebCamTexture : Texture
    {
        public WebCamTexture()
        {
            width = 640;
            height = 480;
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public Color[] GetPixels()
        {
            var frame = new Color[width * height];
            for (int i = 0; i < frame.Length; i++) frame[i] = Color.black;
            return frame;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0f, 0f, 0f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            // Any name is stored here, while Unity's Animator only knows the parameters of its
            // controller and warns on others.
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }
}
