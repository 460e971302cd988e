// Stand-in for Unity's Application, PlayerPrefs, Debug, WWW/WWWForm (real HTTP to StandIn.Engine.ServerUrl) and the
// device side: AndroidJavaObject/Class/Exception (display metrics from StandIn.Device) and Handheld. Acts are printed.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine
{
	public static class Application
	{
		// A blank 1x1 PNG.
		const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

		public static void LoadLevel(string name) { Runtime.RequestLoad(name); }
		public static string loadedLevelName { get { return Runtime.levelName; } }
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Data"); } }

		/// <summary>
		/// Only prints the address, while Unity hands it to the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("[url] open " + url); }

		/// <summary>
		/// Writes the fixed blank image at once, while Unity saves a picture of the rendered frame.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(filename, System.Convert.FromBase64String(BlankPng));
			Engine.Print("[screenshot] " + filename);
		}
	}

	// Typed values in memory; saved to Engine.PrefsFile after each Set while it is set (one `type<TAB>key<TAB>value` a line).
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		/// <summary>
		/// Rewrites the whole file on every Set, while Unity writes prefs to disk only on Save or
		/// on quit.
		/// </summary>
		static void Set(string key, object value)
		{
			values[key] = value;
			if(Engine.PrefsFile == null) return;
			StringBuilder text = new StringBuilder();
			foreach(KeyValuePair<string, object> p in values)
			{
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsFile));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Engine.PrefsFile, text.ToString());
		}

		// Replaces what is in memory with the file's values, when there is a file.
		internal static void Load(string file)
		{
			if(!File.Exists(file)) return;
			values.Clear();
			foreach(string line in File.ReadAllLines(file))
			{
				string[] f = line.Split('\t');
				if(f.Length != 3) continue;
				string key = Unescape(f[1]), v = Unescape(f[2]);
				if(f[0] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if(f[0] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for(int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if(c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Say("[log] ", message); }
		public static void LogWarning(object message) { Say("[warning] ", message); }
		public static void LogError(object message) { Say("[error] ", message); }
		/// <summary>
		/// Prints only the type name and message, without the stack trace that Unity logs.
		/// </summary>
		public static void LogException(System.Exception e) { Say("[exception] ", e.GetType().Name + ": " + e.Message); }

		// One line each.
		static void Say(string prefix, object message)
		{
			Engine.Print(prefix + (message == null ? "Null" : message.ToString().Replace("\r\n", " ").Replace('\n', ' ')));
		}
	}

	// The request starts at once; the engine waits for it at the start of the next frame, so the result is there then.
	public class WWW : System.IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
		internal static readonly List<WWW> pending = new List<WWW>();
		readonly Task request;
		string body = "", failure;
		bool done;

		public WWW(string url) : this(url, null) {}

		public WWW(string url, WWWForm form)
		{
			Engine.Print("[www] " + (form == null ? "GET " : "POST ") + url);
			request = Task.Run(() => Send(url, form));
			pending.Add(this);
		}

		async Task Send(string url, WWWForm form)
		{
			try
			{
				System.Uri server = new System.Uri(Engine.ServerUrl);
				System.UriBuilder target = new System.UriBuilder(url) { Scheme = server.Scheme, Host = server.Host, Port = server.Port };
				using(HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target.Uri))
				{
					if(form != null) req.Content = form.Content();
					using(HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
					{
						body = await res.Content.ReadAsStringAsync().ConfigureAwait(false);
						failure = res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
			}
			catch(System.Exception e) { failure = e.Message; }
		}

		// Waits (real time) for every outstanding request.
		internal static void FinishAll()
		{
			foreach(WWW w in pending.ToArray()) { w.request.Wait(); w.done = true; }
			pending.Clear();
		}

		/// <summary>
		/// Text and error stay empty until the start of the frame after the request, even if the
		/// reply came sooner, while Unity reports them as soon as the download ends.
		/// </summary>
		public string text { get { return done ? body : ""; } }
		public string error { get { return done ? failure : null; } }
		public bool isDone { get { return done; } }

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }

		public void Dispose() {}
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
		public void AddField(string fieldName, string value, Encoding e)
		{
			fields.Add(System.Web.HttpUtility.UrlEncode(fieldName, e) + "=" + System.Web.HttpUtility.UrlEncode(value ?? "", e));
		}

		internal HttpContent Content()
		{
			ByteArrayContent content = new ByteArrayContent(Encoding.ASCII.GetBytes(string.Join("&", fields)));
			content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			return content;
		}
	}

	// Plain Java objects: only DisplayMetrics answers, filled from the stand-in device by getMetrics.
	public class AndroidJavaObject : System.IDisposable
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) {}

		public void Call(string methodName, params object[] args)
		{
			AndroidJavaObject metrics = args.Length == 1 ? args[0] as AndroidJavaObject : null;
			if(methodName != "getMetrics" || metrics == null) return;
			metrics.fields["densityDpi"] = Device.densityDpi;
			metrics.fields["widthPixels"] = Device.widthPixels;
			metrics.fields["heightPixels"] = Device.heightPixels;
			metrics.fields["xdpi"] = Device.xdpi;
			metrics.fields["ydpi"] = Device.ydpi;
		}

		/// <summary>
		/// Gives a new empty object or the type's default without reaching Java, while Unity calls
		/// into the device.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) { return Make<T>(); }
		public T GetStatic<T>(string fieldName) { return Make<T>(); }

		public T Get<T>(string fieldName)
		{
			object v;
			return fields.TryGetValue(fieldName, out v) ? (T)System.Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture) : default(T);
		}

		public void Dispose() {}

		static T Make<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}
	}

	public class AndroidJavaException : System.Exception
	{
		internal AndroidJavaException(string message) : base(message) {}
	}

	public enum AndroidActivityIndicatorStyle { Small }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {}
		public static void StartActivityIndicator() { Engine.Print("[indicator] start"); }
		public static void StopActivityIndicator() { Engine.Print("[indicator] stop"); }
	}
}
