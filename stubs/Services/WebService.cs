// Stands in for the game's web service: the SOAP requests PRIDALINRequestBuilder encodes, each
// answered with its result as JSON inside <OpNameResult>, a failure as a SOAP fault. Users,
// scores per game, groups and their members, user search, invite notifications (counted, not
// kept) and the server data, kept in memory. The server data names the master server (MasterServer.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace Services
{
	public sealed class WebService
	{
		static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";

		class User { public string UserName, Password, FullName; }

		class Group
		{
			public string GroupID, GameID, GroupName;
			public List<(string user, int admin)> Members = new List<(string, int)>();
		}

		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		readonly Dictionary<string, User> users = new Dictionary<string, User>();
		readonly Dictionary<(string game, string user), string> scores = new Dictionary<(string, string), string>();
		readonly List<Group> groups = new List<Group>();

		public string Url { get; private set; }
		/// <summary>"host:port" of the master server, handed out in the server data.</summary>
		public string MasterServer { get; set; }

		public WebService(int port)
		{
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
		}

		public void Start()
		{
			listener.Start();
			Task.Run(Listen);
		}

		async Task Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
				_ = Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			XElement answer;
			try
			{
				XElement call = XDocument.Load(context.Request.InputStream).Root.Element(soap + "Body").Elements().First();
				string op = call.Name.LocalName;
				Dictionary<string, string> args = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
				lock (gate)
					answer = new XElement(op + "Response", new XElement(op + "Result", JsonConvert.SerializeObject(Answer(op, args))));
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 500;
				answer = new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
			}
			byte[] body = Encoding.UTF8.GetBytes(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", answer)).ToString(SaveOptions.DisableFormatting));
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		object Answer(string op, Dictionary<string, string> a)
		{
			switch (op)
			{
				case "GetServerData":
					// No NAT between peers on one machine: the master server also answers as facilitator.
					return new { MasterServer, Facilitator = MasterServer };
				case "Login":
					// An own account is made at its first sign-in; after that its password must match.
					if (!users.TryGetValue(a["UserName"], out User user))
						users[a["UserName"]] = user = new User { UserName = a["UserName"], Password = a["Password"], FullName = a["FullName"] };
					else if (user.Password != a["Password"])
						throw new InvalidOperationException("Wrong password for " + user.UserName);
					return new { user.UserName, user.FullName };
				case "GetUserData":
					user = Find(a["UserName"]);
					return new { user.UserName, user.FullName };
				case "GetScore":
					return new { Score = scores.TryGetValue((a["GameID"], a["UserName"]), out string score) ? score : "0" };
				case "UploadScore":
					scores[(a["GameID"], Find(a["UserName"]).UserName)] = a["Score"];
					return new { Score = a["Score"] };
				case "CreateGroup":
					Group group = new Group { GroupID = (groups.Count + 1).ToString(), GameID = a["GameID"], GroupName = a["GroupName"] };
					group.Members.Add((Find(a["UserName"]).UserName, 1));
					groups.Add(group);
					return new { group.GroupID, group.GameID, group.GroupName };
				case "GetAllUserByGroupID":
					group = groups.FirstOrDefault(g => g.GroupID == a["GroupID"]) ?? throw new InvalidOperationException("No group " + a["GroupID"]);
					return group.Members.Select(m => new { UserName = m.user, IsAdmin = m.admin });
				case "SearchUsers":
					return users.Values.Where(u => u.UserName.Contains(a["Query"], StringComparison.OrdinalIgnoreCase) || u.FullName.Contains(a["Query"], StringComparison.OrdinalIgnoreCase))
						.Select(u => new { u.UserName, u.FullName });
				case "SendInviteNotification":
					// The answer counts the recipients who have an account; with any, the sender must have one too.
					string[] to = a["To"].Split(',').Where(users.ContainsKey).ToArray();
					if (to.Length > 0) Find(a["UserName"]);
					return new { Sent = to.Length };
				default:
					throw new InvalidOperationException("No method " + op);
			}
		}

		User Find(string userName)
		{
			return users.TryGetValue(userName, out User user) ? user : throw new InvalidOperationException("No user " + userName);
		}
	}
}
