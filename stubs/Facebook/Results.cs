// Stand-in for the Facebook SDK for Unity's access token and call results (namespace
// Facebook.Unity): a result holds the answer as the SDK hands it over, raw JSON and parsed.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			UserId = userId;
			ExpirationTime = expirationTime;
			Permissions = permissions;
		}

		/// <summary>The signed-in user's token, or null when nobody is signed in.</summary>
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }

		public string UserId { get; private set; }

		public DateTime ExpirationTime { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }
	}

	public interface IResult
	{
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }

		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IAppRequestResult : IResult
	{
	}

	internal class Result : ILoginResult, IGraphResult, IAppRequestResult
	{
		public Result(Dictionary<string, object> answer, string error)
		{
			Error = error;
			ResultDictionary = error == null ? answer : null;
			RawResult = JsonSerializer.Serialize(answer);
		}

		public string Error { get; private set; }

		public IDictionary<string, object> ResultDictionary { get; private set; }

		public string RawResult { get; private set; }

		public AccessToken AccessToken { get; internal set; }
	}
}
