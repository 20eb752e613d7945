/*
 * Fills one row of the battle result detail list from a single SSvGekitaiResultInfo record.
 * SetData builds two strings from the gekitai message table and the record's parameters. It then
 * switches on info_type to choose which container is shown and which labels, icon or texture
 * receive the strings.
 */
using System;
using UnityEngine;

public class DefeatResultDetailItem : MonoBehaviour
{
	[SerializeField]
	private GameObject nullTurn;

	[SerializeField]
	private GameObject nullPlayer;

	[SerializeField]
	private GameObject nullDamage;

	[SerializeField]
	private GameObject nullIcon;

	[SerializeField]
	private UILabel txtTurn1;

	[SerializeField]
	private UILabel txtTurn2;

	[SerializeField]
	private UILabel txtIcon1;

	[SerializeField]
	private UILabel txtIcon2;

	[SerializeField]
	private UILabel txtDamage1;

	[SerializeField]
	private UILabel txtDamage2;

	[SerializeField]
	private UILabel txtDamage3;

	[SerializeField]
	private UITexture texIcon;

	[SerializeField]
	private DefeatIconBase icon;

	public void SetData(SSvGekitaiResultInfo d)
	{
		// Every container is reset before the type switch so a reused row keeps nothing of its
		// previous record; only nullIcon starts visible, and the type 6 branch turns it off.
		this.nullTurn.SetActive(false);
		this.nullDamage.SetActive(false);
		this.nullPlayer.SetActive(false);
		this.nullIcon.SetActive(true);
		this.icon.Off();

		// テキスト取得
		SSvMessageGekitaiBaseData msg1 = Array.Find(DataContext.msg_gekitai_base, (SSvMessageGekitaiBaseData b) => (b.id == d.text1_id));
		SSvMessageGekitaiBaseData msg2 = Array.Find(DataContext.msg_gekitai_base, (SSvMessageGekitaiBaseData b) => (b.id == d.text2_id));

		// Array.Find returns null when no message id matches, so the format falls back to {0} and
		// the raw parameter is shown unchanged; for example, a missing text1_id with param1_str
		// "12" yields "12".
		string format1 = msg1 == null ? "{0}" : msg1.message;
		string format2 = msg2 == null ? "{0}" : msg2.message;

		string text1 = string.Format(format1, d.param1_str);
		string text2 = string.Format(format2, d.param2_str);

		if (d.info_type == 1) // ターン
		{
			this.nullTurn.SetActive(true);

			this.txtTurn1.text = text1;
			this.txtTurn2.text = text2;
		}
		else if (d.info_type == 2) // プレイヤー
		{
			this.nullPlayer.SetActive(true);

			this.txtIcon1.text = text1;
			this.txtIcon2.text = text2;

			// アイコンデータ
			var data = DefeatEventData.Instance;

			// Help units are checked first and the method returns as soon as one matches; only
			// otherwise is the id looked up as a card unique id, and if neither lookup hits, the
			// icon stays off.
			SSvGekitaiHelpUnit helpUnit = Array.Find(data.Result.help_unit_list, (SSvGekitaiHelpUnit u) => (u.user_id == d.uniq_id));
			if (helpUnit != null)
			{
				this.icon.Set(helpUnit);
				return;
			}

			SSvCard card = UnitCardListDataModel.Instance.GetCardByUniqId(d.uniq_id);
			if (card != null)
			{
				this.icon.Set(card, null, data.IsBonus(card.bid), null);
			}
		}
		else if (d.info_type == 3) // おまけ
		{
			this.nullPlayer.SetActive(true);

			// Text1 is not used here; the left label gets the skill name instead, and the ability
			// texture is shown only when base_id is found in the skill table.
			this.txtIcon2.text = text2;

			SSvSkillGekitaiBonusBaseData skb = Array.Find(DataContext.skill_gekitai, (SSvSkillGekitaiBonusBaseData g) => g.id == d.base_id);
			if (skb != null)
			{
				txtIcon1.text = skb.name;
				TextureLoader.SetBasename(this.texIcon, TextureUtil.Path.ABILITY_ICON, skb.icon, null, false);
				this.texIcon.gameObject.SetActive(true);
			}
		}
		else if (d.info_type == 4) // 総ダメージ
		{
			this.nullDamage.SetActive(true);

			// Total damage fills only the third label and blanks the other two, while the
			// per-player case below fills the first two and blanks the third.
			this.txtDamage1.text = string.Empty;
			this.txtDamage2.text = string.Empty;
			this.txtDamage3.text = text2;
		}
		else if (d.info_type == 5) // プレイヤーダメージ
		{
			this.nullDamage.SetActive(true);

			this.txtDamage1.text = text1;
			this.txtDamage2.text = text2;
			this.txtDamage3.text = string.Empty;
		}
		else if (d.info_type == 6) // サポート
		{
			this.nullPlayer.SetActive(true);
			this.nullIcon.SetActive(false);

			this.txtIcon1.text = text1;
			this.txtIcon2.text = text2;
		}
		else // エラー
		{
			this.txtIcon1.text = "エラー！";
			this.txtIcon2.text = string.Format("Type = {0}", d.info_type);
		}
	}
}
