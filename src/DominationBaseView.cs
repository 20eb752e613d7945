/*
 * Renders one base marker on the domination map. Its lock, clear or next state switches which of
 * three root objects is visible. Draw applies that state first, then writes the quest number into
 * every label and loads one reward icon into every texture. It also names the lock sprite from the
 * base size and battle type. Awake forces the locked look, so nothing shows as cleared or next
 * before Draw runs.
 */
using UnityEngine;
using Heaven.Linq;
using System.Collections.Generic;

public class DominationBaseView : MonoBehaviour
{
	/// <summary>
	/// Set in the inspector; it picks the size letter used in the lock sprite name.
	/// </summary>
	public enum BaseType {
		Small,
		Meddium,
		Large
	}
	public enum BattleType {
		Normal,
		Arena
	}
	public enum State {
		Lock,
		Clear,
		Next,
	}
	[SerializeField]
	private BaseType baseType;
	/// <summary>
	/// SetState reads exactly indexes 0 (Lock), 1 (Clear) and 2 (Next), so this array needs at
	/// least three entries.
	/// </summary>
	[SerializeField]
	private GameObject[] objRoot;
	[SerializeField]
	private UILabel[] txtQuestNumber;
	[SerializeField]
	private UITexture[] texRewardIcon;
	[SerializeField]
	private UISprite sprLockBase;

	private void Awake()
	{
		this.SetState(State.Lock);
	}

	public void Draw(State state, int quest_number, int reward_type, int reward_id, BattleType battleType)
	{
		this.SetState(state);

		if (this.txtQuestNumber != null) {
			// The array is copied into a list only to use ForEach; null entries are skipped.
			var txts = new List<UILabel>(this.txtQuestNumber);
			txts.ForEach(txt => {
				if (txt != null) {
					txt.text = quest_number.ToString();
				}
			});
		}

		if (this.texRewardIcon != null) {
			var texs = new List<UITexture>(this.texRewardIcon);
			texs.ForEach(tex => {
				if (tex != null) {
					// A None reward hides each texture; any other type loads the icon and shows
					// it.
					if (reward_type != (int)DominationDatamodel.ArticleType.None) {
						ItemContext.LoadTexture(tex, reward_type, reward_id);
						// Item-like reward types are drawn at 0.77 of full size and all others at
						// 1.0; z stays 1.
						float scale = 1.0f;
						switch (reward_type)
						{
						case (int)ItemContext.ArticleType.Item:
						case (int)ItemContext.ArticleType.Exchange_Item:
						case (int)ItemContext.ArticleType.Ep_Material:
						case (int)ItemContext.ArticleType.Cp_Item:
						case (int)ItemContext.ArticleType.Pilot_Chip:
							scale = 0.77f;
							break;
						}
						tex.transform.localScale = new Vector3(scale, scale, 1.0f);
						tex.enabled = true;
					} else {
						tex.enabled = false;
					}
				}
			});
		}

		if (sprLockBase) {
			// Example: a Meddium base in a Normal battle gets "base_m_rock"; a Large base in an
			// Arena battle gets "base_l_rock_vs".
			string spriteName = "base_";
			switch (this.baseType)
			{
			case BaseType.Large:
				spriteName += "l";
				break;
			case BaseType.Meddium:
				spriteName += "m";
				break;
			case BaseType.Small:
				spriteName += "s";
				break;
			}
			spriteName += "_rock";
			if (battleType == BattleType.Arena) {
				spriteName += "_vs";
			}
			sprLockBase.spriteName = spriteName;
		}
	}

	/// <summary>
	/// Each root compares against a different value, so exactly one of the three is active.
	/// </summary>
	public void SetState(State state)
	{
		this.objRoot[0].SetActive(state == State.Lock);
		this.objRoot[1].SetActive(state == State.Clear);
		this.objRoot[2].SetActive(state == State.Next);
	}
}
