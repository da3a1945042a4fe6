// The game's servers, played by a small local HTTP server: news, store values, gifts.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
	// Answers each GET with what the handler gives for its path (null: 404); keeps the paths asked for
	sealed class LocalServer : IDisposable
	{
		readonly HttpListener _listener = new HttpListener();
		readonly Func<string, string> _handler;
		public readonly ConcurrentQueue<string> paths = new ConcurrentQueue<string>();
		public readonly string baseUrl;

		public LocalServer(Func<string, string> handler)
		{
			_handler = handler;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			baseUrl = "http://127.0.0.1:" + port;
			_listener.Prefixes.Add(baseUrl + "/");
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _listener.GetContext(); } catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath;
				paths.Enqueue(path);
				string body = _handler(path);
				byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
				context.Response.StatusCode = body == null ? 404 : 200;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}

	// Runs frames until the answer has come back and been handled
	static void RunUntil(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++)
		{
			GameHost.RunFrames(1);
			Thread.Sleep(2);
		}
		Assert.True(condition(), "the game did not handle the server's answer");
		AssertNoExceptions();
	}

	static void SkipIntro()
	{
		Tap("Next!");
		Tap("Next!");
		Tap("Ok!");
	}

	[Fact]
	public void NewsCardOpensThePopupAndIsShownOnlyOncePerVersion()
	{
		using (LocalServer server = new LocalServer(path => path == "/news/android/dz_news_6.json"
			? "{\"v\":1,\"title\":\"Big News\",\"msg\":\"A new region!\",\"yes\":\"Show me\",\"no\":\"Later\",\"link\":\"http://zoo.example/new\"}" : null))
		{
			Environment.SetEnvironmentVariable("WWW_BASE_URL", server.baseUrl);
			Boot();
			SkipIntro();
			CardStack stack = Core.cardManager.cardStacksByType[CardType.Info];
			RunUntil(() => stack.cards.Count == 1);

			Vector2 card = stack.LocalToGlobal(new Vector2(-Card.WIDTH / 2f, -stack.height / 2f));
			GameHost.Tap(card.x, card.y);
			GameHost.RunFrames(60);
			Assert.Equal(1, Core.settingsData.newsVersion);
			Assert.Contains("label \"A new region!\"", Screen());
			Tap("Show me");
			Assert.Contains("http://zoo.example/new", Application.openedURLs);

			GameHost.Pause();
			Boot();
			DZNews news = (DZNews)GameHost.gameObject.GetComponent(typeof(DZNews));
			RunUntil(() => news.newsData != null);
			Assert.Equal(2, System.Linq.Enumerable.Count(server.paths, p => p.StartsWith("/news/")));
			Assert.Empty(Core.cardManager.cardStacksByType[CardType.Info].cards);
		}
	}

	[Fact]
	public void StoreValuesFromTheServerReachTheStoreAndAreKept()
	{
		int[] bux = (int[])StoreManager.StoreBuxValues.Clone();
		int[] coins = (int[])StoreManager.StoreCoinValues.Clone();
		int[] space = (int[])StoreManager.StoreSpaceCoinValues.Clone();
		try
		{
			using (LocalServer server = new LocalServer(path => path == "/store/android/dz_store_6.json"
				? "{\"v\":2,\"b\":[{\"a\":30,\"s\":20},{\"a\":160}],\"c\":[{\"a\":120000}],\"sc\":[{\"a\":1500,\"s\":50}]}" : "{\"v\":0}"))
			{
				Environment.SetEnvironmentVariable("WWW_BASE_URL", server.baseUrl);
				Boot();
				RunUntil(() => Core.storeData.storeBuxValues[0] == 30);
				Assert.Equal(new[] { 30, 160 }, Core.storeData.storeBuxValues.GetRange(0, 2));
				Assert.Equal(new[] { 20, 0 }, Core.storeData.storeBuxSales.GetRange(0, 2));
				Assert.Equal(120000, Core.storeData.storeCoinsValues[0]);
				Assert.Equal(50, Core.storeData.storeSpaceCoinsSales[0]);
				Assert.Equal(new[] { 30, 160, 750, 1250 }, StoreManager.StoreBuxValues);
				Assert.Equal(1500, StoreManager.StoreSpaceCoinValues[0]);

				SkipIntro();
				DZUtils.ShowStore();
				GameHost.RunFrames(30);
				Assert.Contains("label \"30 " + DZFonts.BUX_CHAR + "\"", Screen());

				// Saved with the local data, and not asked for again within 10 minutes
				GameHost.Pause();
				Boot();
				DZNews news = (DZNews)GameHost.gameObject.GetComponent(typeof(DZNews));
				RunUntil(() => news.newsData != null);
				Thread.Sleep(50);
				Assert.Single(server.paths, p => p.StartsWith("/store/"));
				Assert.Equal(30, Core.storeData.storeBuxValues[0]);
			}
		}
		finally
		{
			bux.CopyTo(StoreManager.StoreBuxValues, 0);
			coins.CopyTo(StoreManager.StoreCoinValues, 0);
			space.CopyTo(StoreManager.StoreSpaceCoinValues, 0);
		}
	}

	[Fact]
	public void GiftServerGivesAnIdThenCoinsAndAHatWithAValidHashOnly()
	{
		string secret = null;
		int giftRequests = 0;
		Func<string, string> handler = path =>
		{
			string[] parts = path.Trim('/').Split('/');
			if (parts.Length == 6 && parts[0] == "player" && parts[1] == "id"
				&& parts[5] == NBUtils.CalculateMD5Hash(parts[2] + "/" + parts[3] + "/" + parts[4] + secret))
			{
				return "{\"player_id\":\"p42\"}";
			}
			if (parts.Length == 5 && parts[0] == "gift" && parts[1] == "get_gifts" && parts[2] == "p42"
				&& parts[4] == NBUtils.CalculateMD5Hash("p42/" + parts[3] + secret))
			{
				if (Interlocked.Increment(ref giftRequests) > 1) return "{\"gifts\":[]}";
				string good = NBUtils.CalculateMD5Hash("7" + "Velrebex" + "coins" + "" + "500" + secret);
				return "{\"gifts\":["
					+ "{\"from_id\":\"7\",\"from\":\"Velrebex\",\"type\":\"coins\",\"gift_string\":\"\",\"quantity\":\"500\",\"hash\":\"" + good + "\"},"
					+ "{\"from_id\":\"7\",\"from\":\"Velrebex\",\"type\":\"hat\",\"gift_string\":\"BaseballHat\",\"quantity\":\"-1\",\"hash\":\""
					+ NBUtils.CalculateMD5Hash("7" + "Velrebex" + "hat" + "BaseballHat" + "-1" + secret) + "\"},"
					+ "{\"from_id\":\"7\",\"from\":\"Velrebex\",\"type\":\"bux\",\"gift_string\":\"\",\"quantity\":\"90\",\"hash\":\"" + good + "\"}]}";
			}
			return null;
		};
		using (LocalServer server = new LocalServer(handler))
		{
			Environment.SetEnvironmentVariable("WWW_BASE_URL", server.baseUrl);
			Boot();
			DZGiftClient client = (DZGiftClient)GameHost.gameObject.GetComponent(typeof(DZGiftClient));
			secret = (string)typeof(DZGiftClient).GetField("_ss", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
			SkipIntro();
			int coins = Core.playerData.coins;
			int bux = Core.playerData.bux;
			int hats = Core.playerData.hatSet.GetTotalCount();

			GameHost.Pause();
			GameHost.Resume();
			RunUntil(() => PlayerPrefs.GetString("giftID") == "p42");

			// The next check comes 10 minutes later
			PlayerPrefs.SetFloat("DZLastGiftCheck", 1f);
			GameHost.Pause();
			GameHost.Resume();
			RunUntil(() => Core.playerData.coins == coins + 500 && giftRequests == 2);
			GameHost.RunFrames(30);
			Assert.Equal(bux, Core.playerData.bux);
			// A quantity of -1 stands for one hat
			Assert.Equal(hats + 1, Core.playerData.hatSet.GetTotalCount());
			Assert.Contains("label \"Velrebex has sent you\\n500 coins.\"", Screen());
		}
	}
}
