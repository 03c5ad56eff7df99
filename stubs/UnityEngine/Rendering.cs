// Stand-in for Unity's rendering types (UnityEngine): cameras, renderers, materials and textures keep their state; nothing is drawn.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Finds the camera by the object name Main Camera, whereas Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.Find("Main Camera").GetComponent<Camera>();
        public Color backgroundColor;
        public float orthographicSize = 5;
        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// Draws nothing, so targetTexture never receives an image.
        /// </summary>
        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public abstract class Renderer : Component
    {
        Material mat;
        public bool enabled = true;

        public Material material
        {
            get
            {
                if (mat?.owner != this) mat = mat == null ? new Material { owner = this } : new Material(mat) { owner = this };
                return mat;
            }
        }

        /// <summary>
        /// Returns the renderer's own copy, the same object as material, whereas Unity's
        /// sharedMaterial is the shared asset and reading it makes no copy.
        /// </summary>
        public Material sharedMaterial => material;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public void Clear() { } }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new();
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public bool useWorldSpace = true;
        public float startWidth = 1, endWidth = 1;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh { get; set; } }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new();
        internal Renderer owner;
        internal Material() { }
        internal Material(Material source) { props = new(source.props); mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out object c) ? (Color)c : Color.white;
        public void SetFloat(string name, float value) => props[name] = value;
        public void SetTexture(string name, Texture value) => props[name] = value;
    }

    public abstract class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 = 5 }
    public enum RenderTextureFormat { Default = 7 }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        Texture2D() : this(1, 1, TextureFormat.ARGB32, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        int At(int x, int y) => Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
        public Color GetPixel(int x, int y) => pixels[At(x, y)];
        public void SetPixel(int x, int y, Color color) => pixels[At(x, y)] = color;
        public void Apply() { }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            MemoryStream data = new MemoryStream(), png = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal))
                for (int y = tex.height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color c = tex.GetPixel(x, y);
                        foreach (float v in new[] { c.r, c.g, c.b, c.a }) z.WriteByte((byte)MathF.Round(Math.Clamp(v, 0, 1) * 255));
                    }
                }
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, tex.width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), tex.height);
            header[8] = 8;
            header[9] = 6;
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            byte[] b = new byte[body.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(b, body.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            body.CopyTo(b, 8);
            uint crc = ~0u;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
            s.Write(b);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Allocates nothing and always returns true.
        /// </summary>
        public bool Create() => true;
        public void Release() { }
    }

    public class Sprite : Object { Sprite() { } }
}
