// Stand-in for the game's server: the shapes of its data file (server.json) and of one player's record.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SdkStub
{
	// server.json as a whole.
	internal class ServerData
	{
		public VersionData version;
		public List<MailData> mails;
		public List<ActivityData> activities;
	}

	internal class VersionData
	{
		public string min;     // oldest client version the server still serves
		public string latest;
	}

	internal class ItemData
	{
		public int id;     // prop id (0 gems, 401.. props)
		public int type;   // prop group (0 gems, 1 nutrient, 400 props)
		public int num;
	}

	internal class MailData
	{
		public long id;
		public string title;
		public string content;
		public List<ItemData> items;
	}

	// One activity round. aid is the kind (1 login award, 2 daily mission, 3 limited packet,
	// 4 limited shop, 5 mystery shop); id tells one round from the next of the same kind.
	internal class ActivityData
	{
		public int id;
		public int aid;
		public string start;   // "yyyy-MM-dd HH:mm:ss", local time
		public string end;
		public string des;
		public List<LoginDayData> awards;        // login award calendar, day by day
		public List<ExchangeData> exchanges;     // daily mission: fake-coin exchanges
		public List<PacketData> packets;         // limited-time packets
		public List<ShopItemData> shop;          // limited shop and mystery shop

		public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

		public DateTime StartTime()
		{
			return DateTime.ParseExact(start, TimeFormat, CultureInfo.InvariantCulture);
		}

		public DateTime EndTime()
		{
			return DateTime.ParseExact(end, TimeFormat, CultureInfo.InvariantCulture);
		}

		public bool IsOpenAt(DateTime now)
		{
			return StartTime() <= now && now < EndTime();
		}
	}

	internal class LoginDayData
	{
		public string awardId;
		public List<ItemData> items;
	}

	internal class ExchangeData
	{
		public int type;   // 1 paid from the running coin total, 2 once per round by one game's coins
		public int num;    // coins needed
		public List<ItemData> items;
	}

	internal class PacketData
	{
		public int id;
		public int rmb;
		public List<ItemData> items;
	}

	internal class ShopItemData
	{
		public int id;
		public int percent;   // limited shop: price in percent of the normal price; mystery shop: price in gems
		public List<ItemData> items;
	}

	// What the server remembers of one player (kept in the data folder, GameServer.PlayersFile).
	internal class PlayerRecord
	{
		public HashSet<long> ReadMails = new HashSet<long>();
		public HashSet<long> GivenMails = new HashSet<long>();          // rewards handed out, mail removed
		public HashSet<DateTime> LoginDays = new HashSet<DateTime>();    // dates only
		public Dictionary<int, Dictionary<string, DateTime>> TakenAwards = new Dictionary<int, Dictionary<string, DateTime>>();   // activity id -> award id -> day taken
		public Dictionary<int, int> SeenRounds = new Dictionary<int, int>();   // aid -> activity id last answered
	}
}
