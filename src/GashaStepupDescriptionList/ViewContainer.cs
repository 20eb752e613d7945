/*
 * Fills one row of the step-up gacha description list, which shows either a step's cost and payout
 * or a plain text message. Setting shows the description plane for one step. SettingWarning and
 * SettingMessage hide that plane and show the message plane instead, so each call fully decides
 * which plane is visible.
 */
using UnityEngine;

namespace GashaStepupDescriptionList
{
	public class ViewContainer : MonoBehaviour
	{
		[SerializeField] private GameObject m_descriptionPlane;
		[SerializeField] private GameObject m_messagePlane;
		[SerializeField] private UILabel    m_stepIdxLabel;
		[SerializeField] private GameObject m_compensationObj;
		[SerializeField] private UITexture  m_costIconTex;
		[SerializeField] private UILabel	m_costLabel;
		[SerializeField] private UILabel    m_unitNumLabel;
		[SerializeField] private UILabel    m_ssrPerLabel;
		[SerializeField] private UILabel    m_bonusLabel;

		[SerializeField] private UILabel    m_descriptionLabel;

		private SSvGachaStepInfo m_data;

		public void Setting( int idx_, SSvGachaStepInfo data_ )
		{
			m_data = data_;

			m_descriptionPlane.SetActive( true );
			m_messagePlane.SetActive( false );

			// Steps are shown one-based: index 0 displays as 1.
			m_stepIdxLabel.text = ( idx_ + 1 ).ToString();

			// Only the ticket case loads a cost icon, from need_item_id. A need type not listed
			// here leaves the compensation object in its previous state.
			switch( m_data.need_type )
			{
				case SupportConvert.GACHA_NEED_TYPE.GACHA_NEED_TYPE_TICKET:
					m_compensationObj.SetActive( false );
					TextureLoader.Set( m_costIconTex, TextureUtil.Path.ITEM_ICON, TextureUtil.GetFilename( TextureUtil.Path.ITEM_ICON, m_data.need_item_id ) );
					break;

				case SupportConvert.GACHA_NEED_TYPE.GACHA_NEED_TYPE_GEM_ONLY:
					m_compensationObj.SetActive( false );
					break;

				case SupportConvert.GACHA_NEED_TYPE.GACHA_NEED_TYPE_FREE:
					m_compensationObj.SetActive( true );
					break;
			}

			// For example, need_num 10 reads ×10.
			m_costLabel.text = "×" + m_data.need_num.ToString();

			m_unitNumLabel.text = m_data.unit_num.ToString();
			// Rate and bonus arrive as ready-made strings and are shown unchanged.
			m_ssrPerLabel.text = m_data.ssr_rate;
			m_bonusLabel.text = m_data.bonus;
		}

		public void SettingWarning()
		{
			m_descriptionPlane.SetActive( false );
			m_messagePlane.SetActive( true );

			// SettingMessage does not reset this size, so a reused row keeps size 21 afterwards.
			m_descriptionLabel.fontSize = 21;
			// The leading newlines push the heading down the message plane; the bracketed tags are
			// NGUI color markup.
			m_descriptionLabel.text = "\n\n\n[FFFFFF]注意事項[-]";
		}

		public void SettingMessage( string Message_ )
		{
			m_descriptionPlane.SetActive( false );
			m_messagePlane.SetActive( true );
			// Wraps the message in an NGUI color tag that is closed by [-].
			m_descriptionLabel.text = "[F4FF7F]" + Message_ + "[-]";
		}
	}
}
