namespace CommonTrader
{
	/// <summary>
	/// One offer of a trader: the server's data (Data) and the resource it is paid with
	/// (CostType).
	/// </summary>
	public class CommonTraderItem
	{
		public ServerCommonData Data { get; private set; }

		public TraderType CostType { get; private set; }

		/// <summary>
		/// A ring offer is paid with the chip its product type names.
		/// </summary>
		public CommonTraderItem(SSvRingList ring)
		{
			Data = ServerCommonData.CreateFromSSvRingList(ring);
			if (ring.type == (int)SSCpProductDataType.KourinChip) CostType = TraderType.KourinChip;
			else if (ring.type == (int)SSCpProductDataType.RaidChip) CostType = TraderType.RaidChip;
			else if (ring.type == (int)SSCpProductDataType.TouhaChip) CostType = TraderType.TouhaChip;
			else if (ring.type == (int)SSCpProductDataType.SpecialChip) CostType = TraderType.SpecialChip;
			else CostType = TraderType.SChip;
		}

		public CommonTraderItem(SSvArenaMedalList medal)
		{
			Data = ServerCommonData.CreateFromSSvArenaMedalList(medal);
			CostType = TraderType.Medal;
		}

		public CommonTraderItem(SSvPilotChipTicketList ticket)
		{
			Data = ServerCommonData.CreateFromSSvPilotChipTicketList(ticket);
			CostType = TraderType.PilotParts;
		}

		public CommonTraderItem(SSvChipUnitList chip)
		{
			Data = ServerCommonData.CreateFromSSvChipUnitList(chip);
			CostType = TraderType.SSChip;
		}

		public CommonTraderItem(SSvTicketUnitList ticket)
		{
			Data = ServerCommonData.CreateFromSSvTicketUnitList(ticket);
			CostType = TraderType.awakeningUnit;
		}

		public CommonTraderItem(SSvCrossomegaUnitList unit)
		{
			Data = ServerCommonData.CreateFromSSvCrossomegaUnitList(unit);
			CostType = TraderType.crossOmegaUnit;
		}

		public int ID { get { return Data.id; } }

		public int BaseID { get { return Data.base_id; } }

		public int ItemType { get { return Data.item_type; } }

		public string Name { get { return Data.name; } }

		public int ItemNum
		{
			get { return Data.num; }
			set { Data.num = value; }
		}

		public int CostNum { get { return Data.cost_num; } }

		public int CostItemID { get { return CostType.ToItemID(); } }

		/// <summary>
		/// Trades left; -1 without limit.
		/// </summary>
		public int RemainingCount
		{
			get { return Data.remain; }
			set { Data.remain = value; }
		}

		/// <summary>
		/// End of the sale in milliseconds; 0 without limit.
		/// </summary>
		public long Limit { get { return Data.limit; } }

		public string LimitString
		{
			get
			{
				if (Limit == 0L)
				{
					return Localization.Get("COMMON_TRADER_TXT_TIME_UNLIMITED");
				}
				return Localization.Get("COMMON_TRADER_TXT_TIME_LIMIT").Replace("[time]", TimeUtil.GetDateTime(Limit, true).ToString("yyyy/MM/dd HH:mm:ss"));
			}
		}

		public long StartTime { get { return Data.start; } }

		public int SortNo { get { return Data.sort; } }

		/// <summary>
		/// True for an offer picked up as recommended.
		/// </summary>
		public bool IsDiscount { get { return Data.pickup_flg != 0; } }

		/// <summary>
		/// Replaces the server data with the server's new state of this offer.
		/// </summary>
		public void OverrideServerData(ServerCommonData data)
		{
			Data = data;
		}
	}
}
