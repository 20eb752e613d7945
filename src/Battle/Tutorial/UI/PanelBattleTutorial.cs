/*
 * Holds the battle tutorial's on-screen guides: a move cursor, use-mind and use-skill prompts, a
 * unit select marker, info panels, a dock message, a mask collider and three mission counters.
 * Tutorial steps call its Show and Hide pairs. Each Show that takes a click callback stores it on
 * the listener, and the matching Hide clears it. Start hides every guide except the mask collider,
 * which stays as it is set in the scene.
 */
using Battle.Tutorial.Internal;
using UnityEngine;

namespace Battle.Tutorial.UI
{
	public class PanelBattleTutorial : MonoBehaviour
	{
		[SerializeField]
		private GameObject CharaMoveObject;

		[SerializeField]
		private Transform MoveCursorTransform;

		[SerializeField]
		private TweenPosition MoveCursorTween;

		[SerializeField]
		private Transform MoveTargetTransform;

		[SerializeField]
		private GameObject UseMindObject;

		[SerializeField]
		private UIEventListener UseMindListener;

		[SerializeField]
		private GameObject UseSkillObject;

		[SerializeField]
		private UIEventListener UseSkillListener;

		[SerializeField]
		private GameObject StatusGaugeInfoObject;

		[SerializeField]
		private GameObject CoreInfoObject;

		[SerializeField]
		private GameObject JobTypeInfoObject;

        [SerializeField]
        private GameObject NewJobTypeInfoObject;

		[SerializeField]
		private GameObject BattleshipInfoObject;

		[SerializeField]
		private GameObject HealEndApperObject;

		[SerializeField]
		private GameObject CharaSelectObject;

		[SerializeField]
		private Transform CharaSelectTransform;

		[SerializeField]
		private UIEventListener CharaSelectEventListenter;

        [SerializeField]
        private GameObject DocMessageObject;

		[SerializeField]
		private GameObject MaskColliderObject;

        [SerializeField]
        private GameObject MissionTitleObject;

        [SerializeField]
        private UILabel MissionTitleLabel;

        /// <summary>
        /// Indexed 0 to 2 by MissionCount, MissionCount2 and MissionCount3 and by the idx_
        /// arguments. Start reads all three entries, so the array needs at least three.
        /// </summary>
        [SerializeField]
        MissionCountUI[] m_missionCountUIList;

        /// <summary>
        /// One mission counter: its root object, its title and count labels, and the animation
        /// played on clear.
        /// </summary>
        [System.Serializable]
        class MissionCountUI
        {
            public GameObject obj;
            public UILabel titleLabel;
            public UILabel countLabel;
            public Animation anim;
        }

		public void ShowCharaMove(Vector3 charaPosition2D, Vector3 targetPosition2D)
		{
			// The transforms are moved first, so the local positions copied into the tween reflect
			// this call's positions; the cursor then tweens from the unit toward the target.
			MoveCursorTransform.position = charaPosition2D;
			MoveTargetTransform.position = targetPosition2D;
			MoveCursorTween.from = MoveCursorTransform.localPosition;
			MoveCursorTween.to = MoveTargetTransform.localPosition;
			CharaMoveObject.SetActive(true);
		}

		public void HideCharaMove()
		{
			CharaMoveObject.SetActive(false);
		}

		public void ShowUseMind(UIEventListener.VoidDelegate onClick)
		{
			UseMindObject.SetActive(true);
			UseMindListener.onClick = onClick;
		}

		public void HideUseMind()
		{
			UseMindObject.SetActive(false);
			// Clearing the handler stops a hidden prompt from calling back into the step that
			// showed it.
			UseMindListener.onClick = null;
		}

		public void ShowUseSkill(UIEventListener.VoidDelegate onClick)
		{
			UseSkillObject.SetActive(true);
			UseSkillListener.onClick = onClick;
		}

		public void HideUseSkill()
		{
			UseSkillObject.SetActive(false);
			UseSkillListener.onClick = null;
		}

		/// <summary>
		/// Types not listed in the switch are ignored. The three mission counter types map to array
		/// entries 0, 1 and 2.
		/// </summary>
		public void ShowUIObject(BTSUIObjectType showType)
		{
			switch (showType)
			{
			case BTSUIObjectType.StatusGaugeInfo:
				StatusGaugeInfoObject.SetActive(true);
				break;
			case BTSUIObjectType.CoreInfo:
				CoreInfoObject.SetActive(true);
				break;
			case BTSUIObjectType.JobTypeInfo:
				JobTypeInfoObject.SetActive(true);
				break;
            case BTSUIObjectType.NewJobTypeInfo:
                NewJobTypeInfoObject.SetActive(true);
                break;
			case BTSUIObjectType.BattleshipGuide:
				BattleshipInfoObject.SetActive(true);
				break;
			case BTSUIObjectType.HealEndApper:
				HealEndApperObject.SetActive(true);
				break;
            case BTSUIObjectType.MissionTitle:
                MissionTitleObject.SetActive(true);
                break;
            case BTSUIObjectType.MissionCount:
                m_missionCountUIList[0].obj.SetActive(true);
                break;
            case BTSUIObjectType.MissionCount2:
                m_missionCountUIList[1].obj.SetActive(true);
                break;
            case BTSUIObjectType.MissionCount3:
                m_missionCountUIList[2].obj.SetActive(true);
                break;
			}
		}

		/// <summary>
		/// Mirrors ShowUIObject, deactivating the same object for each type.
		/// </summary>
		public void HideUIObject(BTSUIObjectType hideType)
		{
			switch (hideType)
			{
			case BTSUIObjectType.StatusGaugeInfo:
				StatusGaugeInfoObject.SetActive(false);
				break;
			case BTSUIObjectType.CoreInfo:
				CoreInfoObject.SetActive(false);
				break;
			case BTSUIObjectType.JobTypeInfo:
				JobTypeInfoObject.SetActive(false);
				break;
            case BTSUIObjectType.NewJobTypeInfo:
                NewJobTypeInfoObject.SetActive(false);
                break;
			case BTSUIObjectType.BattleshipGuide:
				BattleshipInfoObject.SetActive(false);
				break;
			case BTSUIObjectType.HealEndApper:
				HealEndApperObject.SetActive(false);
				break;
            case BTSUIObjectType.MissionTitle:
                MissionTitleObject.SetActive(false);
                break;
            case BTSUIObjectType.MissionCount:
                m_missionCountUIList[0].obj.SetActive(false);
                break;
            case BTSUIObjectType.MissionCount2:
                m_missionCountUIList[1].obj.SetActive(false);
                break;
            case BTSUIObjectType.MissionCount3:
                m_missionCountUIList[2].obj.SetActive(false);
                break;
			}
		}

		/// <summary>
		/// Places the marker at the given position; a tap on it runs onClick, which replaces any
		/// earlier handler.
		/// </summary>
		public void ShowCharaSelect(Vector3 charaPosition2D, UIEventListener.VoidDelegate onClick)
		{
			CharaSelectTransform.position = charaPosition2D;
			CharaSelectObject.SetActive(true);
			CharaSelectEventListenter.onClick = onClick;
		}

		public void HideCharaSelect()
		{
			CharaSelectObject.SetActive(false);
			CharaSelectEventListenter.onClick = null;
		}

		/// <summary>
		/// Shows or hides the dock message; BTSCharaMove turns it on for Battleship targets.
		/// </summary>
		public void DispDockMessage(bool flag)
		{
			DocMessageObject.SetActive(flag);
		}

		/// <summary>
		/// Steps enable this while the player may not act and pass the inverse of isPlayable when
		/// they set up a playable phase.
		/// </summary>
		public void MaskColliderEnable(bool enable)
		{
			MaskColliderObject.SetActive(enable);
		}

        /// <summary>
        /// Sets the mission title text and shows or hides its panel in one call.
        /// </summary>
        public void RenewMissionTitle(string title_, bool enable_)
        {
            MissionTitleLabel.text = title_;
            MissionTitleObject.SetActive(enable_);
        }

        public void RenewMissionCountTitle(int idx_, string title_, bool enable_)
        {
            m_missionCountUIList[idx_].titleLabel.text = title_;
            m_missionCountUIList[idx_].obj.SetActive(enable_);
        }

        /// <summary>
        /// Plays a named clip on the counter's animation; the steps pass "tutorial_theme_CLEAR"
        /// when a mission is met.
        /// </summary>
        public void MissionCountAnimation(int idx_, string name_)
        {
            m_missionCountUIList[idx_].anim.Play(name_);
        }

        /// <summary>
        /// Writes the counter as "now/tgt", so 2 and 3 give "2/3"; the counter's visibility does
        /// not change.
        /// </summary>
        public void RenewMissionCount(int idx_, int now_, int tgt_)
        {
            m_missionCountUIList[idx_].countLabel.text = string.Empty + now_ + "/" + tgt_;
        }

		private void Start()
		{
			HideCharaMove();
			HideUseMind();
			HideUseSkill();
			HideCharaSelect();
			StatusGaugeInfoObject.SetActive(false);
			CoreInfoObject.SetActive(false);
			JobTypeInfoObject.SetActive(false);
			BattleshipInfoObject.SetActive(false);
			HealEndApperObject.SetActive(false);
            MissionTitleObject.SetActive(false);
            DocMessageObject.SetActive(false);
            NewJobTypeInfoObject.SetActive(false);
            m_missionCountUIList[0].obj.SetActive(false);
            m_missionCountUIList[1].obj.SetActive(false);
            m_missionCountUIList[2].obj.SetActive(false);
		}
	}
}
