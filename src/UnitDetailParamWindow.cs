/// <summary>
/// Fills a unit detail window with the unit's icon and names and, for HP, ATK, DEF and AGI, a base
/// value, three signed contributions and a total. InitWindowInfo reads all of these from five
/// GetBasicParam calls with different flag sets. AddStringColor turns each contribution into a
/// colour-tagged label string. The caller must call InitWindowInfo on the window; if either
/// argument is null, the call leaves every label as the prefab set it.
/// </summary>
public class UnitDetailParamWindow : SimpleOKWindow {

	#region Public Variables

	/// <summary>ԯžóΒՁɬɊˋӫ͒͗ʌҊ͵̔͑</summary>
	public IconBaseV2 m_unitIcon;
	/// <summary>ԯžˌՁәɀ</summary>
	public UILabel m_unitName;
	/// <summary>įɨڼ̧Ձәɀ</summary>
	public UILabel m_weaponName;

	/// <summary>HPԯžՁżȀкԔ</summary>
	public UILabel m_hp_base;
	/// <summary>HPئ¹ʾՆՆשՁӌʨ</summary>
	public UILabel m_hp_remodel;
	/// <summary>HPԯžիʎʃڟՁόͅ</summary>
	public UILabel m_hp_parts;
	/// <summary>HP̉̆Ձόͅ</summary>
	public UILabel m_hp_bonus;
	/// <summary>HPԅęՁԔӌ</summary>
	public UILabel m_hp_all;

	/// <summary>ATKԯžՁżȀкԔ</summary>
	public UILabel m_atk_base;
	/// <summary>ATKئ¹ʾՆՆשՁӌʨ</summary>
	public UILabel m_atk_remodel;
	/// <summary>ATKԯžիʎʃڟՁόͅ</summary>
	public UILabel m_atk_parts;
	/// <summary>ATK̉̆Ձόͅ</summary>
	public UILabel m_atk_bonus;
	/// <summary>ATKԅęՁԔӌ</summary>
	public UILabel m_atk_all;

	/// <summary>DEFԯžՁżȀкԔ</summary>
	public UILabel m_def_base;
	/// <summary>DEFئ¹ʾՆՆשՁӌʨ</summary>
	public UILabel m_def_remodel;
	/// <summary>DEFԯžիʎʃڟՁόͅ</summary>
	public UILabel m_def_parts;
	/// <summary>DEF̉̆Ձόͅ</summary>
	public UILabel m_def_bonus;
	/// <summary>DEFԅęՁԔӌ</summary>
	public UILabel m_def_all;

	/// <summary>AGIԯžՁżȀкԔ</summary>
	public UILabel m_agi_base;
	/// <summary>AGIئ¹ʾՆՆשՁӌʨ</summary>
	public UILabel m_agi_remodel;
	/// <summary>AGIԯžիʎʃڟՁόͅ</summary>
	public UILabel m_agi_parts;
	/// <summary>AGỈ̆Ձόͅ</summary>
	public UILabel m_agi_bonus;
	/// <summary>AGIԅęՁԔӌ</summary>
	public UILabel m_agi_all;
	#endregion

	#region Public Method

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start() {
		
		base.Start();
		// Set after the base Start has run; InitWindowInfo sets the same flag again once the
		// labels are filled.
		isClosePermission  = true;
	}

	/// <summary>
	/// ϢԸѲϦίңՔнҠʫ̜Վ̵ʉԣ̤ϓԗ
	/// </summary>
	/// <param name="unit">ԯžʙҒϠΓβΌරͪՔнҠʚ</param>
	/// <param name="unit_base">ԯžʙҒϠΓβΌඇͪՔнҠʚ</param>
	public void InitWindowInfo(SSvUnit unit, SSvUnitBaseData unit_base) {
		// Both objects are needed: unit drives the icon and stats, unit_base supplies the two
		// names.
		if(unit != null && unit_base != null){
			m_unitIcon.Init(unit, -1,true);
			m_unitName.text = unit_base.m_name;
			m_weaponName.text = unit_base.w_name;

			// Each of the first four calls turns on exactly one of the four flags; the total call
			// turns on all four. Base uses the fourth flag, remodel the third, eximental the first
			// and parts the second.
			StructDefExtentions.BasicParam param_base = unit.GetBasicParam(false, false, false, true);
			StructDefExtentions.BasicParam param_remodel = unit.GetBasicParam(false, false, true, false);
			StructDefExtentions.BasicParam param_eximental = unit.GetBasicParam(true, false, false, false);
			StructDefExtentions.BasicParam param_parts = unit.GetBasicParam(false, true, false, false);
			StructDefExtentions.BasicParam param_total = unit.GetBasicParam(true, true, true, true);

			// HP Set
			m_hp_base.text		= param_base.Hp.ToString();
			// Only the three contributions get colour and sign; base and total are written as
			// plain numbers. The bonus label takes its value from param_eximental.
			m_hp_remodel.text	= AddStringColor(param_remodel.Hp);
			m_hp_parts.text		= AddStringColor(param_parts.Hp);
			m_hp_bonus.text		= AddStringColor(param_eximental.Hp);
			m_hp_all.text		= param_total.Hp.ToString();

			// ATK Set
			m_atk_base.text		= param_base.Atk.ToString();
			m_atk_remodel.text	= AddStringColor(param_remodel.Atk);
			m_atk_parts.text	= AddStringColor(param_parts.Atk);
			m_atk_bonus.text	= AddStringColor(param_eximental.Atk);
			m_atk_all.text		= param_total.Atk.ToString();

			// DEF Set
			m_def_base.text		= param_base.Def.ToString();
			m_def_remodel.text	= AddStringColor(param_remodel.Def);
			m_def_parts.text	= AddStringColor(param_parts.Def);
			m_def_bonus.text	= AddStringColor(param_eximental.Def);
			m_def_all.text		= param_total.Def.ToString();

			// AGI Set
			m_agi_base.text		= param_base.Agi.ToString();
			m_agi_remodel.text	= AddStringColor(param_remodel.Agi);
			m_agi_parts.text	= AddStringColor(param_parts.Agi);
			m_agi_bonus.text	= AddStringColor(param_eximental.Agi);
			m_agi_all.text		= param_total.Agi.ToString();

			// Reached only when both arguments were non-null and every label was written.
			isClosePermission	= true;
		}
	}
	#endregion

	#region Private Methods

	/// <summary>
	/// ɌՆՆשʖԷЯՁՓïսәɀ˞̇ɝәɀʆ˗ȗשԷЯϋֈȋϟԉәɀؐל
	/// </summary>
	/// <returns>әɀ҅˞̇ԗԷЯϋ</returns>
	/// <param name="param">ՆՆשԗЯ</param>
	private string AddStringColor(int param) {
		// Output uses NGUI colour tags: 5 becomes "[00ff00]＋5", -3 becomes "[ff0000]－3" and 0
		// becomes "[808080]0". The signs are full-width characters.
		string count = string.Empty;
		if(param > 0) {
			count = "[00ff00]＋" + param.ToString();
		}else if(param < 0) {
			// Negated so that ToString writes no hyphen and the only sign shown is the full-width
			// minus.
			param = -param;
			count = "[ff0000]－" + param.ToString();
		}else {
			count = "[808080]" + param.ToString();
		}
		return count;
	}
	#endregion
}
