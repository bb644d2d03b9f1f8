// Stand-in for Unity's assets: Resources (prefab builders, JSON configs, PNG images), Texture2D with real pixels, Sprite, AudioClip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    public static class Resources {
        static readonly Dictionary<string, Func<GameObject>> _prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(Type, string), Object> _cache = new Dictionary<(Type, string), Object>();
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void RegisterPrefab(string path, Func<GameObject> build) {
            _prefabs[path] = build;
            _cache.Remove((typeof(GameObject), path));
        }
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type) {
            if (_cache.TryGetValue((type, path), out var cached) && cached) return cached;
            var o = LoadNew(path, type);
            if (o != null) _cache[(type, path)] = o;
            return o;
        }
        internal static void Reset() => _cache.Clear();

        static Object LoadNew(string path, Type type) {
            var name = Path.GetFileName(path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
                if (!_prefabs.TryGetValue(path, out var build)) return null;
                var go = PlayerLoop.Build(build, true);
                go._builder = build;
                go.name = name;
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            var file = Path.Combine(Root, path);
            if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite)) {
                if (!File.Exists(file + ".png")) return null;
                var tex = new Texture2D(0, 0) { name = name };
                tex.LoadImage(File.ReadAllBytes(file + ".png"));
                if (type != typeof(Sprite)) return tex;
                // Any PNG loads as a Sprite of the whole image with a centred pivot, while Unity
                // loads a Sprite only from a texture imported as a sprite.
                var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }
            // Other types come from a JSON file populated field by field, where Unity loads an
            // imported asset.
            if (!File.Exists(file + ".json")) return null;
            var obj = New(type);
            obj.name = name;
            JsonConvert.PopulateObject(File.ReadAllText(file + ".json"), obj, Settings);
            return Fill(obj);
        }
        static Object New(Type type) => typeof(ScriptableObject).IsAssignableFrom(type)
            ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);

        /// <summary>
        /// Unlike Unity, readonly fields are included and written on load, field types are not
        /// checked for being serializable, and [JsonProperty] also marks a field as serialized.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type) {
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(JsonPropertyAttribute))))
                        yield return f;
        }
        // Unity's serializer never leaves a serialized string, array, list or [Serializable] class field null.
        internal static T Fill<T>(T obj, int depth = 0) {
            foreach (var f in SerializedFields(obj.GetType())) {
                var t = f.FieldType;
                if (f.GetValue(obj) != null || depth > 7) continue;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(obj, Fill(Activator.CreateInstance(t), depth + 1));
            }
            return obj;
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings {
            ContractResolver = new FieldResolver(),
            Converters = { new ColorConverter(), new AssetConverter() }
        };

        sealed class FieldResolver : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type type) => SerializedFields(type).Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
                var p = base.CreateProperty(member, memberSerialization);
                p.Writable = p.Readable = true;
                return p;
            }
        }

        sealed class ColorConverter : JsonConverter {
            public override bool CanWrite => false;
            public override bool CanConvert(Type t) => t == typeof(Color);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer) {
                var token = JToken.Load(reader);
                if (token.Type == JTokenType.String) {
                    var hex = ((string)token).TrimStart('#');
                    if (hex.Length != 6 && hex.Length != 8) throw new JsonSerializationException($"Colour '{token}' is not #RRGGBB or #RRGGBBAA");
                    float Byte(int i) => Convert.ToInt32(hex.Substring(i, 2), 16) / 255f;
                    return new Color(Byte(0), Byte(2), Byte(4), hex.Length == 8 ? Byte(6) : 1f);
                }
                if (token is JArray arr) return new Color((float)arr[0], (float)arr[1], (float)arr[2], arr.Count > 3 ? (float)arr[3] : 1f);
                return new Color((float?)token["r"] ?? 0, (float?)token["g"] ?? 0, (float?)token["b"] ?? 0, (float?)token["a"] ?? 1);
            }
        }

        sealed class AssetConverter : JsonConverter {
            public override bool CanWrite => false;
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer) {
                if (reader.TokenType == JsonToken.Null) return null;
                // A string names a Resources path to load, and a missing asset throws, while Unity
                // refers to assets by GUID and a missing reference reads as null.
                if (reader.TokenType == JsonToken.String) {
                    var path = (string)reader.Value;
                    return Load(path, t) ?? throw new JsonSerializationException($"Resources: no {t.Name} at '{path}'");
                }
                var obj = New(t);
                serializer.Populate(reader, obj);
                return Fill(obj);
            }
        }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Texture : Object {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture {
        Color32[] _pixels = new Color32[0];
        public Texture2D(int width, int height) { Resize(width, height); }

        void Resize(int w, int h) {
            width = w;
            height = h;
            _pixels = new Color32[w * h];
        }
        int Wrap(int v, int size) => wrapMode == TextureWrapMode.Clamp ? Math.Max(0, Math.Min(size - 1, v)) : ((v % size) + size) % size;
        public Color GetPixel(int x, int y) => width == 0 || height == 0 ? Color.clear : (Color)_pixels[Wrap(y, height) * width + Wrap(x, width)];
        public void SetPixel(int x, int y, Color color) {
            if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color;
        }
        public Color32[] GetPixels32() => (Color32[])_pixels.Clone();
        public void SetPixels(Color[] colors) => SetPixels32(colors.Select(c => (Color32)c).ToArray());
        public void SetPixels32(Color32[] colors) => SetPixels32(0, 0, width, height, colors);
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors) {
            if (colors.Length < blockWidth * blockHeight || x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("SetPixels32 called with invalid number of pixels or an area outside the texture");
            for (var j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, _pixels, (y + j) * width + x, blockWidth);
        }
        /// <summary>
        /// Does nothing here because pixels live only in memory, while Unity's Apply uploads them
        /// to the GPU and can drop the readable copy.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        public bool LoadImage(byte[] data) {
            StbImageSharp.ImageResult img;
            try {
                img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            } catch (Exception) {
                return false;
            }
            Resize(img.Width, img.Height);
            for (var row = 0; row < height; row++)
                for (var x = 0; x < width; x++) {
                    var i = (row * width + x) * 4;
                    _pixels[(height - 1 - row) * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
                }
            return true;
        }
        public byte[] EncodeToPNG() {
            var data = new byte[width * height * 4];
            for (var row = 0; row < height; row++)
                for (var x = 0; x < width; x++) {
                    var p = _pixels[(height - 1 - row) * width + x];
                    var i = (row * width + x) * 4;
                    data[i] = p.r; data[i + 1] = p.g; data[i + 2] = p.b; data[i + 3] = p.a;
                }
            using var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }

    public sealed class Sprite : Object {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        /// <summary>
        /// pixelsPerUnit is ignored here, while Unity uses it to size the sprite in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
    }

    /// <summary>
    /// Holds only a length and a frequency read from JSON, with no sample data or channels, unlike
    /// Unity's AudioClip.
    /// </summary>
    public sealed class AudioClip : Object {
        [JsonProperty("length")] float _length;
        [JsonProperty("frequency")] int _frequency = 44100;
        AudioClip() { }
        public float length => _length;
        public int frequency => _frequency;
    }
}
