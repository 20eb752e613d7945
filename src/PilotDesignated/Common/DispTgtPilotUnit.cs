/*
 * Shows the target pilot chip's icon, rank and designated-bonus button. When a unit is equipped,
 * it also shows that unit's icon, level and VCost after the pilot's rank bonus. InitDisp stores
 * both inputs because the bonus button's click handler reads the equipped unit later.
 */
namespace PilotDesignated.Common
{
    using System;
    using static TextureUtil;
    using UnityEngine;

    [Serializable]
    public class DispTgtPilotUnit
    {
        public GameObject parent;
        public UIEventListener btnIconDesignated;
        public UITexture texPilot;
        public IconBaseV2 iconUnit;
        public UILabel txtPPrank;
        public UILabel txtUnitLv;
        public UILabel txtUnitVCost;

        private SSvInventoryPilotChip m_pilotData;
        private SSvCard m_equippingUnit;

        public void InitDisp(SSvInventoryPilotChip pilotData, SSvCard equippingUnit)
        {
            this.m_pilotData = pilotData;
            this.m_equippingUnit = equippingUnit;

            // Every optional element starts hidden, so a reused view shows nothing left over from
            // a previous pilot or unit.
            this.iconUnit.gameObject.SetActive(false);
            this.txtUnitLv.gameObject.SetActive(false);
            this.btnIconDesignated.gameObject.SetActive(false);

            TextureLoader.SetID(this.texPilot, Path.PILOT_ELEMENT_ICON, pilotData.b_id, null, false);

            //専用化ボーナスボタン
            btnIconDesignated.gameObject.SetActive(false);
            // The bonus button appears only for a non-zero personalize_id. onClick is replaced,
            // not added to, so repeated InitDisp calls keep a single handler.
            if (pilotData.personalize_id != 0)
            {
                btnIconDesignated.gameObject.SetActive(true);
                btnIconDesignated.onClick = OnClickIconDesignated;
            }

            // Ranks below 5 show the number, e.g. "RANK:3"; rank 5 and above show "RANK:MAX".
            if (pilotData.rank < 5)
            {
                txtPPrank.text = "RANK:" + pilotData.rank;
            }
            else
            {
                txtPPrank.text = "RANK:MAX";
            }

            if (equippingUnit != null)
            {
                //フォーメーションボーナスのメッセージ
                int form_flg = 0;
                // If any of the three bonus fields is above zero, form_flg is set to 1 for the
                // unit icon.
                if (equippingUnit.bns1 > 0 || equippingUnit.bns2 > 0 || equippingUnit.bns3 > 0)
                {
                    form_flg = 1;
                }

                this.iconUnit.gameObject.SetActive(true);
                this.iconUnit.Init(equippingUnit.bid, -1, equippingUnit.uniq_id, equippingUnit.limit, form_flg, false, equippingUnit.p_chip_bid, -1L, true, 0, 0, false, null);
                this.txtUnitLv.gameObject.SetActive(true);
                this.txtUnitLv.text = "Lv." + equippingUnit.lv;

                // The cost is computed from the unit base id, the pilot base id and the pilot rank
                // rather than read from the card.
                int modifiedCost = DataContext.GetUnitVCostReflectedPilotRankBonus(equippingUnit.bid, pilotData.b_id, (int)pilotData.rank);
                txtUnitVCost.text = modifiedCost.ToString();
            }
            else
            {
                // Without an equipped unit, the bonus button is switched to its disabled look, and
                // its collider is disabled if one is assigned. This needs an NGUIWidgetSwitch on
                // the button's GameObject.
                btnIconDesignated.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
            }
        }

        #region 専用化ボーナスボタン

        /// <summary>
        /// Looks up the equipped unit's arena parameters, then the bonus skill by
        /// personalize_bonus_id, and shows its detail text in an OK dialog whose OK action closes
        /// the top dialog.
        /// </summary>
        private void OnClickIconDesignated(GameObject tgt_)
        {
            // 専用化ボーナス取得
            var ParaDatat = DataContext.GetArenaUnitParam(m_equippingUnit.bid, false);
            SSvSkillUnitBaseData unitSkill = DataContext.GetSkillUnitArenaBaseData(ParaDatat.personalize_bonus_id, true);

            var detail = unitSkill.detail;

            CommonDialog.ShowOK(
                "専用化ボーナス",
                detail,
                ButtonColor.Green,
                "OK",
                () =>
                {
                    CommonDialog.ClosePeekDialog(false);
                },
                () =>
                {
                },
                null,
                false
                );
        }

        #endregion
    }
}
