using System.Collections.Generic;
using LitJson;

/// <summary>
/// The limited-time packet round and its packets.
/// </summary>
public class LimitPacketManager : TActivityBean
{
	private List<LimitPacket> packets = new List<LimitPacket>();

	public LimitPacketManager()
	{
	}

	public LimitPacketManager(JsonData data) : base(data)
	{
		JsonData list = ArrayOf(data, "packets");
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				packets.Add(new LimitPacket(list[i]));
			}
		}
	}

	public int GetPackerListCount()
	{
		return packets.Count;
	}

	/// <summary>The packet at index (1-based), or null past the list.</summary>
	public LimitPacket GetPacketItem(int index)
	{
		if (index < 1 || index > packets.Count)
		{
			return null;
		}
		return packets[index - 1];
	}
}
