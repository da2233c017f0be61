/*
 * Tests saving and the HTTP request paths. A currency transaction is appended to a local blob
 * file, and it is uploaded only when the server is online and a user-blob save is requested. Three
 * request kinds (ZSRRequest, a UnityWebRequest proxy and WebService) are sent to an in-process
 * EchoListener, and each answer is checked as it comes back through the engine. RunFramesUntil
 * alternates real sleeps with engine frames, because the responses arrive on worker threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Legacy.Wellezo.Dravalin;
using UnityEngine;
using UnityEngine.Networking;
using Wellezo.Core.Net;
using Wellezo.Core.Net.UnityWebRequestImplementation;
using Xunit;

namespace Game.Tests
{
	public class NetworkTests : EngineTest
	{
		[Fact]
		public void ACurrencyTransactionIsWrittenToItsFileAndUploadedToStorageAfterASave()
		{
			SVGameManager game = Boot();
			Assert.NotNull(game.GetComponent<CurrencyTransactionsBlobManager>());
			// Offline, so the transaction can reach only the local file.
			game.Server.Online = false;
			CurrencyTransactionsBlobManager.AddCurrencyTransaction("quest", "coins", 50, "quest_welcome");
			EngineLoop.RunFrames(35);

			var file = new SVBlobIO("currency_transaction", false);
			file.ReadContentsFromLocalStorageImmediate(true);
			Assert.StartsWith("[\"reason:quest;currency:coins;amount:50;", file.Contents);
			Assert.Contains("itemDescription:quest_welcome;total:250;", file.Contents);
			Assert.Null(game.Server.Storage.Get(SVGameManager.PlayerIDString, "currency_log"));

			// A save request uploads nothing while offline. Once the server is online, the next
			// save stores the log under currency_log, starting with the first entry rather than
			// the local file's '['. The local file is then emptied to [].
			SVGameManager.RequestSaveUserBlob();
			EngineLoop.RunFrames(3);
			Assert.Null(game.Server.Storage.Get(SVGameManager.PlayerIDString, "currency_log"));
			game.Server.Online = true;
			SVGameManager.RequestSaveUserBlob();
			EngineLoop.RunFrames(3);
			Assert.StartsWith("\"reason:quest;currency:coins;amount:50;", game.Server.Storage.Get(SVGameManager.PlayerIDString, "currency_log"));
			Assert.NotNull(game.Server.Storage.Get(SVGameManager.PlayerIDString, SVGameManager.UserBlobFileName));
			file.ReadContentsFromLocalStorageImmediate(true);
			Assert.Equal("[]", file.Contents);
		}
			/// <summary>An HTTP listener on this machine that answers each request with its method, path, authorization and body.</summary>
		sealed class EchoListener : IDisposable
		{
			readonly HttpListener _listener = new HttpListener();

			public string Prefix { get; }

			public EchoListener()
			{
				// Port 0 lets the OS pick a free loopback port; the probe is stopped so that
				// HttpListener can then bind that port under the prefix.
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
				probe.Stop();
				_listener.Prefixes.Add(Prefix);
				_listener.Start();
				Task.Run(Serve);
			}

			async Task Serve()
			{
				while (_listener.IsListening)
				{
					HttpListenerContext context;
					// Once Dispose closes the listener, the pending GetContextAsync throws and the
					// loop ends.
					try { context = await _listener.GetContextAsync(); }
					catch (Exception) { return; }
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					// The answer is the method, path, Authorization header and body joined by
					// single spaces. A request without the header leaves two spaces in a row, as
					// the inbox request shows.
					byte[] answer = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["Authorization"] + " " + body);
					context.Response.AddHeader("X-Echo", "yes");
					context.Response.OutputStream.Write(answer, 0, answer.Length);
					context.Response.Close();
				}
			}

			public void Dispose()
			{
				_listener.Close();
			}
		}

		/// <summary>
		/// Keeps the values from the last callback; the test treats a non-null Body as the sign
		/// that the answer has arrived.
		/// </summary>
		class ZsrAnswer : IZSRCallback
		{
			public int Status;
			public HTTP.Headers Headers;
			public string Body;

			public void Handle(int status, HTTP.Headers headers, string body, ZSRRequest request)
			{
				Status = status;
				Headers = headers;
				Body = body;
			}
		}

		/// <summary>Runs frames until the condition holds, giving the worker threads real time.</summary>
		static void RunFramesUntil(Func<bool> condition)
		{
			var clock = Stopwatch.StartNew();
			// Sleeping gives the worker threads time to run. After 20 seconds the loop gives up
			// and the assert below fails.
			while (!condition() && clock.Elapsed < TimeSpan.FromSeconds(20))
			{
				Thread.Sleep(5);
				EngineLoop.Frame();
			}
			Assert.True(condition());
		}

		[Fact]
		public void AZSRRequestAndAUnityWebRequestProxyReachALocalListenerAndBringItsAnswerBack()
		{
			SVGameManager game = Boot();
			var answer = new ZsrAnswer();
			using (var listener = new EchoListener())
			{
				// The runtime config is reloaded so that ZSRRequest builds its URL from the
				// listener's prefix.
				game.Server.RuntimeConfig["DapiV2Url"] = listener.Prefix;
				SVZRuntime.Load(game.Server.RuntimeConfig);
				ZSRRequest.CreateFromDapiV2("farm.visit", new Dictionary<string, object> { { "friend", 7 } }, "abc", answer).Send();
				RunFramesUntil(() => answer.Body != null);
				Assert.Equal(200, answer.Status);
				Assert.Equal("yes", answer.Headers.Get("X-Echo"));
				// The id farm.visit became the path /farm/visit, the token abc went out as 'token
				// abc', and the parameters went out as a JSON body.
				Assert.Equal("POST /farm/visit token abc {\"friend\":7}", answer.Body);

				IUnityWebRequestProxy proxy = UnityWebRequestProxy.CreateProxy();
				proxy.InitializeUnityWebRequestProxy(listener.Prefix + "blob", "PUT");
				proxy.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes("hello"));
				proxy.downloadHandler = new DownloadHandlerBuffer();
				proxy.SetRequestHeader("Authorization", "token xyz");
				proxy.Send();
				RunFramesUntil(() => proxy.isDone);
				Assert.Equal(200, proxy.responseCode);
				Assert.Null(proxy.error);
				Assert.Equal("yes", proxy.GetResponseHeaders()["X-Echo"]);
				Assert.Equal("PUT /blob token xyz hello", proxy.downloadHandler.text);
				proxy.Dispose();

				IWebResponse response = null;
				var request = (UnityWebRequestWebRequest)WebService.CreateRequest(listener.Prefix + "inbox", new Dictionary<string, string> { { "to", "7 8" } }, (sent, received) => response = received);
				request.Send();
				RunFramesUntil(() => response != null);
				Assert.Equal(200, response.Status);
				// Form parameters are URL-encoded, so the space in '7 8' arrives as %20.
				Assert.Equal("POST /inbox  to=7%208", response.Text);
			}

			// The listener has been disposed by now, so a request to the same URL fails. The
			// callback still runs, with status 500, an Error-Category header of 500, an
			// Error-Message header and an empty body.
			answer.Body = null;
			new ZSRRequest("POST", game.Server.RuntimeConfig["DapiV2Url"] + "farm/visit", new Dictionary<string, object>(), null, answer).Send();
			RunFramesUntil(() => answer.Body != null);
			Assert.Equal(500, answer.Status);
			Assert.Equal("500", answer.Headers.Get("Error-Category"));
			Assert.NotNull(answer.Headers.Get("Error-Message"));
			Assert.Equal(string.Empty, answer.Body);
		}
	}
}
