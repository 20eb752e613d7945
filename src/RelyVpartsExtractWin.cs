/*
 * Lets the player pick one set attribute and one effect stat, then fills a unit's part slots with
 * matching inventory parts over one or more repeated windows. Open refreshes the part inventory,
 * instantiates the panel and calls Init, which builds the attribute toggles and the effect
 * toggles. An attribute toggle is shown only if some set level of it still has enough free slots.
 * Confirming runs StartExtract, which adds the best-ranked parts of the chosen set to a slot-keyed
 * dictionary; on close, NextStep either reopens a window with that same dictionary and a higher
 * index, or fills the remaining slots and opens the confirmation window. Ranking is by
 * GetPartsEffectValue for the chosen effect, then sub count, rarity, level and unique id, and
 * parts bound to another unit are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RelyVpartsExtractWin : MonoBehaviour
{
    /// <summary>
    /// Prefab instantiated for each step's panel.
    /// </summary>
    const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_rely.prefab";
    /// <summary>
    /// UI group the panel is created under; ClearGroup empties it when the window closes.
    /// </summary>
    const string Group = "rely_vparts_ex_win";
    /// <summary>
    /// Minimum free slots needed to start another set; with SLOT_MAX 5, a step that leaves 3 or
    /// more free slots reopens the window, and fewer ends the flow.
    /// </summary>
    const int MIN_ATTR = 2;
    const int SLOT_MAX = 5;

    [SerializeField]
    WindowBase winBase;

    [SerializeField]
    UILabel setEffectMessage;

    /// <summary>
    /// Indexed by (int)VPARTS_ATTR, so ATK is element 0 and HP element 3; the inspector order must
    /// match the enum.
    /// </summary>
    [SerializeField]
    UIToggle[] toggle;

    /// <summary>
    /// Indexed by (int)VPARTS_EFFECT, so here HP is element 0 and ATK element 1, unlike the
    /// attribute toggles.
    /// </summary>
    [SerializeField]
    UIToggle[] effectToggle;

    public UIEventListener noBtn;
    public UIEventListener yesBtn;

    /// <summary>
    /// Maps each selectable attribute to the numeric attr code stored on inventory parts; each code
    /// is the enum position plus one.
    /// </summary>
    readonly Dictionary<VPARTS_ATTR, int> VPartsAttrDir = new Dictionary<VPARTS_ATTR, int>()
    {
        { VPARTS_ATTR.ATK, 1 },
        { VPARTS_ATTR.DEF, 2 },
        { VPARTS_ATTR.AGI, 3 },
        { VPARTS_ATTR.HP, 4 },
        { VPARTS_ATTR.CRT, 5 },
        { VPARTS_ATTR.CRT_DMG, 6 },
        { VPARTS_ATTR.ANM, 7 },
        { VPARTS_ATTR.ANM_REST, 8 },
        { VPARTS_ATTR.HIT, 9 },
        { VPARTS_ATTR.AVOID, 10 },
        { VPARTS_ATTR.GUARD, 11 }
    };

    /// <summary>
    /// Maps each effect to the m_type/s_type code matched in GetPartsEffectValue; the codes follow
    /// the attribute numbering, so HP is 4 though it is the first enum value, and HIT, AVOID and
    /// GUARD have no entry.
    /// </summary>
    readonly Dictionary<VPARTS_EFFECT, int> VPartsEffectDir = new Dictionary<VPARTS_EFFECT, int>()
    {
        { VPARTS_EFFECT.HP, 4 },
        { VPARTS_EFFECT.ATK, 1 },
        { VPARTS_EFFECT.DEF, 2 },
        { VPARTS_EFFECT.AGI, 3 },
        { VPARTS_EFFECT.CTR, 5 },
        { VPARTS_EFFECT.CTR_DMG, 6 },
        { VPARTS_EFFECT.ANM, 7 },
        { VPARTS_EFFECT.ANM_REST, 8 },
    };

    /// <summary>
    /// NONE comes last so that every real attribute casts to a valid toggle index; it marks that
    /// nothing is chosen.
    /// </summary>
    public enum VPARTS_ATTR
    {
        ATK,
        DEF,
        AGI,
        HP,
        CRT,
        CRT_DMG,
        ANM,
        ANM_REST,
        HIT,
        AVOID,
        GUARD,
        NONE,
    }
    
    public enum VPARTS_EFFECT
    {
        HP,
        ATK,
        DEF,
        AGI,
        CTR,
        CTR_DMG,
        ANM,
        ANM_REST
    }

    public Action changeTrader;
    /// <summary>
    /// Neither callback is invoked here: both are passed on to the next window, and onFinished also
    /// goes to the confirmation window.
    /// </summary>
    public Action<SSvUnit> onFinished;

    /// <summary>
    /// Stays NONE until the first ToggleActive call that finds a usable set, so the call order in
    /// ToggleSetup decides the default choice.
    /// </summary>
    VPARTS_ATTR currentAttr = VPARTS_ATTR.NONE;

    VPARTS_EFFECT currentEffect;

    SSvCardArenaParts[] currentVpartsList;

    /// <summary>
    /// Parts chosen so far, keyed by equip slot so each slot holds one part; the same instance is
    /// handed from window to window.
    /// </summary>
    Dictionary<int, SSvInventoryArenaParts> extractVPartsDir = new Dictionary<int, SSvInventoryArenaParts>();

    /// <summary>
    /// Inventory entries for the parts the unit already wears, keyed by slot, built on confirm and
    /// passed to the confirmation window.
    /// </summary>
    Dictionary<int, SSvInventoryArenaParts> currentVPartsDir = new Dictionary<int, SSvInventoryArenaParts>();

    /// <summary>
    /// Per attribute, the highest set level ToggleActive found usable; -1 means none, and
    /// StartExtract filters candidates by this level.
    /// </summary>
    Dictionary<VPARTS_ATTR, int> extractSetLV = new Dictionary<VPARTS_ATTR, int>();
    
    SSvUnit unit;

    /// <summary>
    /// True when no further attribute step should follow; NextStep then fills the remaining slots
    /// and moves on to confirmation.
    /// </summary>
    bool stepEnd = false;

    /// <summary>
    /// Step number, shown in the hint text and incremented each time the window is reopened.
    /// </summary>
    int winIndex;

    public static void Open(SSvUnit unit, SSvCardArenaParts[] currentVpartsList, Action<SSvUnit> onFinished, Action changeTrader, Dictionary<int, SSvInventoryArenaParts> extractVPartsDir = null,
        int index = 1, VPARTS_EFFECT currentEffect = VPARTS_EFFECT.HP)
    {
        // The panel is built inside the refresh callback so the toggles read the updated
        // inventory; the success flag is not checked.
        UserInfo.Inst.UpdateVPartsList((success) =>
        {
            var win = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<RelyVpartsExtractWin>();

            win.Init(unit,currentVpartsList,onFinished,changeTrader,extractVPartsDir,index, currentEffect);
            win.winBase.Open(SECommonDef.WINDOW_OPEN, true);
        });
    }

    void Init(SSvUnit unit, SSvCardArenaParts[] currentVpartsList, Action<SSvUnit> onFinished, Action changeTrader, Dictionary<int, SSvInventoryArenaParts> extractVPartsDir, 
        int index, VPARTS_EFFECT currentEffect)
    {
        this.currentVpartsList = currentVpartsList;
        this.unit = unit;
        this.changeTrader = changeTrader;
        this.onFinished = onFinished;
        this.stepEnd = false;
        this.winIndex = index;
        this.currentEffect = currentEffect;

        foreach (VPARTS_ATTR t in Enum.GetValues(typeof(VPARTS_ATTR)))
        {
            if (t == VPARTS_ATTR.NONE)
                continue;
            
            // Every real attribute starts at -1 so any set level found by ToggleActive replaces
            // it.
            extractSetLV.Add(t, -1);
        }

        // The hint is formatted with the step number, and the first step gets a different
        // follow-up message from later steps.
        setEffectMessage.text = string.Format(Localization.Get("VPARTS_RELY_HINT_BASE"), winIndex);

        if (winIndex == 1)
            setEffectMessage.text += Localization.Get("VPARTS_RELY_HINT_MESSAGE_ONE");
        else
            setEffectMessage.text += Localization.Get("VPARTS_RELY_HINT_MESSAGE_TWO");

        // Only a non-empty dictionary from an earlier step replaces the fresh one, so a null or
        // empty argument starts with no picks.
        if (extractVPartsDir != null && extractVPartsDir.Count > 0)
            this.extractVPartsDir = extractVPartsDir;
        
        // Closing for any reason clears the panel's group; the yes button adds NextStep on top of
        // this handler.
        winBase.ClosedDelegate = (win) =>
        {
            UIManager.ClearGroup(Group);
        };
        
        // Cancel closes without NextStep attached, so no further window follows.
        noBtn.onClick = (go) => winBase.Close(SECommonDef.NONE, true);

        yesBtn.onClick = (go) =>
        {
            StartExtract();

            winBase.ClosedDelegate += NextStep;
        };
        
        // ToggleSetup must run before currentAttr is read, since it picks the default attribute
        // and may set stepEnd.
        ToggleSetup();
        EffectToggleSetup();
    }


    void ToggleSetup()
    {
        // Attributes are checked in this order, HP first, and the first usable one becomes the
        // default, so reordering these blocks changes the preselected toggle; a handler is
        // registered only for an active toggle.
        if (ToggleActive(VPARTS_ATTR.HP))
        {
            EventDelegate.Add(toggle[3].onChange, () =>
            {
                // The inequality check keeps a toggle that already holds the current choice, as
                // the sync at the end sets, from playing the sound again.
                if (toggle[3].value && currentAttr != VPARTS_ATTR.HP)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                    currentAttr = VPARTS_ATTR.HP;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.ATK))
        {
            EventDelegate.Add(toggle[0].onChange, () =>
            {
                if (toggle[0].value && currentAttr != VPARTS_ATTR.ATK)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                        
                    currentAttr = VPARTS_ATTR.ATK;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.AGI))
        {
            EventDelegate.Add(toggle[2].onChange, () =>
            {
                if (toggle[2].value && currentAttr != VPARTS_ATTR.AGI)
                { 
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.AGI;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.DEF))
        {
            EventDelegate.Add(toggle[1].onChange, () =>
            {
                if (toggle[1].value && currentAttr != VPARTS_ATTR.DEF)
                { 
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    
                    currentAttr = VPARTS_ATTR.DEF;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.HIT))
        {
            EventDelegate.Add(toggle[8].onChange, () =>
            {
                if (toggle[8].value && currentAttr != VPARTS_ATTR.HIT)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    
                    currentAttr = VPARTS_ATTR.HIT;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.CRT))
        {
            EventDelegate.Add(toggle[4].onChange, () =>
            {
                if (toggle[4].value && currentAttr != VPARTS_ATTR.CRT)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.CRT;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.CRT_DMG))
        {
            EventDelegate.Add(toggle[5].onChange, () =>
            {
                if (toggle[5].value && currentAttr != VPARTS_ATTR.CRT_DMG)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.CRT_DMG;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.ANM))
        {
            EventDelegate.Add(toggle[6].onChange, () =>
            {
                if (toggle[6].value && currentAttr != VPARTS_ATTR.ANM)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.ANM; 
                }
                    
            });
        }

        if (ToggleActive(VPARTS_ATTR.ANM_REST))
        {
            EventDelegate.Add(toggle[7].onChange, () =>
            {
                if (toggle[7].value && currentAttr != VPARTS_ATTR.ANM_REST)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.ANM_REST;
                }
            });
        }

        if (ToggleActive(VPARTS_ATTR.AVOID))
        {
            EventDelegate.Add(toggle[9].onChange, () =>
            {
                if (toggle[9].value && currentAttr != VPARTS_ATTR.AVOID)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.AVOID; 
                }
                    
            });
        }

        if (ToggleActive(VPARTS_ATTR.GUARD))
        {
            EventDelegate.Add(toggle[10].onChange, () =>
            {
                if (toggle[10].value && currentAttr != VPARTS_ATTR.GUARD)
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                    currentAttr = VPARTS_ATTR.GUARD; 
                }
                    
            });
        }

        // All handlers exist before this sync; exactly one toggle ends up on, or none when no
        // attribute was usable.
        foreach (VPARTS_ATTR t in Enum.GetValues(typeof(VPARTS_ATTR)))
        {
            if (t == VPARTS_ATTR.NONE)
                continue;
            
            toggle[(int)t].value = currentAttr == t;
        }

        // With no usable attribute, confirming goes straight to filling slots by effect and then
        // to confirmation.
        if (currentAttr == VPARTS_ATTR.NONE)
            stepEnd = true;
        
    }

    void EffectToggleSetup()
    {
        // Effect toggles are synced before their handlers are added, so these initial values
        // trigger no handler.
        foreach (VPARTS_EFFECT t in Enum.GetValues(typeof(VPARTS_EFFECT)))
            effectToggle[(int)t].value = t == currentEffect;

        EventDelegate.Add(effectToggle[0].onChange, () =>
        {
            if (effectToggle[0].value && currentEffect != VPARTS_EFFECT.HP)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.HP;
            }
        });

        EventDelegate.Add(effectToggle[1].onChange, () =>
        {
            if (effectToggle[1].value && currentEffect != VPARTS_EFFECT.ATK)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.ATK;
            }
        });

        EventDelegate.Add(effectToggle[2].onChange, () =>
        {
            if (effectToggle[2].value && currentEffect != VPARTS_EFFECT.DEF)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.DEF;
            }
        });

        EventDelegate.Add(effectToggle[3].onChange, () =>
        {
            if (effectToggle[3].value && currentEffect != VPARTS_EFFECT.AGI)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.AGI;
            }
        });

        EventDelegate.Add(effectToggle[4].onChange, () =>
        {
            if (effectToggle[4].value && currentEffect != VPARTS_EFFECT.CTR)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.CTR;
            }
        });

        EventDelegate.Add(effectToggle[5].onChange, () =>
        {
            if (effectToggle[5].value && currentEffect != VPARTS_EFFECT.CTR_DMG)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.CTR_DMG;
            }
        });

        EventDelegate.Add(effectToggle[6].onChange, () =>
        {
            if (effectToggle[6].value && currentEffect != VPARTS_EFFECT.ANM)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.ANM;
            }
        });

        EventDelegate.Add(effectToggle[7].onChange, () =>
        {
            if (effectToggle[7].value && currentEffect != VPARTS_EFFECT.ANM_REST)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

                currentEffect = VPARTS_EFFECT.ANM_REST;
            }
        });
    }

    /// <summary>
    /// Runs on confirm: records the worn parts, adds the chosen set's parts (or fills by effect
    /// when no attribute is chosen), decides whether another step follows, then closes the window.
    /// </summary>
    void StartExtract()
    {
        for (int i = 0; i < currentVpartsList.Length; i++)
        {
            var vParts = currentVpartsList[i];
            // Each worn part is looked up in the inventory by unique id and stored under its equip
            // slot.
            var tempVParts = UserInfo.Inst.VPartsList.Find(t => t.uniq_id == vParts.uid);
            currentVPartsDir.Add(tempVParts.equip, tempVParts);
        }

        if (currentAttr != VPARTS_ATTR.NONE)
        {
            // Candidates are parts of the chosen attribute at the highest usable set level
            // recorded by ToggleActive.
            var list = UserInfo.Inst.VPartsList.FindAll(t => t.attr == VPartsAttrDir[currentAttr] && t.set_lv == extractSetLV[currentAttr]);

            // Best first: higher effect value, then more subs, higher rarity, higher level, higher
            // unique id.
            list.Sort((x, y) =>
            {
                var xEffectValue = GetPartsEffectValue(x);
                var yEffectValue = GetPartsEffectValue(y);

                if (xEffectValue != yEffectValue)
                {
                    
                    return  xEffectValue > yEffectValue ? -1 : 1;
                }
                else
                {
                    if (x.sub.Length != y.sub.Length)
                        return x.sub.Length > y.sub.Length ? -1 : 1;
                    else
                    {
                        if (x.rarity != y.rarity)
                            return x.rarity > y.rarity ? -1 : 1;
                        else
                        {
                            if (x.lv != y.lv)
                                return x.lv > y.lv ? -1 : 1;
                            else
                            {
                                return x.uniq_id > y.uniq_id ? -1 : 1;
                            }
                                
                        }
                            
                    }
                        
                }
            });

            // The top part's a_num sets how many parts this set takes; with a_num 2, the two best
            // parts in different free slots are added.
            int num = list[0].a_num;
            
            foreach (var modifyVParts in list)
            {
                // Parts bound to another unit are skipped; unbound parts and parts on this unit
                // qualify.
                if ((modifyVParts.unit_id > 0 || modifyVParts.unit_bid > 0) &&
                    modifyVParts.unit_id != unit.uid) continue;

                if (num <= 0)
                    break;
                
                // A slot already filled, in this or an earlier step, is skipped, so the
                // next-ranked part for another slot is used instead.
                if (!extractVPartsDir.ContainsKey(modifyVParts.equip))
                {
                    extractVPartsDir.Add(modifyVParts.equip, modifyVParts);
                    num--;
                }
                
            }
        }
        else
            RandomExtract();

        // Worked: if this step filled 4 slots, 5 - 4 = 1 is below 2 and the flow ends; after 2
        // slots, 3 remain and another step follows.
        if (SLOT_MAX - extractVPartsDir.Count < MIN_ATTR)
            stepEnd = true;
        
        winBase.Close(SECommonDef.NONE, false);
    }

    /// <summary>
    /// Runs when the window closes after confirm.
    /// </summary>
    void NextStep(WindowBase w)
    {
        // Otherwise a new window opens with the same pick dictionary and the next step index,
        // keeping the effect choice.
        if (stepEnd)
        {
            // Free slots are filled by effect value before the confirmation window receives both
            // dictionaries.
            RandomExtract();
            RelyVpartsConfirmationtWin.Open(unit, currentVPartsDir, extractVPartsDir, onFinished);
        }
        else
            Open(unit, currentVpartsList, onFinished, changeTrader, extractVPartsDir, ++winIndex, currentEffect);
    }

    /// <summary>
    /// Sums the main value and every sub value whose type code matches the current effect; with ATK
    /// (code 1), a main of type 1 value 10 and subs of type 1 value 3 and type 2 value 5 give 13.
    /// </summary>
    float GetPartsEffectValue(SSvInventoryArenaParts parts)
    {
        var val = 0.0f;

        if (parts.m_type == VPartsEffectDir[currentEffect])
            val += parts.m_val;

        foreach (var sub in parts.sub)
        {
            if (sub.s_type == VPartsEffectDir[currentEffect])
                val += sub.s_val;
        }

        return val;
    }

    /// <summary>
    /// Fills every free slot with the best parts by the same ranking as StartExtract, ignoring
    /// attribute and set level; the choice follows the sort order, with no randomness.
    /// </summary>
    void RandomExtract()
    {
        var list = UserInfo.Inst.VPartsList;

        // This sorts the shared inventory list itself, so its order stays changed for anything
        // that reads it later.
        list.Sort((x, y) =>
        {
            var xEffectValue = GetPartsEffectValue(x);
            var yEffectValue = GetPartsEffectValue(y);

            if (xEffectValue != yEffectValue)
            {
                return xEffectValue > yEffectValue ? -1 : 1;
            }

            if (x.sub.Length != y.sub.Length)
                return x.sub.Length > y.sub.Length ? -1 : 1;
            
            if (x.rarity != y.rarity)
                return x.rarity > y.rarity ? -1 : 1;
            
            if (x.lv != y.lv)
                return x.lv > y.lv ? -1 : 1;

            return x.uniq_id > y.uniq_id ? -1 : 1;
        });
                
        // Free slot count; when all 5 are taken, the loop adds nothing.
        var num = SLOT_MAX - extractVPartsDir.Count;
                
        foreach (var modifyVParts in list)
        {
            if ((modifyVParts.unit_id > 0 || modifyVParts.unit_bid > 0) &&
                modifyVParts.unit_id != unit.uid) continue;

            if (num <= 0)
                break;
                
            if (!extractVPartsDir.ContainsKey(modifyVParts.equip))
            {
                extractVPartsDir.Add(modifyVParts.equip, modifyVParts);
                num--;
            }
                
        }
    }

    /// <summary>
    /// Decides whether an attribute can be chosen and shows or hides its toggle; as side effects,
    /// it may set the default currentAttr and it records the highest usable set level.
    /// </summary>
    bool ToggleActive(VPARTS_ATTR attrType)
    {
        List<SSvInventoryArenaParts> vPartsList = new List<SSvInventoryArenaParts>(UserInfo.Inst.VPartsList.FindAll(t => t.attr == VPartsAttrDir[attrType]));

        // Parts worn by another unit are excluded before counting.
        vPartsList.RemoveAll(t => (t.unit_bid > 0 || t.unit_id > 0) && t.unit_id != unit.uid);
        
        if (vPartsList == null || vPartsList.Count == 0)
        {
            toggle[(int)attrType].GetComponent<NGUIWidgetSwitch>().SetActive(false, false);

            return false;
        }

        // Parts are grouped by set level, since a set only counts parts of one level.
        var modifyPartsListDir = new Dictionary<int, List<SSvInventoryArenaParts>>();

        foreach (var parts in vPartsList)
        {
            int setLV = parts.set_lv;
            
            if (!modifyPartsListDir.ContainsKey(setLV))
                modifyPartsListDir.Add(setLV, new List<SSvInventoryArenaParts>());

            modifyPartsListDir[setLV].Add(parts);
        }

        bool active = false;

        foreach (var modifyPartsList in modifyPartsListDir)
        {
            int num = 0;
            var extractIdList = new HashSet<int>();
            
            foreach (var modifyParts in modifyPartsList.Value)
            {
                // num ends as the a_num of the group's last part, so the group is treated as if
                // all its parts share one a_num.
                num = modifyParts.a_num;

                // Slots taken by earlier steps do not count, and the HashSet counts distinct free
                // slots, so two parts for one slot count once.
                if (extractVPartsDir != null && extractVPartsDir.ContainsKey(modifyParts.equip)) continue;
                extractIdList.Add(modifyParts.equip);
            }

            // Worked: a group with a_num 4 and parts in slots 1, 2, 2 and 4, with slot 4 already
            // picked, has 2 free slots and is not usable.
            if (extractIdList.Count >= num)
            {
                if (currentAttr == VPARTS_ATTR.NONE)
                    currentAttr = attrType;
                // The highest usable level wins, so StartExtract later draws its candidates from
                // it.
                if (extractSetLV[attrType] < modifyPartsList.Key)
                    extractSetLV[attrType] = modifyPartsList.Key;
                
                active = true;
            }
        }

        if (active)
            toggle[(int)attrType].GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
        else
            toggle[(int)attrType].GetComponent<NGUIWidgetSwitch>().SetActive(false, false);

        return active;
    }
}
