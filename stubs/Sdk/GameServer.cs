// Stand-in for the game's server: mail, login awards, activities, uuid and version from server.json, the players' records in a file of its own in the data folder; replies arrive on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace SdkStub
{
	/// <summary>
	/// One request is an api name and a JSON body; the reply is a JSON object whose "code" is 0 when
	/// the request was served (1 unknown api, 2 bad body, 3 no uuid, 4 no such mail, 5 nothing to
	/// take). The work is done when the request arrives; the reply reaches the caller through
	/// EngineHost.Post, so on a later frame, as over a network.
	/// </summary>
	public static class GameServer
	{
		public const int CodeOk = 0;
		public const int CodeUnknownApi = 1;
		public const int CodeBadBody = 2;
		public const int CodeNoPlayer = 3;
		public const int CodeNoMail = 4;
		public const int CodeNothingToTake = 5;

		// Activity kinds (ActivityData.aid).
		public const int AidLoginAward = 1;

		// Login award replies (what the game's award rows understand).
		public const int AwardTaken = 1;
		public const int AwardNoSuchAward = -1;
		public const int AwardNotEnoughDays = -2;
		public const int AwardAlreadyTaken = -3;
		public const int AwardOutOfTime = -4;

		/// <summary>The machine's clock; a test may set another.</summary>
		public static Func<DateTime> Clock = () => DateTime.Now;

		// The players' records: a file of the server's own beside the saved game (EngineHost.DataFolder).
		private const string PlayersFile = "GameServerPlayers.json";
		private static readonly System.Text.Json.JsonSerializerOptions playersJsonOptions = new System.Text.Json.JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		private static ServerData data;
		private static Dictionary<string, PlayerRecord> players;
		private static string playersPath;   // where the records were read from and are written to
		private static string playersJson;   // as last read or written

		/// <summary>Loads the server's data from a file; the players' records are read again at the next request.</summary>
		public static void Load(string path)
		{
			data = JsonMapper.ToObject<ServerData>(File.ReadAllText(path));
			if (data.mails == null) data.mails = new List<MailData>();
			if (data.activities == null) data.activities = new List<ActivityData>();
			players = null;
		}

		// Reads the records of the data folder in use, unless they are the ones held.
		private static void LoadPlayers()
		{
			string folder = UnityEngine.EngineHost.DataFolder;
			string path = string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, PlayersFile);
			if (players != null && path == playersPath) return;
			playersPath = path;
			playersJson = path != null && File.Exists(path) ? File.ReadAllText(path) : null;
			players = playersJson != null ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, PlayerRecord>>(playersJson, playersJsonOptions)
				: new Dictionary<string, PlayerRecord>();
		}

		// Writes the records when a request changed them.
		private static void SavePlayers()
		{
			if (playersPath == null) return;
			string json = System.Text.Json.JsonSerializer.Serialize(players, playersJsonOptions);
			if (json == playersJson) return;
			File.WriteAllText(playersPath, json);
			playersJson = json;
		}

		public static void Request(string api, string jsonBody, Action<string> onReply)
		{
			if (data == null)
			{
				Load(Path.Combine(AppContext.BaseDirectory, "server.json"));
			}
			LoadPlayers();

			string reply = Serve(api, jsonBody);
			SavePlayers();
			if (onReply != null)
			{
				UnityEngine.EngineHost.Post(() => onReply(reply));
			}
		}

		private static string Serve(string api, string jsonBody)
		{
			JsonData body = new JsonData();
			body.SetJsonType(JsonType.Object);
			if (!string.IsNullOrEmpty(jsonBody))
			{
				try
				{
					body = JsonMapper.ToObject(jsonBody);
				}
				catch (JsonException)
				{
					return Error(CodeBadBody);
				}
				if (body == null || !body.IsObject)
				{
					return Error(CodeBadBody);
				}
			}

			switch (api)
			{
				case "version": return Version(body);
				case "uuid": return Uuid(body);
				case "mail/list": return MailList(body);
				case "mail/read": return MailRead(body);
				case "mail/get": return MailGet(body);
				case "activity/list": return ActivityList();
				case "activity/changed": return ActivityChanged(body);
				case "login/user": return LoginUser(body);
				case "login/award": return LoginAward(body);
				default: return Error(CodeUnknownApi);
			}
		}

		#region version, uuid
		private static string Version(JsonData body)
		{
			System.Version client;
			System.Version min;
			bool ok = System.Version.TryParse(Text(body, "version"), out client)
				&& System.Version.TryParse(data.version != null ? data.version.min : null, out min)
				&& client >= min;

			JsonData reply = Ok();
			reply["ok"] = ok;
			reply["latest"] = data.version != null ? data.version.latest : "";
			return reply.ToJson();
		}

		// A player who shows a uuid the server knows keeps it; anyone else gets a new one.
		private static string Uuid(JsonData body)
		{
			string uuid = Text(body, "uuid");
			if (string.IsNullOrEmpty(uuid) || !players.ContainsKey(uuid))
			{
				uuid = Guid.NewGuid().ToString("N");
				players[uuid] = new PlayerRecord();
			}

			JsonData reply = Ok();
			reply["uuid"] = uuid;
			return reply.ToJson();
		}

		// A uuid this server has no record of is taken as a player whose record starts afresh.
		private static PlayerRecord FindPlayer(JsonData body)
		{
			string uuid = Text(body, "uuid");
			if (string.IsNullOrEmpty(uuid))
			{
				return null;
			}
			PlayerRecord player;
			if (!players.TryGetValue(uuid, out player))
			{
				player = new PlayerRecord();
				players[uuid] = player;
			}
			return player;
		}
		#endregion

		#region mail
		private static string MailList(JsonData body)
		{
			PlayerRecord player = FindPlayer(body);
			if (player == null) return Error(CodeNoPlayer);

			JsonData mails = new JsonData();
			mails.SetJsonType(JsonType.Array);
			foreach (MailData mail in data.mails)
			{
				if (player.GivenMails.Contains(mail.id)) continue;

				JsonData one = new JsonData();
				one["id"] = mail.id;
				one["title"] = mail.title ?? "";
				one["content"] = mail.content ?? "";
				one["isRead"] = player.ReadMails.Contains(mail.id) ? 1 : 0;
				one["items"] = Items(mail.items);
				mails.Add(one);
			}

			JsonData reply = Ok();
			reply["mails"] = mails;
			return reply.ToJson();
		}

		private static string MailRead(JsonData body)
		{
			PlayerRecord player = FindPlayer(body);
			if (player == null) return Error(CodeNoPlayer);
			MailData mail = FindMail(player, body);
			if (mail == null) return Error(CodeNoMail);

			player.ReadMails.Add(mail.id);

			JsonData reply = Ok();
			reply["mailId"] = mail.id;
			return reply.ToJson();
		}

		// Hands out a mail's rewards once; the mail then leaves the mailbox.
		private static string MailGet(JsonData body)
		{
			PlayerRecord player = FindPlayer(body);
			if (player == null) return Error(CodeNoPlayer);
			MailData mail = FindMail(player, body);
			if (mail == null) return Error(CodeNoMail);
			if (mail.items == null || mail.items.Count == 0) return Error(CodeNothingToTake);

			player.ReadMails.Add(mail.id);
			player.GivenMails.Add(mail.id);

			JsonData reply = Ok();
			reply["mailId"] = mail.id;
			reply["items"] = Items(mail.items);
			return reply.ToJson();
		}

		private static MailData FindMail(PlayerRecord player, JsonData body)
		{
			if (!body.ContainsKey("mailId") || !(body["mailId"].IsInt || body["mailId"].IsLong))
			{
				return null;
			}
			long mailId = (long)body["mailId"];
			if (player.GivenMails.Contains(mailId))
			{
				return null;
			}
			return data.mails.Find(m => m.id == mailId);
		}
		#endregion

		#region activities
		private static ActivityData OpenActivity(int aid, DateTime now)
		{
			return data.activities.Find(a => a.aid == aid && a.IsOpenAt(now));
		}

		// Only the rounds open now are listed.
		private static string ActivityList()
		{
			DateTime now = Clock();
			List<ActivityData> open = data.activities.FindAll(a => a.IsOpenAt(now));

			JsonData reply = Ok();
			reply["activities"] = JsonMapper.ToObject(JsonMapper.ToJson(open));
			return reply.ToJson();
		}

		// state 1 when the round of that kind differs from the one this player was last told of.
		// The first answer to a player only records the round.
		private static string ActivityChanged(JsonData body)
		{
			PlayerRecord player = FindPlayer(body);
			if (player == null) return Error(CodeNoPlayer);
			if (!body.ContainsKey("aid") || !body["aid"].IsInt) return Error(CodeBadBody);

			int aid = (int)body["aid"];
			ActivityData open = OpenActivity(aid, Clock());
			int round = open != null ? open.id : 0;

			int seen;
			int state = 0;
			if (player.SeenRounds.TryGetValue(aid, out seen) && seen != round)
			{
				state = 1;
			}
			player.SeenRounds[aid] = round;

			JsonData reply = Ok();
			reply["aid"] = aid;
			reply["state"] = state;
			return reply.ToJson();
		}
		#endregion

		#region login award
		// Records today as a login day and answers the days counted in the open round and the
		// awards already taken in it.
		private static string LoginUser(JsonData body)
		{
			PlayerRecord player = FindPlayer(body);
			if (player == null) return Error(CodeNoPlayer);

			DateTime now = Clock();
			player.LoginDays.Add(now.Date);

			ActivityData open = OpenActivity(AidLoginAward, now);
			JsonData taken = new JsonData();
			taken.SetJsonType(JsonType.Array);
			int days = 0;
			if (open != null)
			{
				days = LoginDaysIn(player, open);
				Dictionary<string, DateTime> takenInRound;
				if (player.TakenAwards.TryGetValue(open.id, out takenInRound))
				{
					foreach (string awardId in takenInRound.Keys)
					{
						taken.Add(awardId);
					}
				}
			}

			JsonData reply = Ok();
			reply["activityId"] = open != null ? open.id : 0;
			reply["loginDays"] = days;
			reply["taken"] = taken;
			return reply.ToJson();
		}

		// The award of calendar day N needs N login days in the round and is given once.
		private static string LoginAward(JsonData body)
		{
			PlayerRecord player = FindPlayer(body);
			if (player == null) return Error(CodeNoPlayer);
			string awardId = Text(body, "awardId");

			DateTime now = Clock();
			ActivityData open = OpenActivity(AidLoginAward, now);
			int state;
			if (open == null)
			{
				state = AwardOutOfTime;
			}
			else
			{
				int dayIndex = open.awards == null ? -1 : open.awards.FindIndex(a => a.awardId == awardId);
				Dictionary<string, DateTime> takenInRound;
				if (!player.TakenAwards.TryGetValue(open.id, out takenInRound))
				{
					takenInRound = new Dictionary<string, DateTime>();
					player.TakenAwards[open.id] = takenInRound;
				}

				if (dayIndex < 0)
				{
					state = AwardNoSuchAward;
				}
				else if (takenInRound.ContainsKey(awardId))
				{
					state = AwardAlreadyTaken;
				}
				else if (dayIndex + 1 > LoginDaysIn(player, open))
				{
					state = AwardNotEnoughDays;
				}
				else
				{
					takenInRound[awardId] = now.Date;
					state = AwardTaken;
				}
			}

			JsonData reply = Ok();
			reply["state"] = state;
			reply["awardId"] = awardId ?? "";
			return reply.ToJson();
		}

		private static int LoginDaysIn(PlayerRecord player, ActivityData round)
		{
			DateTime from = round.StartTime().Date;
			DateTime to = round.EndTime();
			int days = 0;
			foreach (DateTime day in player.LoginDays)
			{
				if (day >= from && day < to) days++;
			}
			return days;
		}
		#endregion

		#region json
		private static JsonData Ok()
		{
			JsonData reply = new JsonData();
			reply["code"] = CodeOk;
			return reply;
		}

		private static string Error(int code)
		{
			JsonData reply = new JsonData();
			reply["code"] = code;
			return reply.ToJson();
		}

		private static string Text(JsonData body, string key)
		{
			if (!body.ContainsKey(key) || body[key] == null || !body[key].IsString)
			{
				return null;
			}
			return (string)body[key];
		}

		private static JsonData Items(List<ItemData> items)
		{
			JsonData arr = new JsonData();
			arr.SetJsonType(JsonType.Array);
			if (items != null)
			{
				foreach (ItemData item in items)
				{
					JsonData one = new JsonData();
					one["id"] = item.id;
					one["type"] = item.type;
					one["num"] = item.num;
					arr.Add(one);
				}
			}
			return arr;
		}
		#endregion
	}
}
