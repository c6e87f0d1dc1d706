// Stand-in for the Unity engine's web requests (part of the engine stand-in): WWW and
// UnityWebRequest do real HTTP through HttpClient. The setting UNITY_STUB_SERVER (default
// http://127.0.0.1:8000) takes the place of the scheme and host of every URL the code names, so the
// fixed hosts are served by a server on this machine; the path stays.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class http_get
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (5) };
		public static string server = Environment.GetEnvironmentVariable ("UNITY_STUB_SERVER") ?? "http://127.0.0.1:8000";
		readonly Task task;
		public string text = "";
		public string network_error;
		public int status;

		public http_get (string url)
		{
			Uri uri = new Uri (url);
			string local = server.TrimEnd ('/') + uri.PathAndQuery;
			Console.WriteLine ("http: GET " + url + " (from " + local + ")");
			task = Task.Run (async () => {
				try {
					HttpResponseMessage response = await client.GetAsync (local);
					status = (int)response.StatusCode;
					text = await response.Content.ReadAsStringAsync ();
				} catch (Exception e) {
					network_error = e.Message;
				}
			});
		}

		/// <summary>The host's frame waits a little for the answer, as frames pass on a device.</summary>
		public bool done { get { return task.Wait (50); } }
	}

	public class WWW
	{
		readonly http_get request;
		public WWW (string url) { request = new http_get (url); }
		public bool isDone { get { return request.done; } }
		public string text { get { return request.text; } }
		public string error { get { return request.network_error ?? (request.status >= 400 ? request.status + " error" : null); } }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal http_get request;
		public string text { get { return request.text; } }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal http_get request;

		internal override void tick ()
		{
			if (request.done) {
				done = true;
				progress = 1f;
				EngineLoop.operations.Remove (this);
			}
		}
	}

	public class UnityWebRequest
	{
		string url;
		http_get request;
		public DownloadHandler downloadHandler = new DownloadHandler ();

		public static UnityWebRequest Get (string uri) { return new UnityWebRequest { url = uri }; }

		public UnityWebRequestAsyncOperation SendWebRequest ()
		{
			request = downloadHandler.request = new http_get (url);
			UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation { request = request };
			EngineLoop.operations.Add (operation);
			return operation;
		}

		public bool isNetworkError { get { return request.network_error != null; } }
		public bool isHttpError { get { return request.status >= 400; } }
	}
}
