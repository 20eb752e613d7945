/*
 * Keeps a static handle to the Sally window and shows left and right scroll arrows from the scroll
 * position. Awake stores the instance and Clear resets it, so Instance is null before Awake and
 * after Clear. Start hides both arrows, and Update re-evaluates them each frame while the panel
 * can scroll.
 */
using UnityEngine;

///
/// サリーウィンドウ
///
namespace MyPage
{
	namespace Sally
	{
		public class Window : WindowBase
		{
			static Window m_instance = null;
			public static Window Instance
			{
				get { return m_instance; }
			}

			[SerializeField]
			public GameObject scrollContainer;

			[SerializeField]
			NGUIScrollPanel scrollPanel;

			public NGUIScrollPanel ScrollPanel 
			{ 
				get
				{
					return scrollPanel;
				}
			}

			[SerializeField]
			GameObject rootArrowLeft;
			[SerializeField]
			GameObject rootArrowRight;


			public bool IsWindwoAnim
			{
				// True only while the inherited animation component exists and is playing the clip
				// named by m_AnimationName.
				get { return m_Anim != null && m_Anim.IsPlaying(m_AnimationName); }
			}

			//-------------------------------------

			protected override void Awake()
			{
				base.Awake();
				// A later Awake on another Window overwrites this handle, and it is reset only by
				// an explicit Clear call.
				m_instance = this;
			}

			protected override void Start()
			{
				base.Start();

				rootArrowLeft.SetActive(false);
				rootArrowRight.SetActive(false);
			}

			protected override void Update()
			{
				base.Update();

				// While scrolling is disabled the arrows keep their last state, which stays hidden
				// unless scrolling was enabled earlier.
				if (scrollPanel.IsEnableScroll)
				{
					// Small margins at each end: a value of 0.5 shows both arrows, 0.01 only the
					// right one and 0.99 only the left one.
					rootArrowLeft.SetActive(scrollPanel.ScrollBar.value > 0.02f);
					rootArrowRight.SetActive(scrollPanel.ScrollBar.value < 0.98f);
				}
			}

			//----------------------------------------

			public static void Clear()
			{
				m_instance = null;
			}
		}
	}
}
