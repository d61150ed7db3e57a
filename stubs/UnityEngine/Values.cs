// Stand-in for the Unity engine's value types and utilities: Vector3, Quaternion, Color, Random,
// Mathf, HeaderAttribute, PlayerPrefs (kept in a file of the working folder) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Quaternion holds no components in this stub, so identity is a default struct with
        /// nothing in it. Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        /// <summary>
        /// Color has no channels in this stub. Unity's black is (0, 0, 0, 1).
        /// </summary>
        public static Color black => new Color();
    }

    public static class Random
    {
        // The host may set its own source.
        public static System.Random source = new System.Random();

        public static int Range(int min, int max) => source.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3((float)source.NextDouble() * 2 - 1, (float)source.NextDouble() * 2 - 1, (float)source.NextDouble() * 2 - 1);
                    if (Vector3.Distance(v, new Vector3()) <= 1) return v;
                }
            }
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here. Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    // Kept in memory, read from PlayerPrefs.json at first use and written back by Save.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.json";
        static Dictionary<string, JsonElement> prefs;

        static Dictionary<string, JsonElement> Prefs => prefs = prefs
            ?? (System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JsonElement>());

        static T Get<T>(string key, T defaultValue, JsonValueKind kind) =>
            Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == kind ? e.Deserialize<T>() : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue, JsonValueKind.Number);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue, JsonValueKind.String);
        public static void SetInt(string key, int value) => Prefs[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => Prefs[key] = JsonSerializer.SerializeToElement(value);
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));

        // For the host: every saved key with its value.
        public static string Describe() => string.Join(Environment.NewLine, Prefs.OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With System.Text.Json, this stub also writes and reads public properties. Unity's
        /// JsonUtility handles serializable fields only.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new InstanceID() } };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        // As in Unity, a texture is written as its instance ID, which names it only in the run that
        // gave it out: an ID of another run is read as no texture.
        class InstanceID : JsonConverter<Texture>
        {
            static readonly List<Texture> given = new List<Texture>();

            public override Texture Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions o)
            {
                int id = JsonSerializer.Deserialize<Dictionary<string, int>>(ref reader)["instanceID"];
                return id > 0 && id <= given.Count ? given[id - 1] : null;
            }

            public override void Write(Utf8JsonWriter writer, Texture value, JsonSerializerOptions o)
            {
                if (!given.Contains(value)) given.Add(value);
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", given.IndexOf(value) + 1);
                writer.WriteEndObject();
            }
        }
    }
}
