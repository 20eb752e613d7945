/*
 * WindowBase subclass for the confirmation panel that exposes the last awakened window through
 * Instance until Clear resets it, and reports through IsWindwoAnim whether its animation is still
 * playing.
 */
using UnityEngine;

namespace PilotDesignated
{
namespace AbilityDetail
{
namespace Confirm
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
}
