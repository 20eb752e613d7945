/*
 * Scrollable window that holds the campaign list. It exposes itself through a static Instance and
 * shows top and bottom arrows according to the scroll position.
 */
using UnityEngine;

namespace CampaignList
{
	public class Window : WindowBase
	{
		static Window m_instance;
		[SerializeField]
		public GameObject scrollContainer;
		[SerializeField]
		NGUIScrollPanel scrollPanel;
		[SerializeField]
		private GameObject rootArrowTop;
		[SerializeField]
		private GameObject rootArrowBottom;
		
		public static Window Instance {
			get { return m_instance; }
		}
		
		public NGUIScrollPanel ScrollPanel {
			get { return scrollPanel; }
		}

		/// <summary>
		/// True only while the base window's animation is playing the named clip.
		/// </summary>
		public bool IsWindwoAnim {
			get { return (m_Anim != null && m_Anim.IsPlaying(m_AnimationName)) ? true : false;}
		}

		protected override void Awake()
		{
			base.Awake();
			// Manager.Start reads this value, so it has to be set here in Awake rather than in
			// Start.
			m_instance = this;
		}
		
		protected override void Start()
		{
			base.Start();
			rootArrowTop.SetActive(false);
			rootArrowBottom.SetActive(false);
		}	
			
		protected override void Update()
		{
			base.Update();
			// The arrows change only while scrolling is enabled, and otherwise stay as last set.
			// At value 0.5 both arrows show; at 0.01 only the bottom one shows.
			if (scrollPanel.IsEnableScroll) {
				rootArrowTop.SetActive(scrollPanel.ScrollBar.value > 0.02);
				rootArrowBottom.SetActive(scrollPanel.ScrollBar.value < 0.98);
			}
		}
		
		public static void Clear()
		{
			m_instance = null;
		}	
	}
}
