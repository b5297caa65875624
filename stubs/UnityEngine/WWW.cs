// Stand-in for Unity 4's WWW and WWWForm: real HTTP through System.Net.Http, sent in the background from
// the constructor so that a coroutine yielding the WWW waits frame by frame until isDone. Requests go
// through the proxy named by HTTP_PROXY, read at each request (see README.md).
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		volatile bool done;
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public float uploadProgress { get; private set; }
		// null after a good answer; the status ("404 Not Found") or the failure's message otherwise.
		public string error { get; private set; }
		public bool isDone { get { return done; } }

		public WWW(string url) : this(url, HttpMethod.Get, null) { }
		public WWW(string url, WWWForm form) : this(url, HttpMethod.Post, form.content) { }

		WWW(string url, HttpMethod method, HttpContent content) { Task.Run(() => Send(url, method, content)); }

		async Task Send(string url, HttpMethod method, HttpContent content) {
			try {
				string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
				using (var client = string.IsNullOrEmpty(proxy) ? new HttpClient() : new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy) }))
				using (HttpResponseMessage response = await client.SendAsync(new HttpRequestMessage(method, url) { Content = content })) {
					uploadProgress = 1;
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			done = true;
		}
	}

	// Always posted as multipart/form-data, as Unity does for a form with binary data.
	public class WWWForm {
		internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddField(string fieldName, string value) { content.Add(new StringContent(value), fieldName); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) {
			var part = new ByteArrayContent(contents);
			part.Headers.ContentType = MediaTypeHeaderValue.Parse(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}
}
