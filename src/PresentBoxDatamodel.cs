/*
 * Holds the present box contents from the server, splits them into lists by category, and sends
 * the receive, VPARTS-receive and sell requests. The constructor drops null entries from the
 * response list and puts the rest in allPresentList in descending uid order. CreatePresentList
 * then places each entry in exactly one category list according to its type. RemovePresent keeps
 * allPresentList and the matching category list in step when one entry goes away. The request
 * methods go through the inherited Request and report back through callbacks, and SellRequest also
 * writes the new gold amount into UserInfo.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// プレゼントBOX Datamodel
/// </summary>
public class PresentBoxDatamodel : ConnectBase
{
	//=========================================================
	//Delegate
	//=========================================================
	/// <summary>
	/// GEM受け取りコールバック
	/// </summary>
	public delegate void CallbackRecvPresent(
		bool success, long[] ids, int[] newIds,int[] newIds_pilotchip, int[] newPilotChipSkinIds, int is_pickup, 
		SSvPresentArenaParts[] vparts,int err,int err_vparts);

	/// <summary>
	/// ソート用メソッド
	/// </summary>
	private delegate int CardComparison(SSvPresentList cardX, SSvPresentList cardY);

	//=========================================================
	// member
	//=========================================================
	/// <summary>全てのカードリスト</summary>
	private List<SSvPresentList> allPresentList = new List<SSvPresentList>();

	/// <summary>ユニットのカードリスト</summary>
	private List<SSvPresentList> unitPresentList = new List<SSvPresentList>();

	/// <summary>戦艦のカードリスト</summary>
	private List<SSvPresentList> shipPresentList = new List<SSvPresentList>();

	/// <summary>アシストのカードリスト</summary>
	private List<SSvPresentList> supportPresentList = new List<SSvPresentList>();

	/// <summary>パーツのカードリスト</summary>
	private List<SSvPresentList> partsPresentList = new List<SSvPresentList>();

	/// <summary>VPARTSのカードリスト</summary>
	private List<SSvPresentList> vpartsPresentList = new List<SSvPresentList>();

	/// <summary>ビーンズのカードリスト</summary>
	private List<SSvPresentList> pilotChipPresentList = new List<SSvPresentList>();

	/// <summary>アイテムとその他のカードリスト</summary>
	private List<SSvPresentList> itemAndOtherPresentList = new List<SSvPresentList>();
	/// <summary>
	/// Indices of the non-null entries of the response list, sorted by uid in the constructor and
	/// used there only to build allPresentList.
	/// </summary>
	private List<int> presentIndexList = new List<int>();

	//=========================================================
	//Constractor
	//=========================================================
	public PresentBoxDatamodel(GamePresentListResponse res)
	{
		// A copy of res.list in which null slots stay in place, so the indices collected below
		// still point at the right entries.
		List<SSvPresentList> resPresentList = new List<SSvPresentList>(res.list);
		for (int n = 0; n < resPresentList.Count; ++n)
		{
			// Null entries are skipped here, so they never reach any of the lists.
			if (resPresentList[n] != null)
			{
				presentIndexList.Add(n);
			}
		}
		// The indices are sorted rather than the entries, so the comparer looks each entry up by
		// index. A larger uid comes first: uids 5, 9, 7 at indices 0, 1, 2 give the index order 1,
		// 2, 0. Equal uids return 0, and List.Sort is not stable, so their relative order is not
		// kept.
		presentIndexList.Sort(
			(x, y) =>
			{
				SSvPresentList a = resPresentList[x];
				SSvPresentList b = resPresentList[y];
				if (a.uid > b.uid)
				{
					return -1;
				}
				if (a.uid < b.uid)
				{
					return 1;
				}
				return 0;
			});
		// Rebuilt from the sorted indices, so allPresentList holds only non-null entries, largest
		// uid first.
		this.allPresentList = new List<SSvPresentList>();
		foreach(var idx in presentIndexList)
		{
			allPresentList.Add(resPresentList[idx]);
		}

		// Runs last because the category lists are derived from the finished allPresentList.
		CreatePresentList();
	}

	//=========================================================
	// property
	//=========================================================
	/// <summary>
	/// 全てのカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] AllPresentList
	{
		get
		{
			// ToArray builds a new array on every call, so a caller changing the result does not
			// touch the internal list; every list property below works the same way.
			return allPresentList.ToArray();
		}
	}

	/// <summary>
	/// ユニットのカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] UnitPresentList
	{
		get
		{
			return unitPresentList.ToArray();
		}
	}

	/// <summary>
	/// 戦艦のカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] ShipPresentList
	{
		get
		{
			return shipPresentList.ToArray();
		}
	}
	/// <summary>
	/// 幕僚のカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] SupportPresentList
	{
		get
		{
			return supportPresentList.ToArray();
		}
	}

	/// <summary>
	/// パーツのカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] PartsPresentList
	{
		get
		{
			return partsPresentList.ToArray();
		}
	}

	/// <summary>
	/// VPARTSのカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] VPartsPresentList
	{
		get
		{
			return vpartsPresentList.ToArray();
		}
	}

	/// <summary>
	/// ビーンズのカードリストのプロパティ
	/// </summary>
	public SSvPresentList[] PilotChipPresentList
	{
		get
		{
			return pilotChipPresentList.ToArray();
		}
	}

	/// <summary>
	/// アイテムとその他のカードリスト（Gcoinも）のプロパティ
	/// </summary>
	public SSvPresentList[] ItemAndOtherPresentList
	{
		get
		{
			return itemAndOtherPresentList.ToArray();
		}
	}

	//=========================================================
	// method
	//=========================================================
	/// <summary>
	/// Gemを受け取る
	/// </summary>
	/// <param name="revAll">全部受け取る時は、1</param>
	/// <param name="presentUniqIds">受け取りの場合:ユニークIDのリスト</param>
	public bool RecvPresent(int revAll, long[] presentUniqIds, CallbackRecvPresent delegate_callback)
	{
		// revAll and presentUniqIds go to the server as given. On failure, or when the response is
		// not a GamePresentRecvResponse, the callback still runs with the success flag, all arrays
		// null and all ints 0.
		return Request(
			GamePresentRecvRequest.Create(presentUniqIds, revAll),
			(bool success, ServerWebResponse response) =>
			{
				long[] upgids = null;
				int[] new_ids = null;
				int[] new_ids_pilotchip = null;
				int[] new_ps_ids = null;
				int gg_id = 0;
				int _err = 0;
				int _err_vparts = 0;
				SSvPresentArenaParts[] vparts = null;
				if (success)
				{
					GamePresentRecvResponse recvResponse = response as GamePresentRecvResponse;
					if (recvResponse != null)
					{
						upgids = recvResponse.ids;
						new_ids = recvResponse.new_ids;
						new_ids_pilotchip = recvResponse.is_new_p;
						new_ps_ids = recvResponse.new_ps_ids;
						// gg_id is handed to the callback in its is_pickup position.
						gg_id = recvResponse.gg_id;
						vparts = recvResponse.vparts;
						_err = recvResponse.err;
						_err_vparts = recvResponse.err_vparts;
					}
				}

				if (delegate_callback != null)
				{
					delegate_callback(success, upgids, new_ids, new_ids_pilotchip, new_ps_ids, gg_id, vparts, _err, _err_vparts);
				}
			},
			true
		);
	}

	/// <summary>
	/// VPARTS受け取りリクエスト
	/// </summary>
	public bool RequestPresentRecvArenaParts(long uid, int attr, int m_type, Action<bool, ServerWebResponse> callback)
	{
		// The caller's callback goes straight to Request, so the caller must cast the
		// ServerWebResponse itself.
		return Request(
			GamePresentRecvArenaPartsRequest.Create(uid, attr, m_type),
			callback,
			true
		);
	}

	/// <summary>
	/// Gem売却リクエスト
	/// </summary>
	public void SellRequest(long[] uid, Action<bool> del)
	{
		// Unlike the other request methods, this one drops Request's bool result and returns
		// nothing.
		Request(
			GamePresentSellRequest.Create(uid),
			(bool success, ServerWebResponse response) =>
			{
				if (success)
				{
					GamePresentSellResponse resp = response as GamePresentSellResponse;
					if (resp != null)
					{
						// Gold is updated only when the request succeeded and the response is a
						// GamePresentSellResponse; del still gets the success flag in every case.
						UserInfo.Inst.Gold = resp.after_gold;
					}
				}
				if (del != null)
				{
					del(success);
				}
			},
			true
		);
	}

	//=========================================================
	/// <summary>
	/// カードリストの生成
	/// </summary>
	private void CreatePresentList()
	{
		unitPresentList.Clear();
		shipPresentList.Clear();
		supportPresentList.Clear();
		partsPresentList.Clear();
		pilotChipPresentList.Clear();
		itemAndOtherPresentList.Clear();

		foreach (SSvPresentList n in allPresentList)
		{
			// UNIT and UNIT_MATERIAL share the unit list; every other listed type has its own
			// list.
			switch (n.type)
			{
				case (int)PresentType.UNIT:
				case (int)PresentType.UNIT_MATERIAL:
					{
						unitPresentList.Add(n);
						break;
					}

				case (int)PresentType.SHIP:
					{
						shipPresentList.Add(n);
						break;
					}

				case (int)PresentType.SUPPORT:
					{
						supportPresentList.Add(n);
						break;
					}

				case (int)PresentType.PILOT_CHIP:
					{
						pilotChipPresentList.Add(n);
						break;
					}
				case (int)PresentType.MSPARTS:
					{
						partsPresentList.Add(n);
						break;
					}
				case (int)PresentType.VPARTS:
					{
						vpartsPresentList.Add(n);
						break;
					}
				// Any type not named above, including unknown values, goes to the item-and-other
				// list.
				default:
					{
						itemAndOtherPresentList.Add(n);
						break;
					}
			}
		}
	}

	/// <summary>
	/// 指定したUniqのプレゼントを削除する
	/// </summary>
	/// <param name="uniq"></param>
	public void RemovePresent(long uniq)
	{
		// Searches a copy of allPresentList for the first entry with this uid; when uids repeat,
		// only that first entry is removed.
		SSvPresentList target = Array.Find(allPresentList.ToArray(),
										   t =>
										   {
											   return t.uid == uniq;
										   }
										   );

		if (target != null)
		{
			allPresentList.Remove(target);
		}
		else
		{
			// An unknown uid leaves every list unchanged.
			return;
		}

		// This switch uses the same type-to-list mapping as CreatePresentList, so the entry comes
		// out of the same category list it was put into.
		switch (target.type)
		{
			case (int)PresentType.UNIT:
			case (int)PresentType.UNIT_MATERIAL:
				{
					unitPresentList.Remove(target);
					break;
				}

			case (int)PresentType.SHIP:
				{
					shipPresentList.Remove(target);
					break;
				}

			case (int)PresentType.SUPPORT:
				{
					supportPresentList.Remove(target);
					break;
				}

			case (int)PresentType.PILOT_CHIP:
				{
					pilotChipPresentList.Remove(target);
					break;
				}
			case (int)PresentType.MSPARTS:
				{
					partsPresentList.Remove(target);
					break;
				}
			case (int)PresentType.VPARTS:
				{
					vpartsPresentList.Remove(target);
					break;
				}

			default:
				{
					itemAndOtherPresentList.Remove(target);
					break;
				}
		}
	}
}
