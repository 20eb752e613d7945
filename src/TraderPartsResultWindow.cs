/*
 * Shows the parts gained from an exchange in a closable OK window, playing the obtain sound only
 * when a positive id resolves to base data.
 */
using UnityEngine;

public class TraderPartsResultWindow : SimpleOKWindow 
{
    public EquipPartsContainerView m_parts_detail_draw;

    protected override void Start()
    {
        base.Start();
        this.isClosePermission = true;
    }

    public void SetPartsInfo(int parts_bid)
    {
        if (parts_bid > 0) {
            SSvPartsBaseData data = DataContext.GetPowerUpBaseData(parts_bid);
            if (data != null) {
                this.m_parts_detail_draw.SetTouchState(false);
                this.m_parts_detail_draw.SetData(data);
				SeManager.PlaySE(SECommonDef.CARD_OBTAIN_CUC);
            }
        }
    }
}
