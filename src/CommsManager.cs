using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Talks to the game's server through WWW: the server info (news line and gem pack sale bonus)
/// and the push device token. The server's address is the setting GAME_SERVER_URL (default
/// http://127.0.0.1: and the port GAME_SERVER_PORT names, 8642 without it).
/// </summary>
public static class CommsManager
{
	/// <summary>
	/// The server info answer: one news line and a sale bonus percent per gem pack (index pack-1).
	/// </summary>
	public class ServerInfoData
	{
		public string		newsString = string.Empty;
		public int[]		saleBonus = new int[0];
	}

	public delegate void CommsCallback(WWW result);

	/// <summary>
	/// A hidden object that runs the requests' coroutines across scene loads.
	/// </summary>
	private class CommsRunner : MonoBehaviour
	{
	}

	private static ServerInfoData	m_ServerInfoData = null;
	private static CommsRunner		m_Runner = null;


	////
	//// Requests
	////

	public static void				SendServerInfoRequest()
	{
		GetRunner().StartCoroutine(ServerInfoRequest());
	}


	/// <summary>
	/// Null until the server has answered.
	/// </summary>
	public static ServerInfoData	GetServerInfoData()
	{
		return (m_ServerInfoData);
	}


	public static void				SendNotificationDeviceToken(string token, CommsCallback callback)
	{
		byte[] postData = Encoding.UTF8.GetBytes("token=" + Uri.EscapeDataString(token));
		WWW www = new WWW(GetServerURL() + "/devicetoken", postData);
		GetRunner().StartCoroutine(WaitForRequest(www, callback));
	}


	////
	//// Helpers
	////

	private static IEnumerator		ServerInfoRequest()
	{
		WWW www = new WWW(GetServerURL() + "/serverinfo");
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Server Info Comms Error: " + www.error);
		}
		else
		{
			m_ServerInfoData = ParseServerInfo(www.text);
			Debug.Log("Server Info: " + m_ServerInfoData.newsString);
		}
	}


	private static IEnumerator		WaitForRequest(WWW www, CommsCallback callback)
	{
		yield return www;

		if (callback != null)
		{
			callback(www);
		}
	}


	/// <summary>
	/// Reads the "key=value" lines: news=... and saleBonus=p1,p2,p3,p4.
	/// </summary>
	private static ServerInfoData	ParseServerInfo(string text)
	{
		ServerInfoData info = new ServerInfoData();
		foreach (string rawLine in text.Split('\n'))
		{
			string line = rawLine.Trim();
			int split = line.IndexOf('=');
			if (split <= 0)
			{
				continue;
			}
			string key = line.Substring(0, split).Trim();
			string value = line.Substring(split + 1).Trim();
			if (key == "news")
			{
				info.newsString = value;
			}
			else if (key == "saleBonus")
			{
				string[] parts = value.Split(',');
				info.saleBonus = new int[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					int.TryParse(parts[i].Trim(), out info.saleBonus[i]);
				}
			}
		}
		return (info);
	}


	private static string			GetServerURL()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			url = "http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "8642" : port);
		}
		return (url.TrimEnd('/'));
	}


	private static CommsRunner		GetRunner()
	{
		// a destroyed runner (the player reset) compares equal to null and is made again
		if (m_Runner == null)
		{
			GameObject go = new GameObject("CommsManager");
			GameObject.DontDestroyOnLoad(go);
			m_Runner = go.AddComponent<CommsRunner>();
		}
		return (m_Runner);
	}
}
