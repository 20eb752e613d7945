/*
 * Shows a ship's HP gauge and staggers its damage texts. SetResultText takes a pooled TxtDamage,
 * styles it and queues it. Each frame, Update drops tracked texts that were destroyed or moved out
 * from under this gauge. It then shows at most one queued text and waits 0.7 s before the next.
 * Initialize sets the starting HP scale, picks the bar sprite from the ship type and resets the
 * transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	namespace UI
	{
		public class StatusGaugeShip : StatusGaugeBase
		{
			[SerializeField] private UISprite hpBarSprite;

			// ダメージ表示制御
			private List<TxtDamage> _damageActiveList = new List<TxtDamage>();
			private Queue<TxtDamage> _damageQueue;
			private float _damageQueueWaitCounter;

			private void Awake()
			{
				// ダメージのバッファを準備
				_damageQueue = new Queue<TxtDamage>(20);
				// Starting below zero lets the first queued text show at once.
				_damageQueueWaitCounter = -1;
			}

			/// <summary>
			/// 初期化
			/// </summary>
			/// <param name="chara"></param>
			/// <param name="shipType">シップの種類</param>
			public void Initialize(
				CharaBehavior chara,
				ShipGaugeType shipType
				)
			{
				// HP as a whole percentage rounded down: 45 of 120 gives 37.5, stored as 37.
				int hpPer = (int)Mathf.Floor((100.0f * ((float)chara._battleParamInfo.hp / (float)chara._battleParamInfo.hpMax)));
				SetHPScale(hpPer);
				_currentHP = hpPer;

				if (hpBarSprite != null)
				{
					hpBarSprite.spriteName = shipType.ToSpriteName();
				}

				gameObject.SetActive(true);
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;

				_damageActiveList.Clear();
			}

			private void Update()
			{
				if (!gameObject.activeInHierarchy)
					return;

				UpdateDamageQueue();
			}

			/// <summary>
			/// ダメージキュー制御
			/// </summary>
			private void UpdateDamageQueue()
			{
				// もしパーティ編成に変更があったり、深さを変えられてたら表示で重なる
				// そういった描画対象から外れてしまったものを検出して範囲外に一端描画対象から外す

				_damageActiveList.RemoveAll(instance => instance == null || instance.transform.IsChildOf(myTransform) == false);

				//-------------------------

				if (_damageQueueWaitCounter < 0)
				{
					// 待つべきでないタイミング
					if (_damageQueue.Count > 0)
					{
						// 処理したとき
						var damageInstance = _damageQueue.Dequeue();
						_damageActiveList.Add(damageInstance);
						
						Vector3 pos = myTransform.position;
						pos.z = -10f;
						
						// 横方向にずらす処理は不要に
						pos.x = -100f;

						damageInstance.Show(pos);

						// The else branch counts this down by frame time, and the next text waits
						// until it drops below zero.
						_damageQueueWaitCounter = 0.7f;
					}
				}
				else
				{
					// 減算
					_damageQueueWaitCounter -= Time.deltaTime;
				}
			}

			/// <summary>
			/// ダメージをセットする
			/// </summary>
			/// <param name="valueText"></param>
			/// <param name="color"></param>
			/// <param name="moveType"></param>
			/// <param name="iconType"></param>
			public void SetResultText(string valueText, Color color, DamageTextType moveType = DamageTextType.Normal, TxtDamage.eIconType iconType = TxtDamage.eIconType.None)
			{
				// Texts for an inactive gauge are dropped rather than queued.
				if (!myTransform.gameObject.activeInHierarchy) return;

				var damageInstance = UIPartsManager.TakeTxtDamage(myTransform);
				if (damageInstance != null)
				{
					damageInstance.SetDamageTxt(valueText, color, moveType, iconType);
					_damageQueue.Enqueue(damageInstance);
				}
			}
		}
	}
}
