// Stand-in for the game's server and sign-in service, written from the clients in src (BackendClient,
// KnowledgeClient, ErrorReporterRunner, FtpMgr): an HTTP server on 127.0.0.1 that keeps what it is sent in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

public class NumbersServer : IDisposable
{
	public class Account { public string Uid, Email, Password; }

	readonly HttpListener m_Listener = new HttpListener();
	readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
	readonly Dictionary<string, Account> m_UserTokens = new Dictionary<string, Account>();
	readonly HashSet<string> m_ClientTokens = new HashSet<string>();
	int m_NextUid = 1;

	public string ClientId = "numbers", ClientSecret = "numbers-secret";
	public string Url { get; private set; }
	// What the server received, in order: knowledge JSON (un-gzipped), crash reports, nums.php bodies.
	public readonly List<string> Knowledge = new List<string>(), CrashReports = new List<string>(), NumsPosts = new List<string>();
	// The password the server gives a registered account (sent by mail by a real server).
	public readonly Dictionary<string, string> Outbox = new Dictionary<string, string>();

	public NumbersServer(int port)
	{
		Url = "http://127.0.0.1:" + port;
		m_Listener.Prefixes.Add(Url + "/");
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void AddAccount(string email, string password)
	{
		lock (m_Accounts) m_Accounts[email] = new Account { Uid = (m_NextUid++).ToString(), Email = email, Password = password };
	}

	void Serve()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = m_Listener.GetContext(); } catch (Exception) { return; }
			try { lock (m_Accounts) Answer(ctx); }
			catch (Exception e) { Reply(ctx, 500, "{\"error\":" + JsonSerializer.Serialize(e.Message) + "}"); }
		}
	}

	void Answer(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath;
		byte[] body = ReadAll(ctx.Request.InputStream);
		if (path == "/oauth/token")
			Token(ctx, Form(body));
		else if (path == "/api/v1/account/register")
			Register(ctx, Form(body));
		else if (path == "/api/v1/account/info")
			Info(ctx);
		else if (path == "/api/v1/knowledge")
		{
			Knowledge.Add(Encoding.UTF8.GetString(Gunzip(body)));
			Reply(ctx, 200, "{\"result\":\"ok\"}");
		}
		else if (path.StartsWith("/report_bug"))
		{
			CrashReports.Add(Encoding.UTF8.GetString(body));
			Reply(ctx, 200, "ok");
		}
		else if (path.EndsWith("nums.php"))
		{
			NumsPosts.Add(Encoding.UTF8.GetString(body));
			Reply(ctx, 200, "ok");
		}
		else
			Reply(ctx, 404, "not found");
	}

	void Token(HttpListenerContext ctx, Dictionary<string, string> form)
	{
		string grant = Get(form, "grant_type");
		if (grant == "client_credentials")
		{
			if (Get(form, "client_id") != ClientId || Get(form, "client_secret") != ClientSecret)
			{
				Reply(ctx, 401, "{\"error\":\"invalid_client\"}");
				return;
			}
			string token = NewToken();
			m_ClientTokens.Add(token);
			Reply(ctx, 200, TokenJson(token));
		}
		else if (grant == "password")
		{
			Account acc;
			if (!m_ClientTokens.Contains(Get(form, "access_token")))
				Reply(ctx, 401, "{\"error\":\"invalid_token\"}");
			else if (!m_Accounts.TryGetValue(Get(form, "username"), out acc) || acc.Password != Get(form, "password"))
				Reply(ctx, 401, "{\"error\":\"invalid_grant\"}");
			else
				Reply(ctx, 200, UserToken(acc));
		}
		else
			Reply(ctx, 400, "{\"error\":\"unsupported_grant_type\"}");
	}

	void Register(HttpListenerContext ctx, Dictionary<string, string> form)
	{
		string email = Get(form, "email");
		if (!m_ClientTokens.Contains(Get(form, "access_token")))
			Reply(ctx, 401, "{\"error\":\"invalid_token\"}");
		else if (string.IsNullOrEmpty(email))
			Reply(ctx, 200, "{\"result\":\"error\",\"code\":101}");
		else if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
			Reply(ctx, 200, "{\"result\":\"error\",\"code\":102}");
		else if (m_Accounts.ContainsKey(email))
			Reply(ctx, 200, "{\"result\":\"error\",\"code\":103}");
		else
		{
			string password = NewToken().Substring(0, 8);
			AddAccount(email, password);
			Outbox[email] = password;
			Reply(ctx, 200, UserToken(m_Accounts[email]));
		}
	}

	void Info(HttpListenerContext ctx)
	{
		string auth = ctx.Request.Headers["Authorization"] ?? "";
		Account acc;
		if (!auth.StartsWith("Bearer ") || !m_UserTokens.TryGetValue(auth.Substring(7), out acc))
		{
			Reply(ctx, 401, "{\"error\":\"invalid_token\"}");
			return;
		}
		Reply(ctx, 200, JsonSerializer.Serialize(new Dictionary<string, string> { { "uid", acc.Uid }, { "email", acc.Email }, { "login", acc.Email } }));
	}

	string UserToken(Account acc)
	{
		string token = NewToken();
		m_UserTokens[token] = acc;
		return TokenJson(token);
	}

	static string TokenJson(string token)
	{
		return JsonSerializer.Serialize(new Dictionary<string, object> {
			{ "access_token", token }, { "refresh_token", NewToken() }, { "token_type", "bearer" },
			{ "expires_in", 7200 }, { "created_at", DateTimeOffset.UtcNow.ToUnixTimeSeconds() } });
	}

	static string NewToken() { return Guid.NewGuid().ToString("N"); }

	static string Get(Dictionary<string, string> form, string key)
	{
		string v;
		return form.TryGetValue(key, out v) ? v : null;
	}

	static Dictionary<string, string> Form(byte[] body)
	{
		var form = new Dictionary<string, string>();
		foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	static byte[] ReadAll(Stream s)
	{
		var ms = new MemoryStream();
		s.CopyTo(ms);
		return ms.ToArray();
	}

	static byte[] Gunzip(byte[] data)
	{
		var ms = new MemoryStream();
		using (var gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress)) gz.CopyTo(ms);
		return ms.ToArray();
	}

	static void Reply(HttpListenerContext ctx, int status, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = "application/json";
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}

	public void Dispose()
	{
		m_Listener.Stop();
		m_Listener.Close();
	}

	// Started by hand: NumbersServer [port]
	public static void Main(string[] args)
	{
		using (var server = new NumbersServer(args.Length > 0 ? int.Parse(args[0]) : 8089))
		{
			Console.WriteLine("Server stand-in on " + server.Url + "; Ctrl+C stops it.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
