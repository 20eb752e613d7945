using System.Collections.Generic;

/// <summary>
/// Arena parts data. sub holds the sub-part list and stays null when the reply carries none.
/// </summary>
public class SSvPresentArenaParts
{
    // RESPONCE
    public int id = 0;		// id
    public string name = null;	// name
    public int equip = 0;		// equip
    public int rarity = 0;		// rarity
    public int attr = 0;		// attr
    public int a_num = 0;		// a_num
    public int a_type = 0;		// a_type
    public float a_val = 0F;		// a_val
    public int m_type = 0;		// m_type
    public float m_val = 0F;		// m_val
    public SSvSubParts[] sub = null;
}
