/// <summary>
/// Converts accumulated experience into levels by scanning threshold tables held in DataContext.
/// Unit cards use one of three curves chosen by expType, each a list of level and
/// minimum-experience rows. Pilot mind levels read one of five threshold columns in each
/// DataContext.skill_exp row and are capped at 2. GetMindMaxExp returns that column's threshold for
/// one level. The scans rely on rows being ordered by rising threshold.
/// </summary>
public class CardExpContext
{
    public static int GetUnitCardLvFromExp(int expType, int exp)
    {
        // Exp 0 gives level 1, and so does an expType other than 0, 1 or 2, which reaches the
        // final return.
        if (exp == 0)
        {
            return 1;
        }
        switch (expType)
        {
            case 2: // 多い
                // Each curve works the same way. Reaching the threshold of the row at index 98,
                // the 99th row, gives the cap of 99. Otherwise the first row whose threshold
                // exceeds exp is the next level, so its lv minus one is returned. Example: rows
                // lv2=100 and lv3=250 with exp 150 stop at lv3 and return 2.
                if (exp >= DataContext.card_exp.many[98].exp)
                {
                    return 99;
                }
                foreach (SSvCardExp current in DataContext.card_exp.many)
                {
                    if (current.exp > exp)
                    {
                        return current.lv - 1;
                    }
                }
                break;
            case 1: // ふつう
                if (exp >= DataContext.card_exp.normal[98].exp)
                {
                    return 99;
                }
                foreach (SSvCardExp current in DataContext.card_exp.normal)
                {
                    if (current.exp > exp)
                    {
                        return current.lv - 1;
                    }
                }
                break;
            case 0: // 少ない
                if (exp >= DataContext.card_exp.little[98].exp)
                {
                    return 99;
                }
                foreach (SSvCardExp current in DataContext.card_exp.little)
                {
                    if (current.exp > exp)
                    {
                        return current.lv - 1;
                    }
                }
                break;
        }
        return 1;
    }

    // パイロット能力解放条件取得
    public static int GetMindLvFromExp(int exp, int type)
    {
        if (exp == 0)
        {
            return 1;
        }
        // The first row whose threshold in the column chosen by type exceeds exp gives its lv
        // minus one, capped at 2. Example: thresholds 50 at lv2 and 120 at lv3 with exp 60 give 2.
        // A type outside 0 to 4, or exp beyond every row, falls through to 2.
        foreach (SSvSkillExperienceBaseData current in DataContext.skill_exp)
        {
            switch (type)
            {
                case 0:
                    if (current.mind_a > exp)
                    {
                        return UnityEngine.Mathf.Min(current.lv - 1, 2);
                    }
                    break;
                case 1:
                    if (current.mind_b > exp)
                    {
                        return UnityEngine.Mathf.Min(current.lv - 1, 2);
                    }
                    break;
                case 2:
                    if (current.mind_c > exp)
                    {
                        return UnityEngine.Mathf.Min(current.lv - 1, 2);
                    }
                    break;
                case 3:
                    if (current.mind_d > exp)
                    {
                        return UnityEngine.Mathf.Min(current.lv - 1, 2);
                    }
                    break;
                case 4:
                    if (current.mind_e > exp)
                    {
                        return UnityEngine.Mathf.Min(current.lv - 1, 2);
                    }
                    break;
            }
        }
        return 2;
    }

    public static int GetMindMaxExp(int lv, int type)
    {
        SSvSkillExperienceBaseData tmp = DataContext.GetSkillExpBaseData(lv);
        switch (type)
        {
            case 0:
                return tmp.mind_a;
            case 1:
                return tmp.mind_b;
            case 2:
                return tmp.mind_c;
            case 3:
                return tmp.mind_d;
            case 4:
                return tmp.mind_e;
            // A type outside 0 to 4 yields 0.
            default:
                return 0;
        }
    }
}
