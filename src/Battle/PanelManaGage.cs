/*
 * Drives the mana gauge. Icons are pooled ManaIcon objects kept in _manaList, and an icon's list
 * index is also the slot it fills. Adding appends an icon whose slot is not yet flagged, and
 * removing destroys icons and clears their slot flags. Each frame Update finds the first slot
 * whose icon is not flagged in place, and SortIcons slides that icon and every later one to its
 * slot position. Awake must run before SetMaxManaNum, and capacity stays zero until SetMaxManaNum
 * is called, so nothing can be added before then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle.Sound;

namespace Battle
{
	namespace UI
	{
		/// <summary>
		/// マナゲージ
		/// </summary>
		public class PanelManaGage : MonoBehaviour
		{
			/// <summary>
			/// One marker per slot; the array length caps the capacity, and Awake reads at least
			/// two of them.
			/// </summary>
			[SerializeField] private Transform[] _nullManaPos;
			[SerializeField] private Transform _manaRoot;
			[SerializeField] private UISprite _gageSprite;
			
			private List<ManaIcon> _manaList;		// アクティブなマナオブジェクト
			private Vector3[] _manaPos;				// 本来の位置
			private bool[] _isFilled;				// その配置スロットは埋まっているか
			private int _GageCapacityMax;			// 容量
			private Vector3 _defaultPos;			// 生成位置


			public List<ManaIcon> ManaIcon
			{
				get { return _manaList; }
			}

			public int GageCapacityMax
			{
				get { return _GageCapacityMax; }
			}


			/// <summary>
			/// 容量のセット
			/// </summary>
			/// <param name="num"></param>
			public void SetMaxManaNum(int num)
			{
				// Clamps the request to between 1 and the slot count: with 8 slots, 10 becomes 8
				// and 0 becomes 1.
				_GageCapacityMax = _isFilled.Length < num ? _isFilled.Length : num;
				_GageCapacityMax = _GageCapacityMax < 1 ? 1 : _GageCapacityMax;

				if (_gageSprite != null)
				{
					// Width grows by 54 per extra slot, so a capacity of 3 gives 194 + 2 * 54 =
					// 302.
					_gageSprite.width = 194 + (_GageCapacityMax - 1) * 54;
				}
			}

			/// <summary>
			/// マナを増やす
			/// </summary>
			/// <param name="type"></param>
			/// <param name="guiPos"></param>
			public void ProduceManaFromGUIPosition(int type, Vector3 guiPos)
			{
				// Keeps the gauge's own depth so that only x and y come from the caller; this path
				// always animates and plays the sound.
				guiPos.z = _defaultPos.z;
				AddMana(type, guiPos, true, true);
			}
			/// <summary>
			/// マナを増やす
			/// </summary>
			/// <param name="type"></param>
			public void ProduceMana(int type, bool isPlaySE = true)
			{
				AddMana(type, _defaultPos, false, isPlaySE);
			}

			/// <summary>
			/// いったん発光をoffにする
			/// </summary>
			public void ClearActiveEffect()
			{
				_manaList.ForEach(icon =>
				{
					icon.SetActiveEffect(false);
				});
			}

			/// <summary>
			/// 発光のセット
			/// </summary>
			/// <param name="activeIndexList"></param>
			public void SetActiveEffect(List<int> activeIndexList)
			{
				if (activeIndexList != null)
				{
					// Each icon glows only if its current list index is in the list; indexes past
					// the end are ignored.
					for (int loop = 0; loop < _manaList.Count; loop++)
					{
						_manaList[loop].SetActiveEffect(activeIndexList.Contains(loop));
					}
				}
				else
				{
					_manaList.ForEach(icon =>
					{
						icon.SetActiveEffect(false);
					});
				}
			}

			/// <summary>
			/// マナ破棄(スキル発動時)
			/// </summary>
			/// <param name="deleteIndexList"></param>
			public void RemoveMana(List<int> deleteIndexList)
			{
				if (deleteIndexList != null)
				{
					// Walks backwards so RemoveAt does not shift indexes still to be checked,
					// since the indexes are positions in the list at call time. Clearing the flag
					// leaves the next Update to close the gap.
					for (int loop = _manaList.Count - 1; loop >= 0; loop--)
					{
						if (deleteIndexList.Contains(loop))
						{
							_manaList[loop].DestroyIcon();
							_manaList.RemoveAt(loop);
							_isFilled[loop] = false;
						}
					}
				}
			}

			/// <summary>
			/// 破棄(ターン切り替えなどで 指定属性以外消える )
			/// </summary>
			/// <param name="ignoreManaTypeList"></param>
			public void RemoveManaAll(List<int> ignoreManaTypeList)
			{
				// A null list removes nothing; otherwise every icon whose element type is missing
				// from the list is removed.
				if (ignoreManaTypeList != null)
				{
					for (int loop = _manaList.Count - 1; loop >= 0; loop--)
					{
						if (!ignoreManaTypeList.Contains(_manaList[loop].GetElementType()))
						{
							_manaList[loop].DestroyIcon();
							_manaList.RemoveAt(loop);
							_isFilled[loop] = false;
						}
					}
				}
			}

			/// <summary>
			/// 全マナ破棄
			/// </summary>
			public void ClearAllMana()
			{
				for (int loop = _manaList.Count - 1; loop >= 0; loop--)
				{
					_manaList[loop].DestroyIcon();
					_manaList.RemoveAt(loop);
					_isFilled[loop] = false;
				}
			}


			private void Awake()
			{
				Vector3 a = _nullManaPos[0].position;
				Vector3 b = _nullManaPos[1].position;
				// Places the spawn point ten slot spacings from slot 0 toward slot 1: with slot 0
				// at x 0 and slot 1 at x 1, it lands at x 10.
				float defaultX = a.x - (a.x - b.x) * 10;

				// 初期化
				var manaCapacity = _nullManaPos.Length;
				_manaList = new List<ManaIcon>(manaCapacity);
				_manaPos = new Vector3[manaCapacity];
				_isFilled = new bool[manaCapacity];

				for (int loop = 0;loop < manaCapacity;loop++)
				{
					_manaPos[loop] = _nullManaPos[loop].localPosition;
					_isFilled[loop] = false;
				}

				_defaultPos = new Vector3(defaultX, a.y, a.z);
			}

			private void Update()
			{
				int count = _manaList.Count;
				for (int loop = 0;loop < _GageCapacityMax;loop++)
				{
					// After a removal, the icons behind it have shifted down into slots flagged
					// empty, and a new icon sits in an unflagged slot, so this finds the first
					// place that needs moving.
					if (loop < count && !_isFilled[loop])
					{
						SortIcons(loop);
						break;
					}
				}
			}

			/// <summary>
			/// マナを減らしたときに下に詰める必要がある
			/// </summary>
			/// <param name="lastIndex"></param>
			private void SortIcons(int lastIndex)
			{
				int activeCount = _manaList.Count;
				float delayTime = 0f;

				// Example: with four icons, removing index 1 leaves three. The icons now at 1 and
				// 2 move to slots 1 and 2 with delays 0 and 0.3 if both animate, and slot 3 is
				// flagged empty.
				for (int loop = lastIndex;loop < _GageCapacityMax;loop++)
				{
					if (loop < activeCount)
					{
						var icon = _manaList[loop];
						icon.MoveTo(_manaPos[loop], loop, delayTime);
						_isFilled[loop] = true;
						
						// 動作した場合だけ一定時間おく
						if (icon.IsMoveAnim())
						{
							delayTime += 0.3f; 
						}
					}
					else
					{
						_isFilled[loop] = false;
					}
				}
			}

			/// <summary>
			/// 追加
			/// </summary>
			/// <param name="type"></param>
			/// <param name="pos2d"></param>
			private void AddMana(int type, Vector3 pos2d, bool animate,bool isPlaySE = true)
			{
				int capacity = _GageCapacityMax;
				// A full gauge drops the new mana, and while capacity is still zero nothing is
				// ever added.
				if (_manaList.Count == capacity) return;
				if (isPlaySE)SeManager.PlaySE(SEBattleDef.DROP_MANA, false);

				//--------------------------------

				var icon = UIPartsManager.TakeManaIcon(_manaRoot);
				if(icon == null) return;

				//--------------------------------

				icon.Initialize(type, pos2d, animate,isPlaySE);
				// The new icon's slot is not yet flagged, so the next Update slides it into place.
				_manaList.Add(icon);
			}
		}
	}
}
