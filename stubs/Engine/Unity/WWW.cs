// Stand-in for UnityEngine.WWW (Unity engine): a real HTTP GET on a background task. WWW_BASE_URL
// replaces the url's scheme, host and port; without it the request fails at once, as on a phone without network.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		private volatile bool _isDone;
		private string _error;
		private byte[] _bytes = new byte[0];

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
			if (string.IsNullOrEmpty(baseUrl))
			{
				Finish("Could not resolve host");
				return;
			}
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				Finish("Malformed URL");
				return;
			}
			string target = baseUrl.TrimEnd('/') + uri.PathAndQuery;
			Task.Run(() => Fetch(target));
		}

		public bool isDone { get { return _isDone; } }

		// Null on success
		public string error { get { return _isDone ? _error : null; } }

		public byte[] bytes { get { return _isDone ? _bytes : new byte[0]; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture { get { return new Texture2D(1, 1); } }

		public void Dispose()
		{
			_cancel.Cancel();
		}

		private async Task Fetch(string target)
		{
			string failure = null;
			try
			{
				using (HttpResponseMessage response = await _client.GetAsync(target, _cancel.Token))
				{
					_bytes = await response.Content.ReadAsByteArrayAsync(_cancel.Token);
					if (!response.IsSuccessStatusCode)
					{
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				failure = _cancel.IsCancellationRequested ? "Aborted" : "Request timeout";
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			Finish(failure);
		}

		private void Finish(string failure)
		{
			_error = failure;
			_isDone = true;
		}
	}
}
