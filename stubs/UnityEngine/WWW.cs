// Stand-in for UnityEngine.WWW: real HTTP GET/POST through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// An HTTP request made on construction (GET, or POST when there is data); it completes before the
	/// constructor returns, so frames and tests see its answer at once. Yield it in a coroutine as in Unity. error is null on success, "code reason" on an HTTP error, or the failure text.
	/// </summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

		readonly string m_Url;
		volatile bool m_Done = false;
		string m_Error;
		byte[] m_Bytes = new byte[0];

		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			Task.Run(() => Run(postData, headers)).Wait();
		}

		////
		//// Results
		////

		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		public string text
		{
			get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : ""; }
		}

		public override bool keepWaiting
		{
			get { return !m_Done; }
		}

		////
		//// Request
		////

		async Task Run(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, m_Url);
				string contentType = "application/x-www-form-urlencoded";
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
						{
							contentType = h.Value;
						}
						else
						{
							req.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				using (HttpResponseMessage resp = await s_Client.SendAsync(req))
				{
					m_Bytes = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode)
					{
						m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				m_Error = "Request timeout";
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
				if (string.IsNullOrEmpty(m_Error))
				{
					m_Error = "Cannot connect to destination host";
				}
			}
			finally
			{
				m_Done = true;
			}
		}
	}
}
