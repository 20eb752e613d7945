/*
 * Confirmation dialog that adds two money labels to the standard confirm dialog. Open builds it
 * from the synthesis confirmation prefab through ConfirmDialog.Open, then fills the labels through
 * the write-only properties.
 */
using System;
using UnityEngine;

public class EnhancedConfirmation : ConfirmDialog
{
    [SerializeField]
    private UILabel nFunds;
    [SerializeField]
    private UILabel pFunds;

    /// <summary>
    /// Write-only: each setter copies the text straight into its label.
    /// </summary>
    public string NFunds
    {
      set
      {
        this.nFunds.text = value;
      }
    }

    public string PFunds
    {
      set
      {
        this.pFunds.text = value;
      }
    }

    public static GameObject Open(string message, string nFunds, string pFunds, Action openedDel = null, Action closedDel = null, Action closeButtonDel = null, Action okButtonDel = null, Action cancelButtonDel = null, string okText = "", string cancelText = "", DialogBase.Option opt = DialogBase.Option.None)
    {
      GameObject gameObject = ConfirmDialog.Open("Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/ManageSynthesization/Prefab/panel_syn_confirmation.prefab", PanelType.Main, message, openedDel, closedDel, closeButtonDel, okButtonDel, cancelButtonDel, okText, cancelText, opt);
      // The labels are filled only when the dialog object was created; otherwise null is returned
      // unchanged.
      if (gameObject != null)
      {
        EnhancedConfirmation component = gameObject.GetComponent<EnhancedConfirmation>();
        component.NFunds = nFunds;
        component.PFunds = pFunds;
      }
      return gameObject;
    }
}
