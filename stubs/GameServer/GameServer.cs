// Stand-in for the Korean game server (gameapi.example) that BBServerAPI talks to: its ASP pages served by
// HttpListener on 127.0.0.1, reached over HTTPS through a TLS front on another loopback port (its certificate made
// at the start, for gameapi.example and 127.0.0.1; the WWW_TRUSTED_CERTS setting names it to the game), with the
// users, kill points, recommendations, gifts and saved items kept in memory.
// Answers are in the forms BBServerAPI and ConnectionPage read: a plain id (getID), "OK" / "ALREADY" / "FAIL",
// "0" / "1", or a JSON array of rows ("[]" when there is none). The ranking is the week's kills (Korean time); when a
// new week starts, each user keeps last week's rank as before_rank and the week's points start again at 0. getMyRank
// gives the user's own row (cur_rank from that ranking); setSaveItem keeps the item name it is given, and getSaveItem
// answers "1" when the user has saved that item; getUsableID answers "1" for an id the server gave out; getPopup
// answers the records' popup (the operator's web popup at the game's start: 0, off, unless the records file sets
// it). Given a records file, it loads its users from it and writes them back after each request, so that the next
// run of the host finds the players it registered.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading;

public sealed class GameServer : IDisposable
{
	public const string HostName = "gameapi.example";
	/// The setting (environment variable) giving the port; 0 picks a free one.
	public const string PortSetting = "GAME_SERVER_PORT";
	public const int DefaultPort = 18080;

	class Records
	{
		public string week;
		public int giftCount, popup;
		public List<User> users = new List<User>();
	}

	class User
	{
		public int idx;
		public string number, phone, aid, recommended, comment = "";
		public int state, role, cnt, totalpoint, point, beforeRank;
		public DateTime regdate;
		public List<Gift> gifts = new List<Gift>();
		public List<string> items = new List<string>();
	}

	class Gift
	{
		public int idx, kind, value;
		public string msg;
		public DateTime regdate;
	}

	readonly HttpListener listener = new HttpListener();
	readonly TcpListener tls = new TcpListener(IPAddress.Loopback, 0);
	static readonly Lazy<X509Certificate2> certificate = new Lazy<X509Certificate2>(newCertificate);
	readonly object sync = new object();
	readonly List<string> requests = new List<string>();
	readonly string recordsFile;
	Records records = new Records();
	List<User> users { get { return records.users; } }
	static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

	public int Port { get; private set; }
	/// The WWW_HOST_MAP entry that sends the game's requests here (to the TLS front).
	public string HostMap { get { return HostName + "=127.0.0.1:" + ((IPEndPoint)tls.LocalEndpoint).Port; } }
	/// The WWW_TRUSTED_CERTS setting that makes the game trust this server's certificate.
	public string Thumbprint { get { return certificate.Value.Thumbprint; } }
	public GameServer(int port, string recordsFile = null)
	{
		this.recordsFile = recordsFile;
		if (recordsFile != null && File.Exists(recordsFile))
			records = JsonSerializer.Deserialize<Records>(File.ReadAllText(recordsFile), fields);
		Port = port != 0 ? port : freePort();
		listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		listener.Start();
		new Thread(serve) { IsBackground = true, Name = "GameServer" }.Start();
		tls.Start();
		new Thread(front) { IsBackground = true, Name = "GameServer TLS" }.Start();
	}

	/// Starts on the port that the GAME_SERVER_PORT setting gives, else on 18080.
	public static GameServer StartFromSetting(string recordsFile)
	{
		int port;
		if (!int.TryParse(Environment.GetEnvironmentVariable(PortSetting), out port))
			port = DefaultPort;
		return new GameServer(port, recordsFile);
	}

	/// The requests received, oldest first: path and query as sent, e.g. "/setPoint.asp?number=1000001&point=12".
	public string[] Requests
	{
		get { lock (sync) return requests.ToArray(); }
	}

	/// The operator's side: puts a gift in a user's gift box (kind 0 coins, 1/2 gun of tab 0/1, 3 grenade,
	/// 4 armour, 5 shop item; value = coins or the item's index). False when there is no such user.
	public bool AddGift(string number, string msg, int kind, int value)
	{
		lock (sync)
		{
			User user = find(number);
			if (user == null)
				return false;
			addGift(user, msg, kind, value);
			return true;
		}
	}

	public void Dispose()
	{
		if (!listener.IsListening)
			return;
		tls.Stop();
		listener.Stop();
		listener.Close();
	}

	static int freePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static X509Certificate2 newCertificate()
	{
		using (RSA key = RSA.Create(2048))
		{
			CertificateRequest request = new CertificateRequest("CN=" + HostName, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
			names.AddDnsName(HostName);
			names.AddIpAddress(IPAddress.Loopback);
			request.CertificateExtensions.Add(names.Build());
			using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
				return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
		}
	}

	// Each HTTPS connection: TLS with the client, its bytes passed on to the pages and their answers back.
	void front()
	{
		while (true)
		{
			TcpClient client;
			try { client = tls.AcceptTcpClient(); }
			catch (Exception) { return; }
			new Thread(() => relay(client)) { IsBackground = true }.Start();
		}
	}

	void relay(TcpClient client)
	{
		try
		{
			using (client)
			using (SslStream secure = new SslStream(client.GetStream()))
			using (TcpClient plain = new TcpClient("127.0.0.1", Port))
			{
				secure.AuthenticateAsServer(certificate.Value);
				NetworkStream pages = plain.GetStream();
				secure.CopyToAsync(pages).ContinueWith(t => plain.Client.Shutdown(SocketShutdown.Send));
				pages.CopyTo(secure);
			}
		}
		catch (Exception) { }
	}

	void serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			try
			{
				string answer;
				int status = 200;
				lock (sync)
				{
					requests.Add(context.Request.Url.PathAndQuery);
					checkWeek();
					answer = page(context.Request.Url.AbsolutePath.TrimStart('/').ToLowerInvariant(), context.Request.QueryString);
					if (recordsFile != null)
						File.WriteAllText(recordsFile, JsonSerializer.Serialize(records, fields));
				}
				if (answer == null)
				{
					status = 404;
					answer = "Not Found";
				}
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.ContentType = "text/html; charset=utf-8";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
				context.Response.Abort();
			}
		}
	}

	string page(string name, NameValueCollection q)
	{
		switch (name)
		{
		case "getid.asp": return getID(q["phonenum"] ?? "", q["aid"] ?? "");
		case "setinfo.asp": return setInfo(find(q["number"]), q["state"], q["role"]);
		case "getinfo.asp":
		case "getmyrank.asp": return rows(find(q["number"]) == null ? new User[0] : new User[] { find(q["number"]) }, userRow);
		case "setrecommand.asp": return setRecommand(find(q["number"]), q["rnumber"]);
		case "getgift.asp": return rows(find(q["number"]) == null ? new Gift[0] : find(q["number"]).gifts.ToArray(), giftRow);
		case "getisgift.asp": return find(q["number"]) != null && find(q["number"]).gifts.Count > 0 ? "1" : "0";
		case "setsaveitem.asp": return setSaveItem(find(q["number"]), q["itemname"]);
		case "getsaveitem.asp": return find(q["number"]) != null && find(q["number"]).items.Contains(q["itemname"] ?? "") ? "1" : "0";
		case "getusableid.asp": return find(q["number"]) != null ? "1" : "0";
		case "setpoint.asp": return setPoint(find(q["number"]), q["point"]);
		case "getranking.asp": return rows(ranked().Take(10).ToArray(), userRow);
		case "getpopup.asp": return records.popup.ToString();
		default: return null;
		}
	}

	User find(string number)
	{
		return string.IsNullOrEmpty(number) ? null : users.FirstOrDefault(u => u.number == number);
	}

	// One id per device (phone number and Android ID): seven digits, as the recommend-ID box takes them.
	string getID(string phone, string aid)
	{
		User user = users.FirstOrDefault(u => u.phone == phone && u.aid == aid);
		if (user == null)
		{
			user = new User { idx = users.Count + 1, phone = phone, aid = aid, regdate = koreaNow() };
			user.number = (1000000 + user.idx).ToString(CultureInfo.InvariantCulture);
			users.Add(user);
		}
		return user.number;
	}

	// state = flag, role = avatar.
	string setInfo(User user, string state, string role)
	{
		int flag, avatar;
		if (user == null || !int.TryParse(state, out flag) || !int.TryParse(role, out avatar) || flag < 0 || avatar < 0)
			return "FAIL";
		user.state = flag;
		user.role = avatar;
		return "OK";
	}

	// Each user may name one recommender once; the recommender gains a friend and a 1,000-coin gift
	// (the user's own 1,000 coins are paid by the game on "OK").
	string setRecommand(User user, string rnumber)
	{
		if (user == null)
			return "FAIL";
		if (user.recommended != null)
			return "ALREADY";
		User friend = find(rnumber);
		if (friend == null || friend == user)
			return "FAIL";
		user.recommended = friend.number;
		friend.cnt++;
		addGift(friend, "추천 보너스: " + user.number + " 님이 추천 ID로 등록했습니다", 0, 1000);
		return "OK";
	}

	// The game takes every gift in the box at once, then reports it here (with no item name).
	string setSaveItem(User user, string itemname)
	{
		if (user == null)
			return "FAIL";
		if (!string.IsNullOrEmpty(itemname))
			user.items.Add(itemname);
		user.gifts.Clear();
		return "OK";
	}

	string setPoint(User user, string point)
	{
		int kills;
		if (user == null || !int.TryParse(point, out kills) || kills < 0)
			return "FAIL";
		user.totalpoint += kills;
		user.point += kills;
		return "OK";
	}

	void addGift(User user, string msg, int kind, int value)
	{
		user.gifts.Add(new Gift { idx = ++records.giftCount, msg = msg, kind = kind, value = value, regdate = koreaNow() });
	}

	// The week's kills, best first (earlier registration first on a tie).
	IEnumerable<User> ranked()
	{
		return users.OrderByDescending(u => u.point).ThenBy(u => u.idx);
	}

	int rankOf(User user)
	{
		return ranked().TakeWhile(u => u != user).Count() + 1;
	}

	static DateTime koreaNow()
	{
		return DateTime.UtcNow.AddHours(9);
	}

	void checkWeek()
	{
		DateTime now = koreaNow();
		string current = ISOWeek.GetYear(now) + "-" + ISOWeek.GetWeekOfYear(now);
		if (records.week != null && records.week != current)
			newWeek();
		records.week = current;
	}

	void newWeek()
	{
		Dictionary<User, int> ranks = users.ToDictionary(u => u, rankOf);
		foreach (User user in users)
		{
			user.beforeRank = ranks[user];
			user.point = 0;
		}
	}

	static string date(DateTime time)
	{
		return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	Dictionary<string, object> userRow(User user)
	{
		return new Dictionary<string, object> {
			{ "idx", user.idx }, { "number", user.number }, { "state", user.state }, { "comment", user.comment },
			{ "totalpoint", user.totalpoint }, { "point", user.point }, { "regdate", date(user.regdate) },
			{ "role", user.role }, { "cnt", user.cnt }, { "before_rank", user.beforeRank }, { "cur_rank", rankOf(user) }
		};
	}

	Dictionary<string, object> giftRow(Gift gift)
	{
		return new Dictionary<string, object> {
			{ "idx", gift.idx }, { "msg", gift.msg }, { "event", gift.kind }, { "value", gift.value }, { "regdate", date(gift.regdate) }
		};
	}

	static string rows<T>(T[] items, Func<T, Dictionary<string, object>> row)
	{
		return JsonSerializer.Serialize(items.Select(row).ToList());
	}
}
