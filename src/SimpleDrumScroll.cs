/// <summary>
/// One 0-9 drum built on an NGUI wrap scroll view. m_num is the centred digit, and the drum moves
/// either by auto-scroll steps or by user drag.
/// </summary>
public class SimpleDrumScroll : UnityEngine.MonoBehaviour
{
	public delegate void DelegateCallbackMethod_Void();
	public UnityEngine.GameObject m_EmptyGameObject;

	public UIScrollView m_Scroll;
	protected int m_keta = 0;
	public int m_num = 0;
	protected int m_num_last = 0;
	protected UnityEngine.GameObject m_centeredObject;
	[UnityEngine.SerializeField] public SpringPanel m_spring;
	protected float m_height = 0.0f;
	protected int m_height_2 = 0;
	protected float m_speedMin = 0.0f;
	protected float m_moveDistance = 0.0f;
	protected float m_moveDistanceMax = 0.0f;
	protected float m_tmpScrollPosY = 0.0f;
	/// <summary>
	/// -32767 is a sentinel that means no earlier sample has been taken yet.
	/// </summary>
	protected float m_tmpScrollUpdateLastPosY = -32767;
	protected float m_tmpScrollUpdateCurrentPosY = 0.0f;
	public UILabel m_output_txt;

	private bool m_is_init_ready = false;

	public DelegateCallbackMethod_Void m_OnOutputChange;

	public int num
	{
		get { return m_num; }
	}

	public bool isReady
	{
		get { return m_is_init_ready; }
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		Init();
	}
	
	private float m_deltaTime = 0.0f;
	/// <summary>
	/// Movement steps run at most every 0.02 s. Any single frame counts as no more than 0.05 s, so
	/// a stall cannot cause a big jump.
	/// </summary>
	private const float m_updateLimitTime = 0.02f;
	private const float m_updateLongestTime = 0.05f;
	protected virtual void Update()
	{
		// If the deltaTime is too large, count the longest.
		if(UnityEngine.Time.deltaTime > m_updateLongestTime){
			m_deltaTime += m_updateLongestTime;
		}else{
			m_deltaTime += UnityEngine.Time.deltaTime;
		}
		if(m_deltaTime > m_updateLimitTime){
			UpdateAutoMove();
			UpdateManualMove();
			m_deltaTime = 0.0f;
			// Get the height between now and the last.
			if(m_is_init_ready){
				m_tmpScrollUpdateLastPosY = m_tmpScrollUpdateCurrentPosY;
				m_tmpScrollUpdateCurrentPosY = m_Scroll.transform.localPosition.y;
			}
		}
	}
	
	protected virtual void OnDestroy()
	{
	}

	public void Init()
	{
		if(m_Scroll == null){
			m_Scroll = gameObject.GetComponent<UIScrollView>();
		}
		if(m_Scroll != null) m_spring = m_Scroll.gameObject.GetComponent<SpringPanel>();
		
		UIWrapContent content = m_EmptyGameObject.GetComponent<UIWrapContent>();
		content.SortAlphabetically();
		content.WrapContent();
		m_height = content.itemSize;
		// Half an item height. A drag has to pass this before the digit changes.
		m_height_2 = (int)(m_height/2);

		// The speed might become zero if it goes lower than this.
		m_speedMin = m_height/4f;
		
		UICenterOnChild child = m_EmptyGameObject.GetComponent<UICenterOnChild>();
		child.onFinished = OnNumItemCenter;

		// This is the starting baseline that drag distance is measured from. OnNumItemCenter
		// replaces it once a child is centred.
		m_tmpScrollPosY = 368.0f;

		m_is_init_ready = true;
	}

	public void OnNumItemCenter()
	{
		m_centeredObject = m_EmptyGameObject.GetComponent<UICenterOnChild>().centeredObject;
		// The digit is read from the centred label's text, so every label must hold a single
		// digit.
		m_num = m_centeredObject.GetComponent<UILabel>().text.ToInt();
		UpdateOutputText();

		m_tmpScrollPosY = m_Scroll.transform.localPosition.y;
		m_num_last = m_num;
	}

	// For easier call than the use by SimpleDrumScrollGroup.
	public void SetMoveToNumber(int target_num, bool change_immediately = false)
	{
		// This takes the shortest way round the ring. Example: going from 9 to 1 gives -8, which
		// wraps to +2.
		int plus_num = target_num - m_num;
		plus_num %= 10;
		plus_num = plus_num > 5 ? plus_num - 10 : plus_num < -5 ? plus_num + 10 : plus_num; 
		
		if(change_immediately == true){
			if(IsAutoScrolling()){
				SkipAutoMove();
			}
			// Each item is m_height tall, so moving plus_num*m_height shifts the drum by plus_num
			// digits.
			m_Scroll.MoveRelative(new UnityEngine.Vector3(0,plus_num*m_height,0));
			m_num += plus_num;
			CheckNum();
			UpdateOutputText();
			m_tmpScrollPosY = m_Scroll.transform.localPosition.y;
		}else{
			if(IsAutoScrolling()){
				SetAdditiveMove(plus_num);
			}else{
				SetMove(plus_num);
			}
		}

	}

	public bool IsAutoScrolling(){
		// A nonzero m_moveDistanceMax means an auto-move is in progress. Setting it back to 0
		// marks the move as finished.
		return m_moveDistanceMax == 0.0f ? false : true;
	}

	public bool IsManualScrolling(){
		if(m_spring != null){
			// Any change in y since the last sampled step counts as movement, including spring
			// settling.
			if(m_Scroll.transform.localPosition.y != m_tmpScrollUpdateLastPosY){
				return true;
			}
		}
		return false;
	}

	private void SetMove(int plus_num){
		m_moveDistance = plus_num * m_height;
		m_moveDistanceMax = m_moveDistance;
		
		m_num_last = m_num;
	}

	private void SetAdditiveMove(int plus_num){
		// plus_num is counted from m_num. Only the step from the planned goal to the new goal is
		// added to the distance left, and m_num_last moves on to the planned goal.
		int goal_num = m_num_last + (int)(m_moveDistanceMax / m_height);
		int diff_num = (m_num + plus_num - goal_num) % 10;
		diff_num = diff_num > 5 ? diff_num - 10 : diff_num < -5 ? diff_num + 10 : diff_num;
		if(diff_num == 0) return;
		m_num_last = goal_num;
		m_moveDistance += diff_num * m_height;
		m_moveDistanceMax = diff_num * m_height;
	}

	private void UpdateAutoMove(){

		if( m_moveDistanceMax == 0.0f ){
			return;
		}

		if( m_moveDistance == 0.0f){
			// The whole move is counted in items from m_num_last. Example: a height of 40 and a
			// max of 120 gives +3.
			m_num = m_num_last + (int)(m_moveDistanceMax / m_height);
			CheckNum();
			m_moveDistanceMax = 0.0f;
			
			UpdateOutputText();
			
			m_tmpScrollPosY = m_Scroll.transform.localPosition.y;
			m_num_last = m_num;
		}else{
			if(m_moveDistance > 0.0f){
				// The animation is a function of deceleration due to the friction of time cuts , the animation stopped at the goal of the existing only a little to the top.
				float move = UnityEngine.Time.deltaTime * m_moveDistance * 32f;
				move = move < m_speedMin ? m_speedMin : move;	// The speed might become zero if it goes lower than this.
				move = move > m_moveDistance ? m_moveDistance : move;	// Do not go over the goal.
				m_moveDistance -= move;
				
				m_Scroll.MoveRelative(new UnityEngine.Vector3(0,move,0));
			}else if(m_moveDistance < 0.0f){
				float move = - UnityEngine.Time.deltaTime * m_moveDistance * 32f;
				
				// This is the mirror of the branch above for moving downwards, with every value
				// negated.
				move = move > -m_speedMin ? -m_speedMin : move;	// The speed might become zero if it goes lower than this.
				move = move < m_moveDistance ? m_moveDistance : move;	// Do not go over the goal.
				m_moveDistance -= move;
				
				m_Scroll.MoveRelative(new UnityEngine.Vector3(0,move,0));
			}
		}
	}

	private void SkipAutoMove(){
		if( m_moveDistanceMax == 0.0f ){
			return;
		}
		if(m_moveDistance > 0.0f){
			m_Scroll.MoveRelative(new UnityEngine.Vector3(0,m_moveDistance,0));
			m_moveDistance -= m_moveDistance;
		}else if(m_moveDistance < 0.0f){
			m_Scroll.MoveRelative(new UnityEngine.Vector3(0,m_moveDistance,0));
			m_moveDistance -= m_moveDistance;
		}

		m_num = m_num_last + (int)(m_moveDistanceMax / m_height);
		CheckNum();
		m_moveDistanceMax = 0.0f;
		
		UpdateOutputText();
		
		m_tmpScrollPosY = m_Scroll.transform.localPosition.y;
		m_num_last = m_num;
	}

	private void UpdateManualMove(){
		if(IsAutoScrolling()==false && m_Scroll != null){
			float moveHeight = m_Scroll.transform.localPosition.y - m_tmpScrollPosY;
			// Example: with a height of 40 and a drag of 70, 70-20=50, 50/40=1, so the digit goes
			// up by 2.
			if(moveHeight > m_height_2){
				moveHeight -= m_height_2;
				int plus_num = (int)moveHeight / (int)m_height;
				m_num = m_num_last + plus_num + 1;
				CheckNum();
				UpdateOutputText();
			}else if(moveHeight < -m_height_2){
				moveHeight += m_height_2;
				int plus_num = (int)moveHeight / (int)m_height;
				m_num = m_num_last + plus_num - 1;
				CheckNum();
				UpdateOutputText();
			}
		}
	}

	private void UpdateOutputText(){
		if(m_output_txt != null){
			m_output_txt.text = m_num.ToString();
		}
		if(m_OnOutputChange != null){
			m_OnOutputChange();
		}
	}

	private void CheckNum(){
		// C# % keeps the sign of the dividend, so -3 % 10 gives -3. The next line corrects it to
		// 7.
		m_num %= 10;
		m_num = m_num < 0 ? m_num += 10 : m_num;	// Because m_num % 10 is a remainder , it will be negative so cancel , with a positive reciprocal.
		m_num = m_num > 9 ? m_num -= 10 : m_num;
	}
}
