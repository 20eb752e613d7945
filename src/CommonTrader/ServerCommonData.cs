namespace CommonTrader
{
	/// <summary>
	/// A trader's offer as the server sends it, in one form for every kind of trader: the item got
	/// (base id, group, type, name, number), its cost, how many times it can still be traded (-1
	/// without limit), its sale period in milliseconds (0 without limit), its sort order, and
	/// whether it is picked up.
	/// </summary>
	public class ServerCommonData
	{
		public int type;
		public int id;
		public int base_id;
		public int group_id;
		public int item_type;
		public string name;
		public int num;
		public int cost_num;
		public long start;
		public long limit;
		public int remain;
		public int sort;
		public int pickup_flg;

		public static ServerCommonData CreateFromSSvRingList(SSvRingList ring)
		{
			ServerCommonData data = new ServerCommonData();
			data.type = ring.type;
			data.id = ring.id;
			data.base_id = ring.base_id;
			data.group_id = ring.group_id;
			data.item_type = ring.item_type;
			data.name = ring.name;
			data.num = ring.num;
			data.cost_num = ring.ring_num;
			data.start = ring.start;
			data.limit = ring.limit;
			data.remain = ring.remain;
			data.sort = ring.sort;
			return data;
		}

		public static ServerCommonData CreateFromSSvArenaMedalList(SSvArenaMedalList medal)
		{
			ServerCommonData data = new ServerCommonData();
			data.id = medal.id;
			data.base_id = medal.base_id;
			data.group_id = medal.group_id;
			data.item_type = medal.item_type;
			data.name = medal.name;
			data.num = medal.num;
			data.cost_num = medal.medal_num;
			data.limit = medal.limit;
			data.remain = medal.remain;
			data.sort = medal.sort;
			return data;
		}

		public static ServerCommonData CreateFromSSvPilotChipTicketList(SSvPilotChipTicketList ticket)
		{
			ServerCommonData data = new ServerCommonData();
			data.id = ticket.id;
			data.base_id = ticket.base_id;
			data.group_id = ticket.group_id;
			data.item_type = ticket.item_type;
			data.name = ticket.name;
			data.num = ticket.num;
			data.cost_num = ticket.ticket_num;
			data.limit = ticket.limit;
			data.remain = ticket.remain;
			data.sort = ticket.sort;
			data.pickup_flg = ticket.pickup_flg;
			return data;
		}

		public static ServerCommonData CreateFromSSvChipUnitList(SSvChipUnitList chip)
		{
			ServerCommonData data = new ServerCommonData();
			data.id = chip.id;
			data.base_id = chip.base_id;
			data.group_id = chip.group_id;
			data.item_type = chip.item_type;
			data.name = chip.name;
			data.num = chip.num;
			data.cost_num = chip.chip_num;
			data.limit = chip.limit;
			data.remain = chip.remain;
			data.sort = chip.sort;
			return data;
		}

		public static ServerCommonData CreateFromSSvTicketUnitList(SSvTicketUnitList ticket)
		{
			ServerCommonData data = new ServerCommonData();
			data.id = ticket.id;
			data.base_id = ticket.base_id;
			data.group_id = ticket.group_id;
			data.name = ticket.name;
			data.num = ticket.num;
			data.cost_num = ticket.ticket_num;
			data.limit = ticket.limit;
			data.remain = ticket.remain;
			data.sort = ticket.sort;
			return data;
		}

		/// <summary>
		/// A cross omega unit offer: one unit, paid in gold.
		/// </summary>
		public static ServerCommonData CreateFromSSvCrossomegaUnitList(SSvCrossomegaUnitList unit)
		{
			ServerCommonData data = new ServerCommonData();
			data.id = unit.id;
			data.base_id = unit.base_id;
			data.group_id = unit.group_id;
			data.name = unit.name;
			data.num = 1;
			data.cost_num = unit.gold_num;
			data.limit = unit.limit;
			data.remain = unit.remain;
			data.sort = unit.sort;
			return data;
		}
	}
}
