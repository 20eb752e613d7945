/*
 * Drives the bars of a character's overhead status gauge. An HP value from 0 to 100 is scaled by
 * 0.01 into a 0–1 fill that two bars share: one is shown at 0.2 and above, the other below it. A
 * separate max-HP bar and a movement gauge, whose sprite switches between yellow and green, are
 * handled alongside. Awake stores 100 as the current HP and hides the gauge object, and SetHPGauge
 * redraws only when a new in-range value arrives.
 */
using UnityEngine;

namespace Battle.UI
{
	/// <summary>
	/// キャラ上のHPなどを表示するゲージの基本となるクラス。
	/// </summary>
	public class StatusGaugeBase : MonoBehaviour
	{
		// キャッシュ
		private Transform cachedTransform;
		private GameObject cachedGameObject;

		/// <summary>
		/// 100 is both the upper bound SetHPGauge accepts and the starting stored value, so a first
		/// call with 100 returns early without drawing.
		/// </summary>
		private const int MaxHPValue = 100;

		// 補正値
		private const float CalcScaleCorrection = 0.01f;

		/// <summary>
		/// progressHp and progressDamage receive the same fill value; SetHPScale shows only one of
		/// them, switching at 0.2.
		/// </summary>
		[SerializeField]
		private	UIProgressBar	progressHp;	///< HPのプログレスバー
		[SerializeField]
		private	UIProgressBar	progressHpMax;	///< HPのProgressBar
		[SerializeField]
		private	UIProgressBar	progressDamage;	///< ダメージのProgressBar
        [SerializeField]
        protected UIProgressBar progressPVPGauge; //PVP移動ゲージ

        [SerializeField]
        protected GameObject leaderIcon; //リーダー
        [SerializeField]
        protected GameObject touchIcon; //タッチ
        [SerializeField]
        protected GameObject lockIcon; //ロック

        public enum PVPMoveGaugeColor
        {
            YELLOW, //移動可能
            GREEN,  //移動不可
        }

		protected int _currentHP;	// 残りのHP
        /// <summary>
        /// Starts as GREEN, so a first SetPVPMoveGaugeColor(GREEN) returns early and leaves
        /// whatever sprite the bar already has.
        /// </summary>
        private PVPMoveGaugeColor moveGaugeColor = PVPMoveGaugeColor.GREEN;

		protected Transform myTransform
		{
			get
			{
				if (cachedTransform == null)
				{
					cachedTransform = transform;
				}
				return cachedTransform;
			}
		}

		protected GameObject myGameObject
		{
			get
			{
				if (cachedGameObject == null)
				{
					cachedGameObject = gameObject;
				}
				return cachedGameObject;
			}
		}

		/// <summary>
		/// HPの表示プログレスバーの値を取得
		/// </summary>
		/// <value>The progress hp value.</value>
		public float ProgressHpValue
		{
			get
			{
				if (progressHp != null)
				{
					return progressHp.value;
				}
				return 0.0f;
			}
		}

		/// <summary>
		/// HPゲージを設定
		/// </summary>
		public void SetHPGauge(int hp)
		{
			// HPの値が変わっていないなら変更しない。
			if (_currentHP == hp)
			{
				return;
			}

			// Out-of-range values such as -1 or 101 are dropped without updating _currentHP, so
			// the previous bar state stays.
			if (hp < 0 || MaxHPValue < hp)
			{
				return;
			}

			SetHPScale(hp);

			// Stored after drawing, so a later call with the same value is skipped by the check
			// above.
			_currentHP = hp;
		}

        /// <summary>
        /// 値の更新
        /// </summary>
        /// <param name="value"></param>
        public void SetPVPMoveGauge(float value)
        {
            progressPVPGauge.value = value;
        }
        /// <summary>
        /// 移動ゲージの色
        /// </summary>
        /// <param name="c"></param>
        public void SetPVPMoveGaugeColor(PVPMoveGaugeColor c)
        {
            if(moveGaugeColor == c) return;
            moveGaugeColor = c;
            switch (c)
            {
                case PVPMoveGaugeColor.YELLOW:
                    progressPVPGauge.foregroundWidget.GetComponent<UISprite>().spriteName = "battleship_hp_bar_yellow";
                    break;
                case PVPMoveGaugeColor.GREEN:
                    progressPVPGauge.foregroundWidget.GetComponent<UISprite>().spriteName = "battleship_hp_bar_green";
                    break;
            }
            
        }

		/// <summary>
		/// 最初の初期化
		/// </summary>
		private void Awake()
		{
			_currentHP = MaxHPValue;

			myGameObject.SetActive(false);
		}

		/// <summary>
		/// HPバーの表示処理
		/// </summary>
		/// <param name="val"></param>
		protected void SetHPScale(float val)
		{
			// Example: 50 HP gives 0.5, so the HP bar shows half full and the other bar is hidden;
			// 15 HP gives 0.15, so only progressDamage shows. Inputs above 100 clamp to 1.
			float calcValue = Mathf.Clamp01(CalcScaleCorrection * val);

			// 1 HP scales to 0.01 and is raised to 0.02; exactly 0 stays 0.
			if (0.0f < calcValue && calcValue <= 0.02f)
			{
				// 極端に小さな値の場合に最小値を設定する。
				calcValue = 0.02f;
			}
			
			if (progressHp != null && progressDamage != null)
			{
				progressHp.gameObject.SetActive(calcValue >= 0.2f);
				progressHp.value = calcValue;
				progressDamage.gameObject.SetActive(calcValue < 0.2f);
				progressDamage.value = calcValue;
			}
		}

		/// <summary>
		/// HPMAXゲージ表示
		/// </summary>
		/// <param name="val"></param>
		public void SetHpMaxScale(float val)
		{
			if (progressHpMax == null)
			{
				return;
			}

			// Same scaling and 0.02 floor as SetHPScale, but this bar is activated on every call,
			// even at 0.
			float calcValue = Mathf.Clamp01(CalcScaleCorrection * val);

			if (0.0f < calcValue && calcValue <= 0.02f)
			{
				// 極端に小さな値の場合に最小値を設定する。
				calcValue = 0.02f;
			}

			progressHpMax.gameObject.SetActive(true);
			progressHpMax.value = calcValue;
		}
	}
}
