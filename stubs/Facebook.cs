// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON): Init completes, nobody is logged
// in; log-in, share and graph calls answer with an error result, as there is no sign-in service here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { }

	class ErrorResult : ILoginResult, IShareResult, IGraphResult, IAppRequestResult
	{
		public string Error { get { return "no sign-in service here"; } }
		public bool Cancelled { get { return false; } }
		public string RawResult { get { return null; } }
		public IDictionary<string, object> ResultDictionary { get { return null; } }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return false; } }
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		static void Refuse<T>(string what, FacebookDelegate<T> callback) where T : IResult
		{
			UnityEngine.Engine.Print("facebook: " + what + " failed: no sign-in service here");
			if (callback != null) callback((T)(IResult)new ErrorResult());
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Refuse("log in (" + string.Join(",", permissions) + ")", callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Refuse("log in to publish (" + string.Join(",", permissions) + ")", callback);
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			Refuse("share " + link, callback);
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			UnityEngine.Engine.Print("facebook: app request \"" + message + "\"");
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Refuse(method + " " + query, callback);
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects to Dictionary&lt;string, object&gt;, arrays to List&lt;object&gt;, numbers to long or double.</summary>
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
