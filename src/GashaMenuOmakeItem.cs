using UnityEngine;

public class GashaMenuOmakeItem : MonoBehaviour {

	[SerializeField]
	private UILabel	m_txt_Title;	//おまけ系ガシャのタイトル
	
	/// <summary>
	/// 初期処理
	/// </summary>
	/// <param name="gasha">
	/// ガシャ対象データ
	/// </param>
	public void Init( SSvGachaList gasha ) {

		// Shows the gacha name followed by the localized bonus suffix.
		m_txt_Title.text = gasha.name + Localization.Get("GASHA_MAIN_BONUS_TXT_BONUS_POSTFIX");
	}
	
}
