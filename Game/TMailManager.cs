using System.Collections.Generic;
using LitJson;
using SdkStub;

/// <summary>
/// The player's mailbox as last listed by the server (_Mails, keyed by mail id; null before the
/// first list). Each Net call asks the server and, when it has answered yes, updates the mail here
/// and raises its event. The rewards themselves reach the saved game through the mail menu.
/// </summary>
public class TMailManager
{
	public static Dictionary<long, TMail> _Mails;

	public delegate void MailResponseHandleEvent();
	public static event MailResponseHandleEvent ShowMailsResponse;
	public static event MailResponseHandleEvent LookMailResponse;
	public static event MailResponseHandleEvent GetMailItemResponse;

	public static TMail GetMailById(long mailId)
	{
		TMail mail = null;
		if (_Mails != null)
		{
			_Mails.TryGetValue(mailId, out mail);
		}
		return mail;
	}

	public static void RemoveMailById(long mailId)
	{
		if (_Mails != null)
		{
			_Mails.Remove(mailId);
		}
	}

	public static void NetShowMails()
	{
		JsonData body = new JsonData();
		body["uuid"] = TUuid.GetUuid();
		GameServer.Request("mail/list", body.ToJson(), ShowMailsReply);
	}

	public static void NetLookMail(long mailId)
	{
		GameServer.Request("mail/read", MailBody(mailId), LookMailReply);
	}

	public static void NetGetMail(long mailId)
	{
		GameServer.Request("mail/get", MailBody(mailId), GetMailReply);
	}

	private static string MailBody(long mailId)
	{
		JsonData body = new JsonData();
		body["uuid"] = TUuid.GetUuid();
		body["mailId"] = mailId;
		return body.ToJson();
	}

	private static void ShowMailsReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			return;
		}

		Dictionary<long, TMail> mails = new Dictionary<long, TMail>();
		JsonData list = res["mails"];
		for (int i = 0; i < list.Count; i++)
		{
			JsonData one = list[i];
			TMail mail = new TMail();
			mail._title = (string)one["title"];
			mail._content = (string)one["content"];
			mail._isRead = (int)one["isRead"];
			mail._isGet = 0;
			ReadItems(one["items"], mail._items);
			mail._isHaveItem = mail._items.Count > 0;
			mails[(long)one["id"]] = mail;
		}
		_Mails = mails;

		if (ShowMailsResponse != null)
		{
			ShowMailsResponse();
		}
	}

	private static void LookMailReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			return;
		}

		TMail mail = GetMailById((long)res["mailId"]);
		if (mail != null)
		{
			mail._isRead = 1;
		}

		if (LookMailResponse != null)
		{
			LookMailResponse();
		}
	}

	// The server has handed the rewards out and dropped the mail; here it stays, marked taken,
	// until the mail menu removes it.
	private static void GetMailReply(string reply)
	{
		JsonData res = JsonMapper.ToObject(reply);
		if ((int)res["code"] != 0)
		{
			return;
		}

		TMail mail = GetMailById((long)res["mailId"]);
		if (mail != null)
		{
			mail._isRead = 1;
			mail._isGet = 1;
			mail._items.Clear();
			ReadItems(res["items"], mail._items);
		}

		if (GetMailItemResponse != null)
		{
			GetMailItemResponse();
		}
	}

	// Rewards of one prop id are added together.
	private static void ReadItems(JsonData items, Dictionary<int, TMail.TMailItem> into)
	{
		for (int i = 0; items != null && i < items.Count; i++)
		{
			int id = (int)items[i]["id"];
			TMail.TMailItem item;
			if (!into.TryGetValue(id, out item))
			{
				item = new TMail.TMailItem();
				item.Type = (int)items[i]["type"];
				into[id] = item;
			}
			item.Num += (int)items[i]["num"];
		}
	}
}
