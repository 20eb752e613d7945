/*
 * Lays out pilot skin entries in a grid of scroll lines and keeps a single selection among their
 * icons. SetUp counts the icon elements in one line prefab, sizes the scroll view to enough lines
 * for every entry, and installs a delegate that fills each line's icons as lines are shown. Taps
 * go to ScrollItemSelect. It finds the currently selected icon, checks the tapped one, re-marks
 * every icon and reports a new choice through the callback given to SetUp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PilotChangePilotSkinSelectWindow : MonoBehaviour
{
    private Action<SSvPilotChipDisp> update_selected_action;
    
    [SerializeField] private NGUIScrollPanel scroll_view;

    public void SetUp(List<SSvPilotChipDisp> SSvPilotChipDispList, Action<SSvPilotChipDisp> updateSelectedAction)
    {
        // The list must not be null, because its Count is read before anything else.
        var chip_count = SSvPilotChipDispList.Count;

        var item_list = scroll_view.ItemPrefab.GetComponentsInChildren<PilotChangePilotSkinIconElement>();
        // Icons per line come from the item prefab, so adding an icon to the prefab widens the
        // grid without code changes.
        var line_per_num = item_list.Length;
        if (line_per_num < 0) { return; }

        // The line count is entries divided by icons per line, rounded up: 7 entries at 3 per line
        // give 2 full lines plus 1 for the remainder, 3 in total.
        var line_count = chip_count / line_per_num;
        var remainder = chip_count % line_per_num;
        if (remainder > 0) { line_count++; }
        
        update_selected_action = updateSelectedAction;
        
        scroll_view.ReplaceDelegate = (int prev, int next, GameObject go) =>
        {
            // The line index comes from next; entry index = line * per line + position, so line 2
            // slot 1 at 3 per line is entry 7.
            int index = next;

            // The true argument includes inactive icons, so slots hidden on an earlier, shorter
            // use of the line are found and can be shown again.
            PilotChangePilotSkinIconElement[] components = go.GetComponentsInChildren<PilotChangePilotSkinIconElement>(true);

            if (components == null) { return; }

            int count = 0;

            foreach (PilotChangePilotSkinIconElement item in components)
            {
                var skin_id = index * line_per_num + count;

                if (skin_id < chip_count)
                {
                    var chipDisp = SSvPilotChipDispList[skin_id];
            
                    var listener = item.GetComponent<UIEventListener>();
                    // onClick is assigned rather than added to, so a reused line does not gain a
                    // second handler. Each icon needs a UIEventListener, or this line throws.
                    listener.onClick = this.ScrollItemSelect;

                    item.gameObject.SetActive(true);
                    item.SetUp(chipDisp);
                }
                else
                {
                    // Slots past the end of the list are hidden; they are shown again if the
                    // line is reused for a full line.
                    item.gameObject.SetActive(false);
                }
                count++;
            }
        };
        
        // The delegate is installed before the view is cleared and loaded with line_count lines.
        scroll_view.ClearItem();
        scroll_view.StartLoad(line_count);
    }

    private void ScrollItemSelect(GameObject go)
    {
        PilotChangePilotSkinIconElement selected_object = null;
        PilotChangePilotSkinIconElement before_selected_object = null;
        
        // First pass: remember the active icon that is currently selected. If several report being
        // selected, the last one found wins.
        foreach (Transform scroll_item in scroll_view.GetItems())
        {
            PilotChangePilotSkinIconElement[] component_list = scroll_item.GetComponentsInChildren<PilotChangePilotSkinIconElement>();

            foreach (var component_comp in component_list)
            {
                if(component_comp == null || component_comp.isActiveAndEnabled == false)
                {
                    continue;
                }

                if ( component_comp.IsSelect() == true)
                {
                    before_selected_object = component_comp;
                }
            }
        }
        
        foreach (Transform scroll_item in scroll_view.GetItems())
        {
            PilotChangePilotSkinIconElement[] component_list = scroll_item.GetComponentsInChildren<PilotChangePilotSkinIconElement>();

            foreach (var component_comp in component_list)
            {
                if(component_comp == null || component_comp.isActiveAndEnabled == false)
                {
                    continue;
                }
                
                // Second pass: the tapped icon becomes the new selection unless it is locked,
                // which plays the NG sound, or is already selected.
                bool is_select = go.Equals(component_comp.gameObject);
                
                if (is_select)
                {
                    if (component_comp.IsLock == true)
                    {
                        is_select = false;

                        SeManager.PlaySE(SECommonDef.BUTTON_NG);

                        continue;
                    }
                    else if(component_comp.IsSelect() == true)
                    {
                        continue;
                    }                        
                    
                    selected_object = component_comp;
                }
            }
        }
        
        foreach (Transform scroll_item in scroll_view.GetItems())
        {
            PilotChangePilotSkinIconElement[] component_list = scroll_item.GetComponentsInChildren<PilotChangePilotSkinIconElement>();

            foreach (var component_comp in component_list)
            {
                var is_select = false;
                
                // Third pass: mark only the new selection, or keep the previous one when the tap
                // chose nothing new. For example, with B selected, tapping a locked C leaves B
                // marked.
                if (selected_object == null && before_selected_object == component_comp)
                {
                    is_select = true;
                }
                else if (selected_object == component_comp)
                {
                    is_select = true;
                }
                
                component_comp.Select(is_select);
            }
        }

        // The tap sound and the callback fire only for a real change, and the callback receives
        // the icon's ChipDispData.
        if (selected_object != null && selected_object != before_selected_object)
        {
            SeManager.PlaySE(SECommonDef.BUTTON_TAP);

            if (update_selected_action != null)
            {
                update_selected_action( selected_object.ChipDispData );
            }
        }
     
    }


}
