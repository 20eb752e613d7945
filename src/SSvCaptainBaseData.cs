/// <summary>
/// Data record of public fields only, with no methods or initializers, so string fields start null
/// and numeric ones zero. The byte fields rarity, cost, cost_arena and ng_sell hold 0 to 255, voice
/// is a short, and paired fields such as skl_id and skl_id2 or skl_arena_id and skl_arena_id2 sit
/// side by side.
/// </summary>
public class	SSvCaptainBaseData
{
	public int id ;
	public string cap_name ;
	public string nick_name;
	public string cap_kana ;
	public string ship_name ;
	public string ship_kana ;
	public byte rarity ;
	public byte cost ;
	public byte cost_arena ;
	public byte ng_sell ;
	public int hp ;
	public int hp_a ;
	public int rec ;
	public int rec_a ;
	public int atk ;
	public int mat_a ;
	public int mat_b ;
	public int mat_c ;
	public int mat_d ;
	public int skl_id ;
	public int skl_serif ;
	public int skl_id2 ;
	public int skl_serif2 ;
	public int skl_arena_id ;
	public int skl_arena_id2 ;
	public int ring ;
	public int gold ;
	public string img_c ;
	public int title ;
	public string c_detail ;
	public string s_detail ;
	public int open_qid ;
	public int serif_u99 ;
	public int serif_u50 ;
	public int serif_u25 ;
	public int serif_core ;
    public short voice;
    public int move_range;
    public int search_range;
    public int attack_range;
    public int mp_max;
    public int f_skl_id;
}
