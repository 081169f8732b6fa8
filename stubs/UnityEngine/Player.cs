// Stand-in for the rest of the Unity player API the scripts call: time, application, screen, input, debug,
// layers, resources, audio, renderers, colliders, particles, cameras, textures, the web and scene loading.
// Whatever the engine would show or send outside prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; timeScale = 1; frameCount = 0; }
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			// realtimeSinceStartup here sums the steps passed to Advance, so it follows simulated
			// frames; Unity's counts wall-clock time since the player started.
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public enum SystemLanguage { English, Korean }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		public static string persistentDataPath { get { return Path.GetFullPath(Engine.DataPath); } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
		public static void Quit() { Engine.Print("[quit]"); Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Unity's Screen.width and height are read-only and report the actual window; here they
		/// can be set and start at 1280 by 720.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
		/// <summary>
		/// GetKeyUp here is true on the same frames as GetKeyDown, whenever the key is in
		/// Engine.KeysDown; Unity's is true only on the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Engine.KeysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public static class LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "heros", "coins", "popup", "effect", "tile" };
		/// <summary>
		/// The layer table is fixed here, while Unity reads layer names from the project's
		/// settings; an unknown name gives -1 in both.
		/// </summary>
		public static int NameToLayer(string name) { return Array.IndexOf(s_Names, name); }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
	public class Sprite : Object { }
	public class Texture : Object { public int width { get; protected set; } public int height { get; protected set; } }
	public class Material : Object { }
	public class AudioClip : Object { }

	// Resources/<path>.<ext> beside the game's assembly: data files are TextAssets (null when missing); art
	// with no file is a blank placeholder named after the path.
	public static class Resources
	{
		static readonly string[] s_DataExt = { ".txt", ".csv", ".bytes", ".json" };
		public static string Root = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		static TextAsset LoadData(string path)
		{
			foreach (string ext in s_DataExt)
			{
				string file = System.IO.Path.Combine(Root, path + ext);
				if (File.Exists(file)) return new TextAsset { name = System.IO.Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
			}
			return null;
		}
		public static Object Load(string path) { return LoadData(path); }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object)) return LoadData(path);
			if (!typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
			// Unity returns null where no asset exists at the path; because of the placeholder
			// made here, a missing art path never gives null.
			Object art = (Object)Activator.CreateInstance(type, true);
			art.name = path;
			return art;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	public class AudioSource : Behaviour
	{
		public bool playOnAwake { get; set; } = true;
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called; Unity's goes false once a non-looping clip
		/// has played to its end.
		/// </summary>
		public void Play() { isPlaying = clip != null; if (clip != null) Engine.Print("[sound] " + clip.name); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { if (c != null) Engine.Print("[sound] " + c.name); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class Canvas : Behaviour { public string sortingLayerName { get; set; } = "Default"; public int sortingOrder { get; set; } }
	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
	}

	public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
	public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.gameObject.m_Components.OfType<Rigidbody2D>().FirstOrDefault(b => !b.m_Destroyed);
					if (body != null) return body;
				}
				return null;
			}
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }
		// The box in world space (the object's position, scale and offset; rotation left aside).
		internal Rect WorldRect
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y));
				float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
				return new Rect(c.x - w / 2, c.y - h / 2, w, h);
			}
		}
	}
	public class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { Stop(); }
	}

	public static class Handheld { public static void Vibrate() { Engine.Print("[vibrate]"); } }

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	// A blank texture: ReadPixels has no screen to read, EncodeToPNG gives a real (black) PNG of its size.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		/// <summary>
		/// format and mipmap are ignored: EncodeToPNG always writes 8-bit RGB with no alpha, where
		/// Unity keeps an alpha channel for RGBA32.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3], 0, 1 + width * 3);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width); BigEndian(header, 4, height);
			header[8] = 8; header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4]; BigEndian(len, 0, data.Length);
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte x in body)
			{
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] sum = new byte[4]; BigEndian(sum, 0, (int)~crc);
			s.Write(len, 0, 4); s.Write(body, 0, body.Length); s.Write(sum, 0, 4);
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	// Real HTTP and HTTPS. A host name may be pointed at another address (HostMap, set by the start), as a setting:
	// it is reached there under its own name, and a stand-in's own certificate for it may be trusted (Trusted).
	public sealed class WWW : IDisposable
	{
		public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>();
		public static readonly Dictionary<string, X509Certificate2> Trusted = new Dictionary<string, X509Certificate2>();
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
		{
			ConnectCallback = async (context, token) =>
			{
				string to;
				DnsEndPoint at = context.DnsEndPoint;
				if (HostMap.TryGetValue(at.Host, out to)) at = new DnsEndPoint(to.Split(':')[0], int.Parse(to.Split(':')[1]));
				Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
				try { await socket.ConnectAsync(at, token); }
				catch { socket.Dispose(); throw; }
				return new NetworkStream(socket, true);
			},
			SslOptions = { RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None
				|| errors == SslPolicyErrors.RemoteCertificateChainErrors && Trusted.Values.Any(c => c.Equals(certificate)) }
		}) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task m_Task;

		public string url { get; private set; }
		public string text { get; private set; } = "";
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get { return m_Task.IsCompleted; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Task = Fetch(new Uri(url), form);
		}
		async Task Fetch(Uri uri, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await s_Client.GetAsync(uri) : await s_Client.PostAsync(uri, new FormUrlEncodedContent(form.m_Fields));
				bytes = await r.Content.ReadAsByteArrayAsync();
				text = Encoding.UTF8.GetString(bytes);
				if (!r.IsSuccessStatusCode) error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
		/// <summary>
		/// Unity's Dispose aborts a download still in progress; here it does nothing, and the
		/// request runs to completion.
		/// </summary>
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
