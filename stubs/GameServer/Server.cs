// Stand-in for the game's HTTP server (the real one can't be had) and for the time service SimNTP asks:
// a plain loopback server on 127.0.0.1 at the port of `simServer` in BuildSetting.txt.
// - /socialsv/...: reads the request's fields (the "param" field decoded as DRAROTEC.ServerParamsUtil encodes it)
//   and answers with the reply registered for that path, else the plain reply every serializer reads:
//   {"res":0,"msg":"","stat":0} (success, no data).
// - the download server (BuildSetting `downloadServer`, <simServer>/dl): the bytes registered in `files` for the path,
//   else 404.
// - /cgi-bin/json (BuildSetting `ntpServer`): this machine's current time, {"st": seconds since 1970 UTC}.
//   With answerTime off it answers 404, as when the time service can't be reached.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
	public class Server : IDisposable
	{
		/// <summary>The key the client encodes its fields with before it has an account (SimSeqHttpRequestBase.EncryptKey).</summary>
		public const string DefaultKey = "YOUR_DEFAULT_ENCRYPT_KEY";
		public const string PlainReply = "{\"res\":0,\"msg\":\"\",\"stat\":0}";
		public const string TimePath = "/cgi-bin/json";

		readonly HttpListener listener_ = new HttpListener();
		readonly Thread thread_;

		/// <summary>Replies by path (e.g. "/socialsv/game/VersionCheck.do"), given the request's decoded fields.</summary>
		public readonly Dictionary<string, Func<Dictionary<string, string>, string>> replies = new Dictionary<string, Func<Dictionary<string, string>, string>>();
		/// <summary>Files by path (e.g. "/dl/Banner/a.png"), as the download server holds them.</summary>
		public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		/// <summary>Keys tried on the "param" field, in order (account ids the server gave out go here).</summary>
		public readonly List<string> keys = new List<string> { DefaultKey };
		/// <summary>False: the time request gets 404.</summary>
		public volatile bool answerTime = true;
		/// <summary>Paths asked so far, in order.</summary>
		public readonly List<string> asked = new List<string>();

		public int port { get; private set; }

		public Server(int port)
		{
			this.port = port;
			listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener_.Start();
			thread_ = new Thread(run_) { IsBackground = true, Name = "GameServer" };
			thread_.Start();
		}

		/// <summary>The port of `simServer` in the build setting file (BuildSetting.txt beside the program).</summary>
		public static int PortFromBuildSetting(string path = null)
		{
			path = path ?? Path.Combine(AppContext.BaseDirectory, "BuildSetting.txt");
			foreach (string line in File.ReadAllLines(path))
			{
				string text = line.Trim();
				if (text.StartsWith("simServer=")) return new Uri(text.Substring("simServer=".Length).Trim()).Port;
			}
			throw new InvalidDataException("no simServer in " + path);
		}

		public void Dispose()
		{
			listener_.Close();
		}

		void run_()
		{
			while (listener_.IsListening)
			{
				HttpListenerContext context;
				try { context = listener_.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				ThreadPool.QueueUserWorkItem(_ => answer_(context));
			}
		}

		void answer_(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			try
			{
				string path = context.Request.Url.AbsolutePath;
				lock (asked) asked.Add(path);
				string reply;
				byte[] file;
				if (files.TryGetValue(path, out file))
				{
					response.ContentLength64 = file.Length;
					response.OutputStream.Write(file, 0, file.Length);
					response.Close();
					return;
				}
				if (path == TimePath)
				{
					if (!answerTime) { response.StatusCode = 404; response.Close(); return; }
					double seconds = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
					reply = "{\"st\":" + seconds.ToString("0.000", CultureInfo.InvariantCulture) + "}";
				}
				else if (path.StartsWith("/socialsv/"))
				{
					Func<Dictionary<string, string>, string> handler;
					reply = replies.TryGetValue(path, out handler) ? handler(fields_(context.Request)) : PlainReply;
				}
				else
				{
					response.StatusCode = 404; response.Close(); return;
				}
				byte[] body = Encoding.UTF8.GetBytes(reply);
				response.ContentType = "application/json; charset=utf-8";
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
				response.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("[GameServer] " + e.Message);
				try { response.StatusCode = 500; response.Close(); } catch (Exception) { }
			}
		}

		/// <summary>The query (GET) or form (POST) fields, with "param" replaced by the fields it holds.</summary>
		Dictionary<string, string> fields_(HttpListenerRequest request)
		{
			string raw = request.Url.Query.TrimStart('?');
			if (request.HasEntityBody)
			{
				using (var reader = new StreamReader(request.InputStream, Encoding.ASCII)) raw = reader.ReadToEnd();
			}
			Dictionary<string, string> fields = parse_(raw);
			string param;
			if (fields.TryGetValue("param", out param))
			{
				fields.Remove("param");
				foreach (var pair in parse_(decode_(param))) fields[pair.Key] = pair.Value;
			}
			return fields;
		}

		static Dictionary<string, string> parse_(string raw)
		{
			var fields = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(raw)) return fields;
			foreach (string pair in raw.Split('&'))
			{
				int index = pair.IndexOf('=');
				if (index <= 0) continue;
				// A field sent more than once (PresentRecv.do's "id" per present) keeps every value, joined with commas.
				string key = WebUtility.UrlDecode(pair.Substring(0, index)), value = WebUtility.UrlDecode(pair.Substring(index + 1));
				fields[key] = fields.ContainsKey(key) ? fields[key] + "," + value : value;
			}
			return fields;
		}

		/// <summary>Fields as the client writes them: URL-escaped name=value pairs joined by '&'.</summary>
		static readonly Regex Fields = new Regex(@"^[\w.~%+-]+=[\w.~%+-]*(&[\w.~%+-]+=[\w.~%+-]*)*$", RegexOptions.ECMAScript);

		/// <summary>Undoes ServerParamsUtil.Encrypt (already URL-unescaped): Base64, then XOR with the key whose result
		/// reads as fields (XOR of ASCII with any ASCII key is still ASCII, so valid text alone proves nothing).</summary>
		string decode_(string param)
		{
			byte[] data = Convert.FromBase64String(param);
			foreach (string key in keys.ToArray())
			{
				byte[] keyBytes = Encoding.UTF8.GetBytes(key);
				var plain = new byte[data.Length];
				for (int i = 0; i < data.Length; i++) plain[i] = (byte)(data[i] ^ keyBytes[i % keyBytes.Length]);
				string text = Encoding.UTF8.GetString(plain);
				if (Fields.IsMatch(text)) return text;
			}
			return string.Empty;
		}
	}
}
