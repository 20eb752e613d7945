/// <summary>
/// Joins SimpleDrumScroll digit drums into one number: m_drums[0] is the ones digit, and each later
/// index is worth ten times more. A Procedure stepped in Update waits until every non-null drum is
/// ready. It then hooks each drum's output callback and switches to CommonUpdate. A reserved number
/// is applied only once no drum is auto or manually scrolling.
/// </summary>
public class SimpleDrumScrollGroup : UnityEngine.MonoBehaviour
{
	public System.Collections.Generic.List<SimpleDrumScroll> m_drums = new System.Collections.Generic.List<SimpleDrumScroll>();
	public UILabel m_output_txt;
	/// <summary>
	/// While true, drum changes do not reach m_onNumberChange or the label. CommonUpdate clears it
	/// once all drums stop.
	/// </summary>
	[UnityEngine.SerializeField] public bool m_isChangingOutput = false;
	[UnityEngine.SerializeField] public System.Action m_onNumberChange;

	private Procedure m_proc = new Procedure();
	private bool m_isReady = false;
	
	/// <summary>
	/// Sentinel for no reservation. CommonUpdate applies only values above it, so reserving -32767
	/// or lower acts as a clear.
	/// </summary>
	private int m_reserveNum = -32767;
	private bool m_reserveType = false;

	public bool isReady
	{
		get { return m_isReady; }
	}

	protected virtual void Start()
	{
		m_proc.Func = WaitDrums;
	}

	protected virtual void Update()
	{
		m_proc.Execute();
	}

	public void WaitDrums()
	{
		bool is_all_scrolls_ready = true;
		// Null drums count as ready, so an empty list passes on the first frame.
		for(int i=0; i<m_drums.Count; ++i){
			if( m_drums[i] != null && m_drums[i].isReady == false){
				is_all_scrolls_ready = false;
			}
		}
		if(is_all_scrolls_ready == true){
			m_proc.Func = Init;
		}
	}

	public void Init()
	{
		for(int i=0; i<m_drums.Count; ++i){
			if( m_drums[i] != null){
				m_drums[i].m_OnOutputChange = OnNumChange_cb;
			}
		}
		
		m_isReady = true;
		m_proc.Func = CommonUpdate;
	}

	public void CommonUpdate()
	{
		if(m_reserveNum > -32767 && IsAnyDrumMoving_cb() == false){
			SetNumber(m_reserveNum, m_reserveType);
			ClearNumberReserve();
		}
		if(m_isChangingOutput == true && IsAnyDrumMoving_cb() == false){
			m_isChangingOutput = false;
		}
	}

	public bool IsAnyDrumMoving_cb()
	{
		for(int i=0; i<m_drums.Count; ++i){
			if(m_drums[i] != null){
				if( m_drums[i].IsAutoScrolling() || m_drums[i].IsManualScrolling() ){
					return true;
				}
			}
		}
		return false;
	}

	public void SetManualScrollStrength(float strength)
	{
		for(int i=0; i<m_drums.Count; ++i){
			if( m_drums[i] != null){
				m_drums[i].m_spring.strength = strength;
			}
		}
	}

	/// <summary>
	/// Does nothing before Init has run. Example with three drums: 1305 gives drum0 5, drum1 0,
	/// drum2 3, and the 1 is dropped.
	/// </summary>
	public void SetNumber(int whole_num, bool change_immediately = false)
	{
		if(m_isReady == false){
			return;
		}
		int num = 0;
		int tmp_whole_num = whole_num;
		for(int i=0; i<m_drums.Count; ++i){
			num = tmp_whole_num%10;
			tmp_whole_num /= 10;
			if(m_drums[i] != null){
				m_drums[i].SetMoveToNumber(num, change_immediately);
			}
		}
	}

	public void SetNumberReserve(int whole_num, bool change_immediately = false)
	{
		m_reserveNum = whole_num;
		m_reserveType = change_immediately;
	}

	public void ClearNumberReserve()
	{
		SetNumberReserve(-32767);
	}

	public void OnNumChange_cb()
	{
		if(m_isChangingOutput){
			return;
		}
		
		// The callback fires before the label is rewritten, so it can read the drums but not the
		// new text.
		if(m_onNumberChange != null){
			m_onNumberChange();
		}
		m_output_txt.text = CalcWholeNum().ToString();
	}

	public int CalcWholeNum()
	{
		int total_num = 0;
		int plus_num = 1;
		for(int i=0; i<m_drums.Count; ++i){
			if(m_drums[i] != null){
				// A null drum still advances the place value, so it counts as a zero digit. Drums
				// 5, 0, 3 give 5 + 0·10 + 3·100 = 305.
				total_num += m_drums[i].num * plus_num;
			}
			plus_num *= 10;
		}
		return total_num;
	}
}
