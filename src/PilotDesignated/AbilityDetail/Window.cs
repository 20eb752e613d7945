/*
 * WindowBase subclass for the ability detail window; Instance returns the last awakened window
 * until Clear nulls it, and IsWindwoAnim is true while its animation plays.
 */
using UnityEngine;

namespace PilotDesignated
{
namespace AbilityDetail
{
	public class Window : WindowBase
	{
		private static Window m_instance;

		public static Window Instance
		{
			get { return m_instance; }
		}

		/// <summary>
		///ウインドウアニメ制御
		/// </summary>
		public bool IsWindwoAnim
		{
			get { return m_Anim != null && m_Anim.IsPlaying(m_AnimationName) == true ? true : false; }
		}

		protected override void Awake()
		{
			base.Awake();
			m_instance = this;
		}

		protected override void Start()
		{
			base.Start();
		}

		protected override void Update()
		{
			base.Update();
		}

		public static void Clear()
		{
			m_instance = null;
		}
	}
}
}
