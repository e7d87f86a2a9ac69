// Part of the UnityEngine stand-in (the engine can't be had here): asset loading. Resources and asset bundles
// answer with the project's files under Assets/ where they are there; the art does not exist, so for it they
// answer with blank placeholders named after the asset; WWW really fetches
// http(s):// and file:// addresses on a background task.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance) { return cache_.Get(path, systemTypeInstance); }
		static readonly AssetCache cache_ = new AssetCache();
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	// The same name and type load the same asset again, as a loaded asset stays loaded: the project's file
	// under Assets/ where there is one, else (art, which does not exist here) a blank placeholder.
	sealed class AssetCache
	{
		readonly Dictionary<string, Object> assets_ = new Dictionary<string, Object>();
		public Object Get(string name, Type type)
		{
			string key = (type == null ? "" : type.FullName) + ":" + name;
			Object o;
			if (assets_.TryGetValue(key, out o) && o != null) return o;
			o = AssetFile.Load(name, type);
			// A text or data asset that is not there is null, as in Unity.
			if (o == null && (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))) return null;
			return assets_[key] = o ?? Player.BlankAsset(name, type);
		}
	}

	/// <summary>The project's assets that ship beside the program (the repo's Assets/ folder): a text file loads as
	/// a TextAsset, a ScriptableObject asset (.asset, JSON of its serialized fields) as its type with those fields.</summary>
	static class AssetFile
	{
		static readonly string root_ = Path.Combine(AppContext.BaseDirectory, "Assets");

		// A name as Resources loads it (under a Resources folder, no extension) or as a bundle does (the path from Assets/).
		static string find(string name)
		{
			name = name.Replace('\\', '/');
			if (name.StartsWith("Assets/", StringComparison.Ordinal)) name = name.Substring("Assets/".Length);
			foreach (string dir in new[] { root_, Path.Combine(root_, "Resources") })
				foreach (string ext in new[] { "", ".txt", ".json", ".bytes", ".xml", ".csv", ".asset", ".mat" })
					if (File.Exists(Path.Combine(dir, name + ext))) return Path.Combine(dir, name + ext);
			return null;
		}

		public static Object Load(string name, Type type)
		{
			string file = name == null ? null : find(name);
			// A prefab file here only names the art (a viewer lists them): it loads blank.
			if (file == null || file.EndsWith(".prefab", StringComparison.Ordinal)) return null;
			Object o;
			if (file.EndsWith(".asset", StringComparison.Ordinal))
			{
				// A load that names no type takes the asset's own type, whose name the asset file bears.
				Type t = typeof(ScriptableObject).IsAssignableFrom(type) ? type : Player.TypeNamed(Path.GetFileNameWithoutExtension(file), typeof(ScriptableObject));
				if (t == null || type != null && !type.IsAssignableFrom(t)) return null;
				o = ScriptableObject.CreateInstance(t);
				using (JsonDocument json = JsonDocument.Parse(File.ReadAllBytes(file))) Serialized.ReadFields(o, json.RootElement);
			}
			// A material file names art that is not here: it loads as a blank material.
			else if (file.EndsWith(".mat", StringComparison.Ordinal))
			{
				if (type != null && !type.IsAssignableFrom(typeof(Material))) return null;
				o = new Material((Shader)null);
			}
			else if (type == null || type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllBytes(file));
			else return null;
			o.name = Path.GetFileNameWithoutExtension(name);
			return o;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal ResourceRequest(Object asset) { this.asset = asset; isDone = true; }
		public Object asset { get; private set; }
	}

	public sealed class AssetBundle : Object
	{
		readonly string path_;
		internal AssetBundle(string path) { path_ = path; name = path == null ? "bundle" : Path.GetFileName(path); }

		static AssetBundle open(string path) { return File.Exists(path) ? new AssetBundle(path) : null; }
		public static AssetBundle LoadFromFile(string path) { return open(path); }
		public static AssetBundle CreateFromFile(string path) { return open(path); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(open(path)); }
		public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : new AssetBundle(null); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(LoadFromMemory(binary)); }
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return LoadFromMemoryAsync(binary); }

		public Object mainAsset { get { return Player.Placeholder(name); } }
		public bool Contains(string name) { return true; }
		public string[] GetAllAssetNames() { return new string[0]; }
		public Object Load(string name) { return LoadAsset(name); }
		public Object Load(string name, Type type) { return LoadAsset(name, type); }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		readonly AssetCache cache_ = new AssetCache();
		public Object LoadAsset(string name, Type type) { return cache_.Get(name, type); }
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }
		public AssetBundleRequest LoadAsync(string name, Type type) { return LoadAssetAsync(name, type); }
		public Object[] LoadAllAssets() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { OnDestroyed(); }
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; isDone = true; }
		public AssetBundle assetBundle { get; private set; }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset) { this.asset = asset; isDone = true; }
		public Object asset { get; private set; }
		public Object[] allAssets { get { return new[] { asset }; } }
	}

	public class TextAsset : Object
	{
		readonly byte[] bytes_;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
		internal TextAsset(byte[] bytes) { bytes_ = bytes; }
		public string text { get { return Encoding.UTF8.GetString(bytes_); } }
		public byte[] bytes { get { return bytes_; } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public sealed class WWWForm
	{
		readonly List<string> fields_ = new List<string>();
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public void AddField(string fieldName, string value) { fields_.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields_)); } }
	}

	/// <summary>Fetches an address on a background task; a coroutine can wait for it (yield return www).</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client_ = new HttpClient();
		readonly Task task_;
		byte[] bytes_;
		string error_;
		Dictionary<string, string> headers_ = new Dictionary<string, string>();
		AssetBundle bundle_;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task_ = Task.Run(() => fetch(url, postData, headers));
		}

		void fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri = new Uri(url.IndexOf("://", StringComparison.Ordinal) < 0 ? "file://" + Path.GetFullPath(url) : url);
				if (uri.IsFile) { bytes_ = File.ReadAllBytes(uri.LocalPath); return; }
				var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						{ req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
				using (HttpResponseMessage res = client_.SendAsync(req).Result)
				{
					var hs = new Dictionary<string, string>();
					hs["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
					foreach (var h in res.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in res.Content.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					headers_ = hs;
					bytes_ = res.Content.ReadAsByteArrayAsync().Result;
					if (!res.IsSuccessStatusCode) error_ = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException ? e.GetBaseException() : e;
				error_ = inner.Message;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }

		public string url { get; private set; }
		public bool isDone { get { return task_.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public int bytesDownloaded { get { return isDone && bytes_ != null ? bytes_.Length : 0; } }
		public string error { get { return isDone ? error_ : null; } }
		public byte[] bytes { get { return isDone && bytes_ != null ? bytes_ : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? headers_ : new Dictionary<string, string>(); } }
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle_ == null && isDone && error_ == null) bundle_ = new AssetBundle(url.Split('?')[0]);
				return bundle_;
			}
		}
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { }
	}
}
