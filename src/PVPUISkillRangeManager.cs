/*
 * Shows a skill's target area as a grid of range sprites, plus a marker for where the acting
 * character stands. Awake hides every sprite and marker and registers the component as the static
 * instance, which OnDestroy clears again. SetRange first picks the centre or right marker from the
 * range type and buff flag, then lights sprites from the range value: 0 lights all, -1 and -2 are
 * fixed patterns, and any other value is read as a bit mask.
 */
using UnityEngine;

//-------------------------------
// PVPUISkillRangeManager
//-------------------------------
public class PVPUISkillRangeManager : MonoBehaviour
{
    public enum RangeType
    {
        SKILL_FINISHER,
        SKILL_MIND,
    }

    static PVPUISkillRangeManager inst;

    [SerializeField]
    GameObject charaPosCenter;

    [SerializeField]
    GameObject charaPosRight;

    [SerializeField]
    GameObject[] rangeSpr = new GameObject[MAX_SKILL_RANGE_SPR];

    const int MAX_SKILL_RANGE_SPR = 9;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        for(int i = 0; i < rangeSpr.Length; ++i)
        {
            rangeSpr[i].SetActive(false);
        }

        charaPosCenter.SetActive(false);
        charaPosRight.SetActive(false);

        inst = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    // OnDestroy is called when the MonoBehaviour will be destroyed.
    void OnDestroy()
    {
        inst = null;
    }

    public void SetRange(int skillRangeBit, RangeType rangeType, bool isBuff)
    {
        switch (rangeType)
        {
            case RangeType.SKILL_FINISHER:
                if (isBuff)
                {
                    charaPosCenter.SetActive(isBuff);
                    charaPosRight.SetActive(!isBuff);
                }
                else
                {
                    // When the skill is not a buff, the centre marker is used only for the -1 and
                    // -2 patterns and the right marker for every other value.
                    charaPosCenter.SetActive((skillRangeBit == -1) || (skillRangeBit == -2));
                    charaPosRight.SetActive((skillRangeBit != -1) && (skillRangeBit != -2));
                }
                break;

            case RangeType.SKILL_MIND:
                charaPosCenter.SetActive(isBuff);
                charaPosRight.SetActive(!isBuff);
                break;
        }

        // Value 0 overrides the marker choice above: both markers are hidden and every sprite is
        // shown.
        if (skillRangeBit == 0)
        {
            charaPosCenter.SetActive(false);
            charaPosRight.SetActive(false);

            for (int i = 0; i < rangeSpr.Length; ++i)
            {
                rangeSpr[i].SetActive(true);
            }
        }
        else if (skillRangeBit == -1)
        {
            for (int i = 0; i < rangeSpr.Length; ++i)
            {
                if (i == 1) rangeSpr[i].SetActive(false);
                else rangeSpr[i].SetActive(true);
            }
        }
        else if (skillRangeBit == -2)
        {
            for (int i = 0; i < rangeSpr.Length; ++i)
            {
                if (i == 0 || i == 1 || i == 3 || i == 6) rangeSpr[i].SetActive(false);
                else rangeSpr[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < rangeSpr.Length; ++i)
            {
                // Bit i of the mask lights sprite i, so 5 (binary 101) lights sprites 0 and 2 and
                // hides the rest; bits above the array length are never read.
                if ((skillRangeBit & (1 << i)) != 0)
                {
                    rangeSpr[i].SetActive(true);
                }
                else
                {
                    rangeSpr[i].SetActive(false);
                }
            }
        }
    }

    public void ResetRange()
    {
        for (int i = 0; i < rangeSpr.Length; ++i)
        {
            rangeSpr[i].SetActive(false);
        }
    }
}
