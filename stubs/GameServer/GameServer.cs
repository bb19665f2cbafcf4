// Stand-in for the game's server (Define.BASE_URL): new accounts, the magatama count of each
// product, each account's paid-magatama count, and purchase records (an order is credited once).
// An HttpListener on 127.0.0.1 at a free port, state in memory; Start() returns its base URL,
// which the host and the tests put in the setting GAME_SERVER_URL. Answers are JSON with "status".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class GameServer {
	class Account { public string hash; public int magatama; }

	static readonly object gate = new object();
	static readonly Dictionary<int, Account> accounts = new Dictionary<int, Account>();
	static readonly HashSet<string> orders = new HashSet<string>();
	static Dictionary<string, int> products;
	static HttpListener listener;
	static string baseUrl;

	public static string Start() {
		lock (gate) {
			if (baseUrl != null) return baseUrl;
			// the server's product table: the magatama of each product of the store's listing
			products = new Dictionary<string, int>();
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Billing", "products.json"))))
				foreach (JsonElement p in doc.RootElement.EnumerateArray())
					products[p.GetProperty("SKU").GetString()] = p.GetProperty("Magatama").GetInt32();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			baseUrl = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(baseUrl);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			return baseUrl;
		}
	}

	static void Serve() {
		while (true) {
			HttpListenerContext ctx = listener.GetContext();
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
			Dictionary<string, object> reply;
			lock (gate) reply = Handle(ctx.Request.Url.AbsolutePath, form);
			ctx.Response.StatusCode = reply == null ? 404 : 200;
			ctx.Response.ContentType = "application/json";
			byte[] body = JsonSerializer.SerializeToUtf8Bytes(reply ?? Reply("NG", "error", "no such api"));
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}

	static Dictionary<string, object> Handle(string api, NameValueCollection f) {
		if (api == "/product/list") return Reply("OK", "products", products);
		if (api == "/user/create") {
			int id = accounts.Count + 1;
			accounts[id] = new Account { hash = Guid.NewGuid().ToString("N") };
			return Reply("OK", "user_id", id, "login_hash", accounts[id].hash);
		}
		int.TryParse(f["user_id"], out int userId);
		if (!accounts.TryGetValue(userId, out Account a) || a.hash != f["login_hash"]) return Reply("NG", "error", "unknown user");
		switch (api) {
		case "/user/magatama":
			a.magatama = int.Parse(f["magatama"]);
			return Reply("OK", "magatama", a.magatama);
		case "/purchase/google": return Purchase(a, f["product_id"], f["order_id"]);
		case "/purchase/apple": return Purchase(a, f["product_id"], f["receipt"]);
		}
		return null;
	}

	static Dictionary<string, object> Purchase(Account a, string productId, string order) {
		if (!products.TryGetValue(productId ?? "", out int plus) || string.IsNullOrEmpty(order) || !orders.Add(order))
			return Reply("NG", "error", "invalid purchase");
		a.magatama += plus;
		return Reply("OK", "plus", plus, "magatama", a.magatama);
	}

	static Dictionary<string, object> Reply(string status, params object[] kv) {
		Dictionary<string, object> r = new Dictionary<string, object> { { "status", status } };
		for (int i = 0; i < kv.Length; i += 2) r[(string)kv[i]] = kv[i + 1];
		return r;
	}
}
