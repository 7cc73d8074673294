// Stand-in for the game's own server, which the game reaches through CommsManager: a small HTTP
// server on 127.0.0.1 that serves the server info (GET /serverinfo, the text of serverinfo.txt:
// a news line and the gem packs' sale bonus percents) and takes the push device token
// (POST /devicetoken with the body "token=<token>", answers "OK"). Its port is the setting GAME_SERVER_PORT (default 8642).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Start/Stop the server; the last device tokens it took are kept in memory.
/// </summary>
public static class GameServerStandIn
{
	public const int					DEFAULT_PORT = 8642;
	private const int					MAX_TOKENS = 100;

	private static HttpListener			m_Listener = null;
	private static Thread				m_Thread = null;
	private static List<string>			m_DeviceTokens = new List<string>();
	private static object				m_Lock = new object();


	/// <summary>
	/// The device tokens taken, oldest first (for tests).
	/// </summary>
	public static string[]				DeviceTokens
	{
		get { lock (m_Lock) { return (m_DeviceTokens.ToArray()); } }
	}


	/// <summary>
	/// Starts on the port that GAME_SERVER_PORT names (default 8642). Returns the port.
	/// </summary>
	public static int					Start()
	{
		int port = DEFAULT_PORT;
		string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		if (!string.IsNullOrEmpty(setting))
		{
			port = int.Parse(setting);
		}
		return (Start(port));
	}


	/// <summary>
	/// Starts on the given port, or on a free one for 0. Returns the port; a running server is
	/// stopped first.
	/// </summary>
	public static int					Start(int port)
	{
		Stop();
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		m_Listener = listener;
		m_Thread = new Thread(() => Serve(listener));
		m_Thread.IsBackground = true;
		m_Thread.Start();
		return (port);
	}


	public static void					Stop()
	{
		if (m_Listener != null)
		{
			m_Listener.Close();
			m_Listener = null;
		}
		if (m_Thread != null)
		{
			m_Thread.Join(1000);
			m_Thread = null;
		}
	}


	/// <summary>
	/// The server info answer: the data file's text.
	/// </summary>
	public static string				ReadServerInfo()
	{
		return (File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "serverinfo.txt")));
	}


	private static void					Serve(HttpListener listener)
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				// closed by Stop
				return;
			}

			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Game server stand-in: " + e.Message);
				context.Response.Abort();
			}
		}
	}


	private static void					Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath.TrimEnd('/');
		int status = 200;
		string body;

		if (path == "/serverinfo" && request.HttpMethod == "GET")
		{
			body = ReadServerInfo();
		}
		else if (path == "/devicetoken" && request.HttpMethod == "POST")
		{
			string token;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				token = reader.ReadToEnd().Trim();
			}
			// a form post: token=<url-encoded token>
			if (token.StartsWith("token="))
			{
				token = WebUtility.UrlDecode(token.Substring(6));
			}
			lock (m_Lock)
			{
				m_DeviceTokens.Add(token);
				if (m_DeviceTokens.Count > MAX_TOKENS)
				{
					m_DeviceTokens.RemoveAt(0);
				}
			}
			body = "OK";
		}
		else
		{
			status = 404;
			body = "Not Found";
		}

		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.OutputStream.Close();
	}
}
