/*
 * Decides which captains are drawn where several share a chip, keeping one piece visible per chip,
 * and then refreshes the overlap icon. The parameterless overload walks every overlapping chip
 * from the manager and uses Disp. The other handles one chip, can force a chosen captain to the
 * front, and uses SetActive, which also controls name labels.
 */
using UnityEngine;
using System.Collections.Generic;

using Multi;
using FieldCapData;

public class FieldMapDispOrderManager
{
	// 同じ位置表示順の更新
	public void UpdateDispOrder()
    {
		var overlapDict =FieldMapManager.Inst.GetOverlapInfo();
		foreach (KeyValuePair<Vector2, List<FieldMapCaptainData>> kvp in overlapDict)
		{
			if (kvp.Value == null || kvp.Value.Count == 0)
				continue;
			// 同じ敵の場合も同等に処理する。
			// ２つ以上
			if (kvp.Value.Count > 1)
			{
				// Sorted by ascending capType, and only the first entry is shown.
				kvp.Value.Sort((x, y) => x.capType < y.capType ? -1 : 1);
				int i = 0;
				foreach (var cap in kvp.Value)
				{
					// The map object is found by type and uniqId from the data entry.
					var capObj = FieldMapCharaManager.Inst.FindChara(cap.capType, cap.uniqId);
					capObj.Disp(i == 0 ? FieldMapChipBase.DISP_STATUS.SHOW : FieldMapChipBase.DISP_STATUS.HIDE);
					i++;
				}
			}
			// 一つ
			else
			{
				var capObj = FieldMapCharaManager.Inst.FindChara(kvp.Value[0].capType, kvp.Value[0].uniqId);
				capObj.Disp(FieldMapChipBase.DISP_STATUS.SHOW);
			}
        }
		//----
		MultiController.Inst.UpdateOverlapIcon();
	}
	// 同じ位置表示順の更新
	public void UpdateDispOrder(int x, int y, bool player = true, FieldMapCaptain frontCaptain = null)
    {
		// player picks the full list for the chip; false picks the list of other characters.
		var captainList = player ? FieldMapCharaManager.Inst.GetOnFieldCharaList(x, y) : FieldMapCharaManager.Inst.GetOnFieldOtherCharaList(x, y);
		if (captainList == null || captainList.Count == 0)
			return;

		captainList.Sort((FieldMapCaptain a, FieldMapCaptain b) => a.CapType < b.CapType ? -1 : 1);

        if(frontCaptain != null)
        {
			// A front captain is moved first only when it is already in the list.
			if (captainList.Remove(frontCaptain))
			{
				captainList.Insert(0, frontCaptain);
			}
        }
        
		// 自身
		int i = 0;
        foreach (var capObj in captainList)
        {
			// Only the first piece is active. SetActive also updates its name label.
			capObj.SetActive(i == 0);
			i++;
        }
        
		//----
		MultiController.Inst.UpdateOverlapIcon();
    }
}
