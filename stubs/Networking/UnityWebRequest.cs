// Stand-in for UnityEngine.Networking.UnityWebRequest: GET and form POST handed on to HttpClient.
// The request is made when it is sent (the engine is single-threaded); the coroutine that yields
// the operation goes on at the next frame with the answer in downloadHandler.text.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine.Networking {
	public partial class DownloadHandler {
		public string text { get; internal set; }
	}

	public partial class UnityWebRequestAsyncOperation : YieldInstruction { }

	public partial class UnityWebRequest : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly HttpRequestMessage request;

		public DownloadHandler downloadHandler { get; private set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return responseCode >= 400; } }

		UnityWebRequest(HttpRequestMessage request) {
			this.request = request;
			downloadHandler = new DownloadHandler();
		}

		public static UnityWebRequest Get(string uri) {
			return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, uri));
		}
		public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) {
			return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formFields) });
		}

		public UnityWebRequestAsyncOperation SendWebRequest() {
			try {
				// The request blocks here until its answer comes, unlike Unity, which sends it in
				// the background; Unity also sets no timeout by default.
				using (HttpResponseMessage res = client.Send(request)) {
					responseCode = (long)res.StatusCode;
					downloadHandler.text = res.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
				}
			} catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException) {
				isNetworkError = true;
				error = e.Message;
			}
			return new UnityWebRequestAsyncOperation();
		}

		public void Dispose() { request.Dispose(); }
	}
}
