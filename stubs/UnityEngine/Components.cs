// Stand-in for the Unity engine (not the engine itself): components that only keep state, since
// there is no renderer, physics engine or audio here, and the screen, screenshot and shader globals.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Only integrates its forces (mass 1) in the frame loop: there are no collisions.</summary>
    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity;

        public void AddForce(Vector3 f) => force += f;

        internal void Integrate(float deltaTime)
        {
            velocity += force * deltaTime;
            transform.position += velocity * deltaTime;
            force = Vector3.zero;
        }
    }

    /// <summary>Move adds the motion to the position: there are no collisions.</summary>
    public class CharacterController : Component
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    /// <summary>Keeps the states played and the parameters set, so they can be read back.</summary>
    public class Animator : Component
    {
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void Play(string stateName) => Play(stateName, 0);
        public void Play(string stateName, int layer) => states[layer] = stateName;
        public void SetInteger(string name, int value) => integers[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);

        public string GetState(int layer) => states.TryGetValue(layer, out string state) ? state : null;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
        public bool IsTriggerSet(string name) => triggers.Contains(name);
    }

    public class AudioClip : Object
    {
    }

    /// <summary>No sound: it keeps its clip and whether it plays.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        /// <summary>The first Camera on an active object tagged "MainCamera".</summary>
        public static Camera main =>
            Engine.Tagged("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Material : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public Vector4[] tangents;
        public int[] triangles;

        /// <summary>Nothing here reads normals.</summary>
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material[] materials;
    }

    /// <summary>There is no scene view: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Shader
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        static readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public static void SetGlobalFloat(string name, float value) => floats[name] = value;
        public static float GetGlobalFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        public static void SetGlobalVector(string name, Vector4 value) => vectors[name] = value;
        public static Vector4 GetGlobalVector(string name) => vectors.TryGetValue(name, out Vector4 value) ? value : default;
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 480;
    }

    public static class ScreenCapture
    {
        /// <summary>There is no renderer: writes a blank (black) PNG of the screen's size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int width = Screen.width * superSize, height = Screen.height * superSize;
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                z.Write(new byte[(width * 3 + 1) * height]);
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            using FileStream file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(file, "IHDR", header);
            WriteChunk(file, "IDAT", pixels.ToArray());
            WriteChunk(file, "IEND", new byte[0]);
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] chunk = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            stream.Write(number);
            stream.Write(chunk);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in chunk)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            stream.Write(number);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1f;
    }
}
