/*
 * Shows an inventory array in a pooled NGUI scroll panel and fills each reused row with the item's
 * name, icon and count. LoadItem installs the panel callbacks, then clears the panel and starts
 * loading it. As each row is bound, the replace delegate records a (object name, item ID, count)
 * tuple in itemInfo, and the click handler later finds the row's item through that object name.
 * For items where UserInfo.Inst.IsDeadend is true, onPress stores the pressed row and Update
 * counts time until it fires onLongPress. Releasing or dragging the row cancels the press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChooseItemView : MonoBehaviour {
    /// <summary>アイテム名</summary>
    private const string ItemName = "txt_item_a_name";

    /// <summary>アイテム画像</summary>
    private const string ItemTexName = "tex_icon_item";

    /// <summary>アイテム数</summary>
    private const string ItemNum = "txt_item_value";

    /// <summary>仕切り線</summary>
    private const string ItemLineName = "spr_line";

    /// <summary>お金アイコン</summary>
    private const string ItemMoneyIconName = "spr_money";

    [SerializeField]
    private NGUIScrollPanel panel;
    public NGUIScrollPanel Panel {
        get { return panel; }
    }

    /// <summary>
    /// Holds the tuple of the row most recently clicked; it is handed to selectDel.
    /// </summary>
    private Tuple<string, int, int> tmp_item = null;
    /// <summary>アイテム情報(Object.Name, アイテムID, 個数)</summary>
    private List<Tuple<string, int, int>> itemInfo = new List<Tuple<string,int,int>>();

    /// <summary>アイテム長押し時のコールバック</summary>
    private Action<int> onLongPress;
    /// <summary>長押し対象オブジェクト</summary>
    private GameObject pressObject;
    /// <summary>長押し対象のアイテムID</summary>
    private int pressItemDefId;
    /// <summary>アイテム長押し経過時間</summary>
    private float pressTime;

    /// <summary>
    /// The timer only advances while both a long-press callback and a pressed row exist. Any frame
    /// without them resets it to zero, so press time never carries over between presses.
    /// </summary>
    void Update() {
        
		//長押し対象がいる
        if (onLongPress != null && pressObject != null) {
            pressTime += Time.deltaTime;

			//長押し時間が経過
            if (pressTime >= IconBaseManager.LongPressTime) {
				//長押し処理実行(アイテムIDを渡す)
                if (onLongPress != null) {
                    // The callback fires once per press because pressObject is cleared right
                    // after, and another press must set it again.
                    onLongPress(pressItemDefId);

					//長押し対象のドラッグ操作用スクリプトが
					//すでに押されている状態のままドラッグ操作判定が動いている可能性があるので
                    //off通知を送る
                    var dragScr = pressObject.GetComponent<UIDragScrollView>();

					//長押し終了時に押されている判定をオフにしない仕様のオブジェクトの可能性があるので
                    //以下で個別に対応
                    if (dragScr != null) {
                        dragScr.SendMessage("OnPress", false);
                    }
                }

				//長押し対象初期化
                pressTime = 0;
                // With pressObject already null, the later release event no longer matches it in
                // onPress, so only the timer reset here ends the press.
                pressObject = null;
            }
        }
        else {
            pressTime = 0;
        }
    }

	/// <summary>
	/// アイテムの読み込み
	/// </summary>
	/// <param name="itemList">アイテムリスト</param>
	/// <param name="selectDel">アイテム選択時に呼ばれるデリゲート</param>
	/// <param name="onLoaded">読み込み終了時に呼ばれるデリゲート</param>
	public void LoadItem(SSvInventory[] itemList, Action<UILabel, Tuple<string, int, int>> selectDel, Action<bool> onLoaded = null, Action<int> onLongPress = null) {
        // Drops the entries of a previous list; the replace delegate fills them in again as rows
        // are bound.
        this.itemInfo.Clear();

        this.onLongPress = onLongPress;

		panel.onLoadedItem = () => {
			// onLoaded gets true when itemList is empty and false otherwise.
			if (onLoaded != null) onLoaded(itemList.Length > 0 ? false : true);
		};
		panel.ReplaceDelegate = (int prev, int next, GameObject go) => {
			// next indexes itemList directly, so the panel must be started with itemList.Length,
			// as it is at the end of this method.
			var item = itemList[next];
            // Pooled objects are reused as the list scrolls, so the entry for each object name is
            // replaced whenever that object is bound to a new item.
            this.itemInfo.RemoveAll((t) => t.Item1 == go.name);
            this.itemInfo.Add(new Tuple<string,int,int>(go.name, item.id, item.num));
            
            var eventListener = go.GetComponent<UIEventListener>();
            
			// The handler is reassigned on every bind, so a reused row always reads its current
			// entry by name.
			eventListener.onClick = (click) => {
                //長押し判定中
                if (pressObject != null &&  pressObject != click) {
                    return;
                }

				// The lookup goes by object name, which is why itemInfo keeps exactly one entry
				// per pooled object.
				tmp_item = Array.Find(itemInfo.ToArray(), (t) => t.Item1 == click.name);
                var itemdefId = tmp_item.Item2;
                var num = tmp_item.Item3;
				// selectDel gets the row's count label, found through the ItemNum child name,
				// along with the item tuple.
				if (selectDel != null) selectDel(click.transform.Find(ItemNum).GetComponent<UILabel>(), tmp_item);
			};

			//長押し判定を返す仕様の場合はアイテムの長押し判定用の呼び出しを追加登録
			if (UserInfo.Inst.IsDeadend(item.id)) {
				//アイテムの長押し判定
				eventListener.onPress = (GameObject obj, bool ispressed) => {
					//長押し対象となるアイテムを押していて
					if (ispressed && pressObject == null) {
                        // Only the first press is recorded; a second row pressed while one is
                        // pending is ignored until the first is released or fires.
                        pressObject = obj;
                        pressItemDefId = item.id;
					}
					//押されている対象のに被っている間だけ判定継続
					else if(!ispressed && pressObject == obj) {
                        pressObject = null;
                        pressItemDefId = 0;
					}
				};
				
				//ドラッグ判定されても長押し判定初期化
				eventListener.onDrag = (obj, delta) => {
					// A squared delta above 16 means the drag moved more than 4 units and cancels
					// the press. For example, delta (3,3) gives 18 and cancels it, while (2,3)
					// gives 13 and keeps it.
					if (pressObject == obj && delta.sqrMagnitude > 16f) {
                        pressObject = null;
                        pressItemDefId = 0;
						pressTime = 0;
					}
				};
			}
			//長押し判定が不要なイベント保有対象なら長押し判定を除去
			else {
				// Pooled rows may still carry press or drag handlers from an earlier item, so rows
				// that need no long press have both cleared.
				eventListener.onPress = null;
				eventListener.onDrag = null;
			}
			
			
			// Children are matched by the name constants; a child matching none of them, such as
			// the divider line, is left as it is.
			foreach (var child in go.GetChildList()) {
				if (child.name.Equals(ItemName)) {
					var text = child.GetComponent<UILabel>();
					text.text = ItemContext.GetItemName(item.id).ToString();
					if (UserInfo.Inst.IsDeadend(item.id)) {
						// The name turns yellow under the same IsDeadend test that enables the
						// long press; white is set explicitly so a reused row does not keep
						// yellow.
						text.color = Color.yellow;
					}
					else {
						text.color = Color.white;
					}
				}
				else if (child.name.Equals(ItemTexName)) {
					var icon = child.GetComponent<UITexture>();
					TextureLoader.SetID(icon, TextureUtil.Path.ITEM_ICON, item.id);
				}
				else if (child.name.Equals(ItemNum)) {
					child.GetComponent<UILabel>().text = item.num.ToString();
				}
				else if (child.name.Equals(ItemMoneyIconName)) {
					// The money icon is hidden on every row.
					child.SetActive(false);
				}
			}
		};

        // The panel is cleared before loading so rows from an earlier call are rebuilt with the
        // new delegate.
        panel.ClearItem();
        panel.StartLoad(itemList.Length);
	}

	/// <summary>
	/// アイテムのクリア
	/// </summary>
    public void ClearAllItem() {
        panel.ClearItem();
    }
}
