/*
 * Pooled floating damage label. Awake records the starting transform and hides the object. When
 * the label is taken from the pool, OnTakeInstance resets its state and transform, SetDamageTxt
 * sets text, size, colours and icon, and Show places it and starts the countdown. While the
 * countdown runs, Update shakes or raises the label and fades it, pausing with the game; when it
 * runs out, the label releases itself to UIPartsManager, whose OnReleaseInstance hides it. CanUse
 * reports the label free only when it is hidden and its countdown is spent.
 */
using Battle.Sound;
using System;
using UnityEngine;

namespace Battle
{
	namespace UI
	{
		public class TxtDamage : MonoBehaviour ,IBufferable
		{
			public const float TextDisplayTime = 0.5f;

			[SerializeField] private UILabel _damageTxt;
			[SerializeField] private UISprite _iconSprite;

			private Transform _myTrans;
			private GameObject _myObject;
			private Vector3 _textPos;
			private float _textY;
			private float _counter;
			private float _scale;
			private DamageTextType _textType;
			private TransformValueKeeper _awakeTransformKeeper = new TransformValueKeeper();

			/// <summary>
			/// Doubles the display time in PVP, so 0.5 s becomes 1 s.
			/// </summary>
			public float PVPTextDisplayTimeAdjust
			{
				get
				{
					if (BattleDataManager.battle.rule.isPVP)
					{
						return 2f;
					}
					return 1;
				}
			}


			/// <summary>
			/// 次に使用が開始された時のイベント
			/// </summary>
			public void OnTakeInstance()
			{
				_textY = 0.0f;
				_counter = 0.0f;
				_scale = 1.0f;
				_textType = DamageTextType.Normal;

				_awakeTransformKeeper.ApplyLocalToTransform(_myTrans);
			}

			/// <summary>
			/// 再利用可能かを返す
			/// </summary>
			/// <returns></returns>
			public bool CanUse()
			{
				return !_myObject.activeInHierarchy && _counter <= 0;
			}

			/// <summary>
			/// 使用終了時に呼ばれるイベント
			/// </summary>
			public void OnReleaseInstance()
			{	
				_myObject.SetActive(false);
				_counter = 0;
			}

			private void Awake()
			{
				_myTrans = gameObject.transform;
				_myObject = gameObject;
				_textPos = new Vector3(_myTrans.localPosition.x, _myTrans.localPosition.y, _myTrans.localPosition.z);
				_textY = 0.0f;
				_counter = 0.0f;
				_scale = 1.0f;
				_textType = DamageTextType.Normal;

				_awakeTransformKeeper.SaveTransformFrom(_myTrans);
				_myObject.SetActive(false);
			}

			private void Update()
			{
				if (BattleDataManager.battle.rule.isPVP)
				{
					if (PVPBattleManager.Inst.GamePause)
						return;
				}
				else
				{
					if (BattleManager.Get().IsGamePause)
						return;
				}

				if (_counter > 0)
				{
					// ダメージの種類によって動きを与える
					if (_textType.IsMoveRandom())
					{
						float value = _textType.ToRandomMoveRnage();
						// The shake jitters around the fixed _textPos each frame, so the label
						// does not drift.
						_myTrans.localPosition = new Vector3(_textPos.x + UnityEngine.Random.Range(-value, value), _textPos.y + UnityEngine.Random.Range(-value, value), _textPos.z);
					}
					else if (_textType.IsMoveUp())
					{
						// _textY grows every frame and is added to y every frame, so the label
						// rises faster and faster: at 60 fps it moves about 0.083, 0.167 and 0.25
						// units on successive frames.
						_textY += Time.deltaTime * 5.0f * _scale;
						_textPos.y += _textY;
						_myTrans.localPosition = _textPos;
					}

					// アルファ値を変化させる
					Color c = _damageTxt.color;
					// Alpha falls from above 1 toward 0.2 over the duration: outside PVP it is 1.4
					// at the start, 0.6 with 0.1 s left, and about 0.4 just before release.
					c.a = (_counter + 0.2f) / (TextDisplayTime * PVPTextDisplayTimeAdjust);
					_damageTxt.color = c;
					_counter -= Time.deltaTime;
				}
				else
				{
					UIPartsManager.Release<TxtDamage>(this);
				}
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="valueText"></param>
			/// <param name="color"></param>
			/// <param name="moveType"></param>
			/// <param name="iconType"></param>
			public void SetDamageTxt(string valueText, Color color, DamageTextType moveType, eIconType iconType)
			{
				_damageTxt.text = valueText;
				_damageTxt.fontSize = moveType.ToFontSize();
				_damageTxt.gradientBottom = color;
				_damageTxt.gradientTop = (moveType == DamageTextType.Critical) ? Color.red : Color.white;

				_textY = 0.0f;
				// The counter is zeroed here, but the label stays hidden, so its Update does not
				// run until Show starts the countdown.
				_counter = 0.0f;
				_scale = 1.0f;
				_textType = moveType;

				// アイコン設定
				switch (iconType)
				{
					case eIconType.Fire:
						_iconSprite.spriteName = "btl_gui_StatusMark01";
						_iconSprite.gameObject.SetActive(true);
						break;

					case eIconType.Ice:
						_iconSprite.spriteName = "btl_gui_StatusMark02";
						_iconSprite.gameObject.SetActive(true);
						break;

					default:
						_iconSprite.gameObject.SetActive(false);
						break;
				}
			}
			
			/// <summary>
			/// 表示する
			/// </summary>
			/// <param name="pos"></param>
			public void Show(Vector3 pos)
			{
				// Does nothing before Awake has cached the transform.
				if (_myTrans == null)
				{
					return;
				}

				_textPos = pos;
				_textPos.y -= 30;
				_textPos.z = -1;
				_myTrans.localPosition = _textPos;
				_myTrans.localScale = new Vector3(_scale, _scale, _scale);
				_textY = 0f;
				_counter = TextDisplayTime * PVPTextDisplayTimeAdjust;
				_myObject.SetActive(true);

				// 防御の表示だけずらす
				if (_textType == DamageTextType.Protect)
				{
					// Gives protect text a head start of 2 in rise speed, which matters only if
					// that type takes the rising branch.
					_textY = 2f;
				}
			}

			/// <summary>
			/// アイコン種
			/// </summary>
			public enum eIconType
			{
				None,
				Fire,
				Ice,
			}
		}
	}
}
