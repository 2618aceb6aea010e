// Stand-in for the Unity engine: web requests over HttpClient, JsonUtility, PlayerPrefs, Resources and blank assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient http = new(new HttpClientHandler { ServerCertificateCustomValidationCallback = (m, c, ch, e) => e == 0 || m.RequestUri.IsLoopback }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> sent = new();
        Dictionary<string, string> got = new(StringComparer.OrdinalIgnoreCase);
        Task<(long, string, Dictionary<string, string>, byte[])> task;
        UnityWebRequestAsyncOperation op;
        readonly string url, method;
        public int timeout;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) => new(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Post(string uri, WWWForm formData) => new(uri, "POST")
        {
            downloadHandler = new DownloadHandlerBuffer(),
            uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(formData.body.ToString())) { contentType = "application/x-www-form-urlencoded" }
        };

        public void SetRequestHeader(string name, string value) => sent[name] = value;
        public string GetResponseHeader(string name) => got.TryGetValue(name, out var v) ? v : null;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A timeout of 0 or less becomes 60 seconds in this stub, whereas in Unity 0 means the
            // request never times out.
            task = Send(timeout > 0 ? timeout : 60);
            EngineHost.requests.Add(this);
            return op = new UnityWebRequestAsyncOperation();
        }

        async Task<(long, string, Dictionary<string, string>, byte[])> Send(int seconds)
        {
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(seconds));
            try
            {
                var m = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    m.Content = new ByteArrayContent(uploadHandler.data);
                    if (uploadHandler.contentType != null) m.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var (k, v) in sent)
                    if (!m.Headers.TryAddWithoutValidation(k, v)) (m.Content ??= new ByteArrayContent(Array.Empty<byte>())).Headers.TryAddWithoutValidation(k, v);
                using var r = await http.SendAsync(m, cts.Token).ConfigureAwait(false);
                var body = await r.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                var h = r.Headers.Concat(r.Content.Headers).GroupBy(x => x.Key, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => string.Join(", ", g.SelectMany(x => x.Value)), StringComparer.OrdinalIgnoreCase);
                var code = (int)r.StatusCode;
                return (code, code is >= 200 and < 300 ? null : $"HTTP/1.1 {code} {r.ReasonPhrase}", h, body);
            }
            catch (OperationCanceledException) { return (0, "Request timeout", null, null); }
            catch (Exception) { return (0, "Cannot connect to destination host", null, null); }
        }

        internal void Complete()
        {
            byte[] body;
            Dictionary<string, string> h;
            (responseCode, error, h, body) = task.Result;
            got = h ?? got;
            if (downloadHandler != null) downloadHandler.data = body;
            isDone = op.isDone = true;
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) => this.data = data;
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly StringBuilder body = new();
        public void AddField(string fieldName, string value) => body.Append(body.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = new()
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    ti =>
                    {
                        if (ti.Kind != JsonTypeInfoKind.Object) return;
                        foreach (var p in ti.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList()) ti.Properties.Remove(p);
                        for (var t = ti.Type; t != null; t = t.BaseType)
                            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => f.IsDefined(typeof(SerializeField))))
                            {
                                var p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                                p.Get = f.GetValue;
                                p.Set = f.SetValue;
                                ti.Properties.Add(p);
                            }
                    }
                }
            }
        };

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), plain);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        internal static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, plain);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> data;

        static Dictionary<string, JsonElement> Data => data ??= File.Exists(EngineHost.PlayerPrefsFile)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(EngineHost.PlayerPrefsFile)) : new();

        static void Set(string key, object value)
        {
            Data[key] = JsonSerializer.SerializeToElement(value);
            // Each Set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until PlayerPrefs.Save or application quit.
            File.WriteAllText(EngineHost.PlayerPrefsFile, JsonSerializer.Serialize(Data));
        }

        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new();

        /// <summary>
        /// The untyped Load looks only for a GameObject here, while Unity's Load(path) returns an
        /// asset of any type.
        /// </summary>
        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// Types other than ScriptableObject and GameObject get a new blank instance for any path,
        /// where Unity returns null if no asset exists. ScriptableObjects are read from JSON files
        /// next to the program. Results are cached by type name and path, and a missing file's null
        /// is cached too.
        /// </summary>
        static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(type.Name + ":" + path, out var o)) return o;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                o = File.Exists(file) ? (Object)JsonUtility.FromJson(File.ReadAllText(file), type) : null;
            }
            else o = type == typeof(GameObject) ? EngineHost.CreatePrefab(Path.GetFileName(path)) : (Object)Activator.CreateInstance(type, true);
            if (o != null) o.name = Path.GetFileName(path);
            return loaded[type.Name + ":" + path] = o;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }
        /// <summary>
        /// Any non-null data counts as success and nothing is decoded, unlike Unity, which reads
        /// PNG or JPG bytes and returns false when they cannot be decoded.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null;
    }

    public enum TextureFormat { RGB24 = 3 }
    public class Sprite : Object { }
    public class Material : Object
    {
        /// <summary>
        /// This does nothing in the stub, whereas Unity moves the named texture on the material.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { }
    }
}
