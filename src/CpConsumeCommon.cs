/// <summary>
/// CP消費の注意書き: 有償CPのみで払うものと、無償CPから先に使うものとで文言を分ける
/// </summary>
public static class CpConsumeCommon
{
	/// <summary>
	/// ショップ購入時のヒント (is_buy == 1 なら有償CPのみ)
	/// </summary>
	public static string GetCpConsumeHintShop(bool isBuyCp)
	{
		return isBuyCp ? Localization.Get("CP_CONSUME_HINT_PAID_ONLY") : Localization.Get("CP_CONSUME_HINT");
	}

	/// <summary>
	/// ガチャを引く時のヒント (g1_type: GameDef.GACHA_POINT_TYPE_*)、CP以外で引くものは空
	/// </summary>
	public static string GetCpConsumeHintGasha(int consumeType)
	{
		switch (consumeType)
		{
			case GameDef.GACHA_POINT_TYPE_CP_BUY:
				return GetCpConsumeHintShop(true);
			case GameDef.GACHA_POINT_TYPE_CP:
				return GetCpConsumeHintShop(false);
			default:
				return string.Empty;
		}
	}
}
