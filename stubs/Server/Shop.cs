// The game server's stand-in, SHOP group: the cp products and premium packs on sale (rows cp_product
// and premium_offer of basedata.json), the start of a purchase (the player's age and monthly limit,
// the guardian's consent for a minor), the birthday, and the completion of a purchase from the store's
// receipt, which adds the product's cp to the player. The store itself is not here: the game's store
// stand-in answers unpaid, so a purchase is only completed where a test makes the store pay.
using System;
using System.Collections.Generic;
using System.Text.Json;

public static class Shop
{
	// Error codes the game's shop handles: 50208 is the age-based charge limit (no birthday known, or
	// a minor's monthly limit reached), on which the game asks the birthday again; 50301 drops an
	// offer that is not (or no longer) on sale; 301 is a receipt the server does not accept.
	const int AgeLimit = 50208;
	const int OfferGone = 50301;
	const int InvalidReceipt = 301;

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "iap/CpProductList.do":
			// IapCpProductListResponse: the cp products, with price and what each adds
			Dictionary<string, object> products = GameCalls.Ok();
			products["product_list"] = new List<JsonElement>(BaseData.Table("cp_product"));
			return products;
		case "game/OfferPremiumList.do":
			return OfferPremiumList(player);
		case "iap/UserAgeChangeExec.do":
			// IapUserAgeChangeExecResponse: the birthday is kept; limit is the monthly limit it gives
			player.birthday = new DateTime(int.Parse(GameCalls.Field(form, "year")), int.Parse(GameCalls.Field(form, "month")), int.Parse(GameCalls.Field(form, "day"))).ToString("yyyy-MM-dd");
			players.Save();
			Dictionary<string, object> age = GameCalls.Ok();
			age["limit"] = MonthlyLimit(player);
			return age;
		case "google/StartIapPurchaseGoogle.do":
			return StartPurchase(player, GameCalls.Field(form, "product_id"), long.Parse("0" + GameCalls.Field(form, "offer_id")), players);
		case "iap/ConfirmIapUnderAge.do":
			// IapConfirmIapUnderAgeResponse: the guardian consented to the pending purchase
			if (string.IsNullOrEmpty(player.iap_uniq_id) || player.iap_uniq_id != GameCalls.Field(form, "uuid"))
			{
				return GameCalls.Error("no such purchase");
			}
			Dictionary<string, object> confirmed = GameCalls.Ok();
			confirmed["item_id"] = player.iap_product_id;
			confirmed["uniq_id"] = player.iap_uniq_id;
			return confirmed;
		case "google/CompleteIapPurchaseGoogle.do":
			return CompletePurchase(player, GameCalls.Field(form, "receipt_data"), players);
		case "game/UserCpOrder.do":
			// GameUserCpOrderResponse: the goods list's cp history, the player's cp as of today by
			// kind (SSvCpOrder type 1 paid: bought this month and held, type 0 free: held)
			Dictionary<string, object> order = GameCalls.Ok();
			string today = DateTime.Now.ToString("yyyy/MM/dd");
			order["order"] = new object[]
			{
				new Dictionary<string, object> { { "idx", 1 }, { "type", 1 }, { "day", today }, { "num", player.cp_buy + Spent(player) }, { "remain", player.cp_buy } },
				new Dictionary<string, object> { { "idx", 2 }, { "type", 0 }, { "day", today }, { "num", player.cp_free }, { "remain", player.cp_free } },
			};
			return order;
		case "game/PremiumFree.do":
			return PremiumFree(player, long.Parse("0" + GameCalls.Field(form, "offer_id")), players);
		}
		return null;
	}

	// GamePremiumFreeResponse: a free premium pack (a premium_offer row with a name, which the game
	// lists as free) taken: its free cp added and the pack the player's for 30 days; a pack the
	// player already runs, or an offer that is no free pack, is refused.
	static Dictionary<string, object> PremiumFree(Player player, long offerId, Players players)
	{
		JsonElement row;
		if (!FindRow("premium_offer", "offer_id", offerId.ToString(), out row) || string.IsNullOrEmpty(row.GetProperty("name").GetString()))
		{
			Dictionary<string, object> gone = GameCalls.Error("no such free pack");
			gone["res"] = OfferGone;
			return gone;
		}
		if (player.premium_end > GameCalls.Now())
		{
			return GameCalls.Refusal("a premium pack is already running");
		}
		player.cp_free += row.GetProperty("add_cp_free").GetInt32();
		player.premium_offer_id = offerId;
		player.premium_end = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();
		players.Save();
		return GameCalls.Ok();
	}

	// GameOfferPremiumListResponse: the premium packs on sale, their bonus, and the player's own pack
	// (its name and end time; none bought gives end 0, so the game lists the packs).
	static Dictionary<string, object> OfferPremiumList(Player player)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		List<object> offers = new List<object>();
		List<object> bonus = new List<object>();
		foreach (JsonElement row in BaseData.Table("premium_offer"))
		{
			offers.Add(row);
			bonus.Add(new Dictionary<string, object>
			{
				{ "offer_id", row.GetProperty("offer_id").GetInt64() },
				{ "time", 0 },
				{ "prize", new object[] { new Dictionary<string, object> { { "id", 1 }, { "idx", 1 }, { "p_type", 5 }, { "p_id", 0 }, { "p_num", row.GetProperty("add_cp_free").GetInt32() }, { "name", "CP" } } } },
			});
		}
		JsonElement bought;
		bool has = FindRow("premium_offer", "offer_id", player.premium_offer_id.ToString(), out bought);
		reply["offer"] = offers;
		reply["bonus"] = bonus;
		reply["pack_type"] = has ? bought.GetProperty("product_id").GetString() : string.Empty;
		reply["p_time"] = player.premium_end;
		reply["mission_fg"] = 0;
		reply["bonus_cnt"] = bonus.Count;
		reply["mind_rate"] = has ? 1.5 : 1.0;
		reply["skill_rate"] = has ? 1.5 : 1.0;
		return reply;
	}

	// IapGoogleStartIapPurchaseGoogleResponse: the product (or premium offer) must be on sale; a player
	// whose birthday the server does not know is asked for it; a minor is held to a monthly limit and
	// needs the guardian's consent. The purchase waits for the store's receipt under a new uniq_id.
	static Dictionary<string, object> StartPurchase(Player player, string productId, long offerId, Players players)
	{
		JsonElement row;
		if (offerId > 0 ? !FindOffer(offerId, out row) || row.GetProperty("product_id").GetString() != productId : !FindRow("cp_product", "product_id", productId, out row))
		{
			Dictionary<string, object> gone = GameCalls.Error("this product is not on sale");
			gone["res"] = OfferGone;
			return gone;
		}
		if (string.IsNullOrEmpty(player.birthday))
		{
			Dictionary<string, object> needAge = GameCalls.Error("enter your birthday");
			needAge["res"] = AgeLimit;
			return needAge;
		}
		int limit = MonthlyLimit(player);
		if (limit > 0 && Spent(player) + row.GetProperty("price").GetInt32() > limit)
		{
			Dictionary<string, object> over = GameCalls.Error("this purchase goes over the monthly limit of " + limit + " for your age");
			over["res"] = AgeLimit;
			return over;
		}
		player.iap_uniq_id = Guid.NewGuid().ToString("N");
		player.iap_product_id = productId;
		player.iap_offer_id = offerId;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["need_parental_confirm"] = limit > 0 ? 1 : 0;
		reply["item_id"] = productId;
		reply["uniq_id"] = player.iap_uniq_id;
		return reply;
	}

	// IapGoogleCompleteIapPurchaseGoogleResponse: the store's receipt (its purchase data: orderId,
	// productId, developerPayload = the uniq_id of the started purchase) must match the pending
	// purchase; then the product's cp is added and cp is the player's new total.
	static Dictionary<string, object> CompletePurchase(Player player, string receipt, Players players)
	{
		string payload = null, productId = null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(receipt))
			{
				payload = doc.RootElement.GetProperty("developerPayload").GetString();
				productId = doc.RootElement.GetProperty("productId").GetString();
			}
		}
		catch (Exception)
		{
		}
		JsonElement row;
		bool known = player.iap_offer_id > 0 ? FindOffer(player.iap_offer_id, out row) : FindRow("cp_product", "product_id", player.iap_product_id, out row);
		if (string.IsNullOrEmpty(player.iap_uniq_id) || payload != player.iap_uniq_id || productId != player.iap_product_id || !known)
		{
			Dictionary<string, object> invalid = GameCalls.Error("invalid receipt");
			invalid["res"] = InvalidReceipt;
			return invalid;
		}
		player.cp_buy += row.GetProperty("add_cp_buy").GetInt32();
		player.cp_free += row.GetProperty("add_cp_free").GetInt32();
		player.cp_spent = Spent(player) + row.GetProperty("price").GetInt32();
		player.cp_spent_month = DateTime.Now.ToString("yyyyMM");
		JsonElement premium;
		if (player.iap_offer_id > 0 && FindRow("premium_offer", "offer_id", player.iap_offer_id.ToString(), out premium))
		{
			player.premium_offer_id = player.iap_offer_id;
			player.premium_end = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();
		}
		player.iap_uniq_id = null;
		player.iap_product_id = null;
		player.iap_offer_id = 0;
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["cp"] = player.cp_buy + player.cp_free;
		reply["cp_destination"] = 0;
		reply["stat"] = 0;
		return reply;
	}

	// The monthly limit of a minor: 5000 under 16, 10000 under 20, none (0) from 20.
	static int MonthlyLimit(Player player)
	{
		DateTime birth = DateTime.Parse(player.birthday);
		DateTime today = DateTime.Now.Date;
		int years = today.Year - birth.Year - (today < birth.AddYears(today.Year - birth.Year) ? 1 : 0);
		return years < 16 ? 5000 : years < 20 ? 10000 : 0;
	}

	// What the player spent this month.
	static int Spent(Player player)
	{
		return player.cp_spent_month == DateTime.Now.ToString("yyyyMM") ? player.cp_spent : 0;
	}

	// an offer on sale: a premium pack, or one of my page's special store offers (MyPage.SpecialOffers)
	static bool FindOffer(long offerId, out JsonElement found)
	{
		return FindRow("premium_offer", "offer_id", offerId.ToString(), out found) || FindRow("special_offer", "offer_id", offerId.ToString(), out found);
	}

	static bool FindRow(string table, string key, string value, out JsonElement found)
	{
		foreach (JsonElement row in BaseData.Table(table))
		{
			if (row.GetProperty(key).ToString() == value)
			{
				found = row;
				return true;
			}
		}
		found = default(JsonElement);
		return false;
	}
}
