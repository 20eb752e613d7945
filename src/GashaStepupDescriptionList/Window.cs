/*
 * A step-up description window that publishes its latest instance through a static property and
 * exposes its scroll panel.
 */
using UnityEngine;

namespace GashaStepupDescriptionList
{
	public class Window : WindowBase
	{
		/// <summary>
		/// ウィンドウのインスタンス
		/// </summary>
		private static Window m_instance;

		[SerializeField] public GameObject scrollContainer;

		[SerializeField] private NGUIScrollPanel scrollPanel;


		/// <summary>
		/// ウィンドウのインスタンスの取得
		/// </summary>
		public static Window Instance
		{
			get
			{
				return Window.m_instance;
			}
		}

		public NGUIScrollPanel ScrollPanel
		{
			get
			{
				return this.scrollPanel;
			}
		}

		public bool IsWindwoAnim
		{
			get
			{
				// True only while the base class animation exists and is playing the named clip.
				return m_Anim != null && m_Anim.IsPlaying( m_AnimationName ) ? true : false;
			}
		}

		protected override void Awake()
		{
			base.Awake();

			// Each Awake overwrites the static instance. Only Clear resets it, so callers must
			// clear it when the window goes away.
			Window.m_instance = this;
		}

		protected override void Start()
		{
			base.Start();
		}

		protected override void Update()
		{
			base.Update();

			if( this.scrollPanel.IsEnableScroll )
			{

			}
		}

		public static void Clear()
		{
			Window.m_instance = null;
		}
	}
}
