/*
 * Holds the scene references for the multiplayer field-map screen and drives its boss status
 * icons, point labels and menu slide. MiddleBossStatusIcon and its subclass BossStatusIcon are
 * serialized per-slot helpers. A caller passes fresh boss data plus a MonoBehaviour to Update each
 * time, and the helpers run their countdown, HP and combo coroutines on that MonoBehaviour, so the
 * same one must be passed to Hide to stop them. Awake loads a profile icon prefab under the player
 * icon root, Start wires the menu button, and Update disables the menu button tween while
 * FieldMapManager reports the menu locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Multi用View処理
/// </summary>
public class MultiView : MonoBehaviour 
{
	public enum MenuStatus
	{
		DISP,
		HIDE
	}

	public enum UIStatus
	{
		DISP,
		HIDE
	}

	[System.Serializable]
	public class BossStatusIconBase
	{
		public GameObject middleUI;

		/**対象Icon画像 */
		public UITexture	icon;

		/**対象Icon押下 */
		public UIEventListener	icon_tap;

		/**討伐までの時間 */
		public UILabel	time_before_label;

		/**戦闘終了までの時間 */
		public UILabel	time_escape_label;

		/**HPバー */
		public UIProgressBar	hpBar;

		/**対象データ */
		public SSvMultiBoss	boss;

		/**戦闘中に表示するパーツ */
		public Transform	during_node;

		/**討伐予告に表示するパーツ */
		public Transform	before_node;

		/// <summary>
		/// ボス未確認表示用アイコン
		/// </summary>
		public UISprite unknownIcon;
	}

	/// <summary>
	/// 中ボス系処理用Icon
	/// </summary>
	[System.Serializable]
	public class MiddleBossStatusIcon : BossStatusIconBase
	{
		/**時間ｺﾙｰﾁﾝ */
		protected Coroutine timeCoroutine = null;

		/**1つ前に格納したStatus情報 */
		protected int	record_status = 0;

		/**1つ前に格納したHp情報 */
		protected long	record_hp = 0;

		/// <summary>
		/// 利用前準備
		/// </summary>
		/// <param name="boss">中ボスデータ</param>
		/// <param name="active">表示するか</param>
		public void Setup( SSvMultiBoss boss, bool active = true )
		{
			// Records the incoming status and HP so the next Update can compare against them.
			// Setup starts no timer itself; callers set forceUpdate so the timer block runs
			// afterwards.
			this.record_status = boss.status;
			this.record_hp = boss.hp;
			this.boss = boss;

			SetActive( active );

			TextureLoad( this.boss );
		}

		/// <summary>
		/// Update
		/// </summary>
		/// <param name="monoBehaviour">コルーチンを実行するオブジェクト</param>
		/// <param name="next_boss_data">対象データ</param>
		public virtual void Update( MonoBehaviour monoBehaviour, SSvMultiBoss next_boss_data)
		{
			// Right after Setup the recorded status already equals the new one, so this flag is
			// what makes the timer block below run on a first or replaced boss.
			bool forceUpdate = false;
			// 対象Nodeがのない場合は生成前なので初回作成
			if ( boss == null )
			{
				// セットアップの時点でアクティブにするかどうか
				Setup( next_boss_data, true );
				forceUpdate = true;
			}
			// IDが異なる場合もデータ破棄、セットアップを新規で
			else if ( boss.id != next_boss_data.id )
			{
				Setup( next_boss_data );
				// Stops the previous boss's countdown at once; the timer block below starts the
				// one for the new boss.
				StopTimeCorutine( monoBehaviour );
				forceUpdate = true;
			}

			// アクティブの状態は明示的に
			SetActive( true );

			// 画像の変更
			if( boss.boss_id != next_boss_data.boss_id )
			{
				TextureLoad( next_boss_data );
			}

			// Picks nodes from the incoming status. Fighting or overtime shows the HP bar, for
			// example hp 250 of hp_max 1000 sets 0.25; any other status shows the before node
			// instead.
			switch( next_boss_data.status )
			{
			// 戦闘中、超過討伐戦
			case SSvMultiBoss.DEF_STATUS_FIGHTING:
			case SSvMultiBoss.DEF_STATUS_OVERTIME:
				hpBar.value = CalcHpValue( next_boss_data );
				during_node.gameObject.SetActive( true );
				before_node.gameObject.SetActive( false );
				break;
			default:
				during_node.gameObject.SetActive( false );
				before_node.gameObject.SetActive( true );
				break;
			}

			record_hp = boss.hp;

			// 情報の更新はここで
			boss = next_boss_data;
			
			// 未確認表示
			if( this.unknownIcon != null ) 
			{
				unknownIcon.gameObject.SetActive(boss.unknown == 1);
			}

			// 状態が異なるか、処理変更する場合は再度設定
			if( this.record_status != boss.status || forceUpdate == true )
			{
				this.record_status = boss.status;
				StopTimeCorutine( monoBehaviour );

				switch( boss.status )
				{
				case SSvMultiBoss.DEF_STATUS_UNSPAWN:
				case SSvMultiBoss.DEF_STATUS_CLEAR:
					// For an unspawned or cleared boss, a positive term starts the appearance
					// countdown. Failing that, a positive pt shows the move points remaining, and
					// otherwise the label is blanked.
					if( boss.term > 0L )
					{
						timeCoroutine = monoBehaviour.StartCoroutine( UpdateBossAppearTime() );
					}
					else if( boss.pt > 0 )
					{
						// 超過戦まで移動pt
						this.time_escape_label.text = Localization.Get("MULTI_UI_BOSS_BEFORE_PREFIX") + boss.pt.ToString() + Localization.Get("MULTI_UI_MOVE_POINT_UNIT");
					}
					else
					{
						this.time_escape_label.text = string.Empty;
					}
					break;

				case SSvMultiBoss.DEF_STATUS_FIGHTING:
				case SSvMultiBoss.DEF_STATUS_OVERTIME:
					if( boss.term > 0L )
					{
						timeCoroutine = monoBehaviour.StartCoroutine( UpdateBossEscapeTime() );
					}
					else
					{
						this.time_escape_label.text = string.Empty;
					}
					break;

				default:
					this.time_escape_label.text = string.Empty;
					break;
				}
			}
		}

		/// <summary>
		/// 利用後破棄
		/// </summary>
		public virtual void Hide( MonoBehaviour  monoBehaviour )
		{
			// Clearing the click handler stops a hidden icon from forwarding taps.
			icon_tap.onClick = null;
			StopTimeCorutine( monoBehaviour );
			SetActive( false );
		}

		/** Boss討伐までの時間ｺﾙｰﾁﾝ */
		protected IEnumerator UpdateBossEscapeTime()
		{
			// The status is read when the coroutine starts. An unspawned or cleared boss blanks
			// the label and ends at once; fighting or overtime appends the localized suffix.
			string postfix = string.Empty;
			switch( this.boss.status )
			{
			// 未登場 もしくは 討伐成功
			case SSvMultiBoss.DEF_STATUS_UNSPAWN:
			case SSvMultiBoss.DEF_STATUS_CLEAR:
				this.time_escape_label.text = string.Empty;
				yield break;
				
			// 戦闘中、超過討伐戦
			case SSvMultiBoss.DEF_STATUS_FIGHTING:
			case SSvMultiBoss.DEF_STATUS_OVERTIME:
				postfix = Localization.Get("MULTI_UI_BOSS_DURING_POSTFIX");
				break;
			}

			// Term and CurrentTime are subtracted directly, so they share one clock: term 1000
			// with now 940 leaves 60. The loop refreshes every half second until the remainder is
			// zero or less, then writes zero so a negative value is not left on screen.
			var startTime = TimeManager.CurrentTime;
			var endTime = boss.term;
			var remainTime = endTime - startTime;

			time_escape_label.text = TimeUtil.Time2String( remainTime, TimeUtil.TIME_TYPE.AUTO_TOP ) + postfix;
			while( remainTime > 0L )
			{
				remainTime = endTime - TimeManager.CurrentTime;
				time_escape_label.text = TimeUtil.Time2String( remainTime, TimeUtil.TIME_TYPE.AUTO_TOP ) + postfix;
				yield return new WaitForSeconds( 0.5f );
			}
			time_escape_label.text = TimeUtil.Time2String( 0L, TimeUtil.TIME_TYPE.AUTO_TOP ) + postfix;
		}

		/** Boss討伐予告時間ｺﾙｰﾁﾝ */
		protected IEnumerator UpdateBossAppearTime()
		{
			// Mirrors the escape countdown but writes to the before label, with the text as
			// prefix. Fighting or overtime blanks that label and stops.
			string prefix = string.Empty;
			switch( boss.status )
			{
			// 未登場 もしくは 討伐成功
			case SSvMultiBoss.DEF_STATUS_UNSPAWN:
			case SSvMultiBoss.DEF_STATUS_CLEAR:
				prefix = Localization.Get("MULTI_UI_BOSS_BEFORE_PREFIX");
				break;
				
			// 戦闘中、超過討伐戦
			case SSvMultiBoss.DEF_STATUS_FIGHTING:
			case SSvMultiBoss.DEF_STATUS_OVERTIME:
				time_before_label.text = string.Empty;
				yield break;
			}

			var startTime = TimeManager.CurrentTime;
			var endTime = boss.term;
			var remainTime = endTime - startTime;

			time_before_label.text = prefix + TimeUtil.Time2String( remainTime, TimeUtil.TIME_TYPE.AUTO_TOP );
			while( remainTime > 0L )
			{
				remainTime = endTime - TimeManager.CurrentTime;
				time_before_label.text = prefix + TimeUtil.Time2String( remainTime, TimeUtil.TIME_TYPE.AUTO_TOP );
				yield return new WaitForSeconds( 0.5f );
			}
			time_before_label.text = prefix + TimeUtil.Time2String( 0L, TimeUtil.TIME_TYPE.AUTO_TOP );
		}

		/// <summary>
		/// 時間コール切り替え用
		/// </summary>
		/// <param name="monoBehaviour"></param>
		protected void StopTimeCorutine( MonoBehaviour  monoBehaviour )
		{
			// Nulls the handle even when nothing was running, so later calls see no active
			// countdown and never stop a stale one.
			if( timeCoroutine != null )
			{
				monoBehaviour.StopCoroutine( timeCoroutine );
			}
			timeCoroutine = null;
		}
		
		/// <summary>
		/// 表示非表示設定
		/// </summary>
		/// <param name="active">TRUEで表示</param>
		protected void SetActive( bool active )
		{
			middleUI.SetActive( active );
		}
		
		/// <summary>
		/// 画像をロード
		/// </summary>
		/// <param name="boss_data">Boss情報</param>
		protected void TextureLoad( SSvMultiBoss boss_data )
		{
			TextureLoader.SetID( icon, TextureUtil.Path.UNIT_ICON, boss_data.img, null, false );
		}

		/// <summary>
		/// IDが同じかどうかチェック
		/// </summary>
		/// <param name="id">IDチェック</param>
		public bool EqualId( long id )
		{
			// Reads boss, which stays null until the first Setup or Update.
			return boss.id == id;
		}

		/// <summary>
		/// 対象のクリック情報かどうか？
		/// </summary>
		/// <param name="go">チェック</param>
		public bool EqualClickObj( GameObject go )
		{
			// Matches a GameObject given to a click handler against this slot's tap target.
			return icon_tap.gameObject.Equals( go );
		}

		/// <summary>
		/// 押下時の情報を指定するとき利用
		/// </summary>
		/// <param name="onClickDelegade">押下時に実行したい</param>
		public void SetClickDelegate( UIEventListener.VoidDelegate onClickDelegade )
		{
			icon_tap.onClick = onClickDelegade;
		}

		/// <summary>
		/// HPを割合変換
		/// </summary>
		protected float CalcHpValue( SSvMultiBoss boss_data )
		{
			float val = 0f;
			// A zero or negative hp_max yields 0 instead of dividing by zero; hp 300 of hp_max
			// 1200 gives 0.25.
			if( boss_data.hp_max > 0L )
			{
				val = (float)boss_data.hp / (float)boss_data.hp_max;
			}
			return val;
		}
	}

	/// <summary>
	/// ボス系処理用Icon
	/// </summary>
	[System.Serializable]
	public class BossStatusIcon : MiddleBossStatusIcon
	{
		/**ラベル名前 */
		public UILabel	name;
		/**ラベル状態 */
		public UILabel	status;
		/**ラベルPt状態 */
		public UILabel	pt_status;

		/**コンボ状態 */
		public UISprite	combo_status;
		/**コンボ親 */
		public Transform	combo_node;

		/**監視対象HPCoroutine */
		private Coroutine	hpCoroutine = null;

		/**監視対象ComboCoroutine */
		private Coroutine	comboCoroutine = null;

		/// <summary>
		/// Update
		/// </summary>
		/// <param name="monoBehaviour">コルーチンを実行するオブジェクト</param>
		/// <param name="next_boss_data">対象データ</param>
		public override void  Update( MonoBehaviour  monoBehaviour, SSvMultiBoss next_boss_data )
		{
			// Does not call the base Update. It repeats the setup and timer steps itself and adds
			// the combo banner, animated HP, move cost and name.
			bool forceUpdate = false;
			if( boss == null ) {/*生成直後*/Setup( next_boss_data, true );forceUpdate = true;}
			else if( boss.id != next_boss_data.id ) {/*入れ替え*/Setup( next_boss_data );StopHpCorutine( monoBehaviour );StopTimeCorutine( monoBehaviour );forceUpdate = true;}

			// コンボの出現チェック
			if(next_boss_data.combo_cnt > 0 && boss.combo_cnt != next_boss_data.combo_cnt)
			{
				// 終了してたら表示しない
				long now_time = TimeManager.CurrentTime;
				if( now_time < next_boss_data.combo_end_tm )
				{
					MultiComboAppear.Play( next_boss_data.combo_cnt, this.middleUI.transform, null );
				}
			}

			// アクティブの状態は明示的に
			SetActive( true );

			// 画像の変更
			if( boss.boss_id != next_boss_data.boss_id ) { TextureLoad( next_boss_data ); }


			switch( next_boss_data.status )
			{
			// 戦闘中、超過討伐戦
			case SSvMultiBoss.DEF_STATUS_FIGHTING:
			case SSvMultiBoss.DEF_STATUS_OVERTIME:
			// Statuses 4 and 5 are grouped with fighting here, but the timer switch below gives
			// them no branch.
			case 4:
			case 5:
				{
					this.before_node.gameObject.SetActive(false);
					this.during_node.gameObject.SetActive(true);
					RefBossHpGauge( monoBehaviour, next_boss_data );
				}
				break;
			default:
				{
					// 移動コスト表示
					this.pt_status.text = next_boss_data.pt.ToString();
					// Formats term as a server date and time with a localized suffix, reading the
					// stored boss, which is not yet replaced at this point.
					this.time_before_label.text =
						TimeUtil.Date2String( TimeUtil.ServerTime2DateTime( boss.term, true ), TimeUtil.DATE_TYPE.DATETIME_S ) +
							Localization.Get("MULTI_UI_BIGBOSS_BEFORE_POSTFIX");

					this.before_node.gameObject.SetActive(true);
					this.during_node.gameObject.SetActive(false);
				}
				break;
			}

			// 情報更新
			boss = next_boss_data;

			// コンボ切り替え
			if( boss.combo_cnt <= 0 )
			{
				StopCombo( monoBehaviour );
			}
			else
			{
				StopCombo( monoBehaviour );
				comboCoroutine = monoBehaviour.StartCoroutine( ComboDisp() );
			}


			// 未確認表示
			if( this.unknownIcon != null ) 
			{
				unknownIcon.gameObject.SetActive( this.boss.unknown == 1 );
			}

			// 状態と情報が異なるか、処理変更する場合は再度設定
			if( this.record_status != boss.status || forceUpdate == true )
			{
				StopTimeCorutine( monoBehaviour );
				record_status = boss.status;

				switch( boss.status )
				{
				// 未登場 もしくは 討伐成功
				case SSvMultiBoss.DEF_STATUS_UNSPAWN:
				case SSvMultiBoss.DEF_STATUS_CLEAR:
					// 処理なし
					break;

				// 戦闘中、超過討伐戦
				case SSvMultiBoss.DEF_STATUS_FIGHTING:
				case SSvMultiBoss.DEF_STATUS_OVERTIME:
					if( boss.term > 0L )
					{
						timeCoroutine = monoBehaviour.StartCoroutine( UpdateBossEscapeTime() );
					}
					else
					{
						this.time_escape_label.text = string.Empty;
					}
					break;
				}
			}

			// 名前よ～♪
			this.name.text = boss.name;
		}

		/// <summary>
		/// 利用後破棄
		/// </summary>
		public override void Hide( MonoBehaviour monoBehaviour )
		{
			StopHpCorutine( monoBehaviour );
			base.Hide( monoBehaviour );
		}

		/// <summary>
		/// HPのコールチンを止める
		/// </summary>
		/// <param name="monoBehaviour"></param>
		private void StopHpCorutine( MonoBehaviour  monoBehaviour )
		{
			if( hpCoroutine != null )
			{
				monoBehaviour.StopCoroutine( hpCoroutine );
			}
			hpCoroutine = null;
		}

		/// <summary>
		/// Boss側のHPゲージ
		/// 動き回ってますねぇ・・・
		/// </summary>
		/// <param name="boss">ボス情報</param>
		private void RefBossHpGauge( MonoBehaviour monoBehaviour, SSvMultiBoss boss )
		{

			// record_hp holds the last HP the gauge settled on. A different HP starts a 3 second
			// animation; an equal one cancels any running animation and sets the bar directly.
			if( boss.hp != record_hp )
			{
				StopHpCorutine( monoBehaviour );
				hpCoroutine = monoBehaviour.StartCoroutine( MovedHpBar( 3f, boss ) );
			}
			else
			{
				StopHpCorutine( monoBehaviour );	// 動いてたら止める
				hpBar.value = CalcHpValue( boss );
			}
		}

		/// <summary>
		/// ボスのHPゲージを動的にさせます。
		/// </summary>
		/// <param name="time">動く時間</param>
		/// <param name="boss">ボス情報</param>
		/// <returns></returns>
		private IEnumerator MovedHpBar( float time, SSvMultiBoss boss )
		{
			// Each frame lerps record_hp from its latest value toward boss.hp by elapsed/time and
			// truncates it to an integer. Once the time is used up, record_hp is set exactly to
			// boss.hp and the handle is cleared.
			var val = (float)record_hp;
			var elaspedTime = 0f;

			hpBar.value = CalcHpValue( boss );
			while( elaspedTime < time )
			{
				val = Mathf.Lerp( (float)record_hp, (float)boss.hp, elaspedTime / time );
				record_hp = (int)val;

				hpBar.value = CalcHpValue( boss );
				elaspedTime += Time.deltaTime;
				yield return null;
			}

			record_hp = boss.hp;
			hpCoroutine=null;
		}

		/// <summary>
		/// コンボ表示
		/// </summary>
		private IEnumerator ComboDisp()
		{
			(combo_status.transform.parent).gameObject.SetActive( true );
			// Checks the clock only once per second, so the combo parent can stay visible up to
			// about a second past combo_end_tm.
			long now_time = TimeManager.CurrentTime;
			var end = boss.combo_end_tm;
			while( now_time < end ) 
			{
				now_time = TimeManager.CurrentTime;
				yield return new WaitForSeconds( 1f );
			}
			comboCoroutine = null;
			(combo_status.transform.parent).gameObject.SetActive( false );
		}

		/// <summary>
		/// コンボ終了
		/// </summary>
		private void StopCombo( MonoBehaviour monoBehaviour )
		{
			// Hides the combo parent every time, even when no coroutine was running.
			if( comboCoroutine != null )
			{
				monoBehaviour.StopCoroutine( comboCoroutine );
			}
			comboCoroutine = null;
			(combo_status.transform.parent).gameObject.SetActive( false );
		}
	}

	[SerializeField]
	private GameObject playerIconRoot;

	[SerializeField]
	private UITexture playerIcon;

	[SerializeField]
	private UILabel mapPoint;

	[SerializeField]
	private UILabel userPoint;

	[SerializeField]
	private MultiMiniMap miniMap;

	[SerializeField]
	private Transform commandTrans;

	[SerializeField]
	private Transform charaNameTrans;

	[SerializeField]
	private Transform overlapTrans;

	[SerializeField]
	private Transform productionTrans;

	[SerializeField]
	private Transform comboTrans;

	public Transform CommandTrans { get{ return commandTrans; } }
	public Transform CharaNameTrans { get{ return charaNameTrans; } }
	public Transform OverlapTrans { get{ return overlapTrans; } }
	public Transform ProductionTrans { get{ return productionTrans; } }
	public Transform ComboTrans { get{ return comboTrans; } }


	public BossStatusIcon[] BossIcon { get{ return bossIcon; } }
	public MiddleBossStatusIcon[] MiddleBossIcon { get{ return middleBossIcon; } }

	public MultiMiniMap MiniMap { get { return miniMap; } }

	public UIEventListener RoomInfoBtn 		{ get{ return roomInfoBtn; } }
	public UIEventListener RewardCheckBtn 	{ get{ return rewardCheckBtn; } }
	public UIEventListener CharaListBtn 	{ get{ return charaListBtn; } }
	public UIEventListener Option 			{ get{ return optionBtn; } }
	public UIEventListener MyPageBtn 		{ get{ return myPageBtn; } }
	public UIEventListener HelpBtn 			{ get{ return helpBtn; } }

	public UIEventListener selectCaptain;

	[SerializeField]
	private UIEventListener roomInfoBtn;

	[SerializeField]
	private UIEventListener rewardCheckBtn;

	[SerializeField]
	private UIEventListener charaListBtn;

	[SerializeField]
	private UIEventListener optionBtn;

	[SerializeField]
	private UIEventListener myPageBtn;

	[SerializeField]
	private UIEventListener helpBtn;		// マルチ時のヘルプウインドウは特殊なので、ヘルプアイコンを採用しないのでヘルプも個別に登録してます。

	[SerializeField]
	private UILabel movePoint;

	[SerializeField]
	private UIProgressBar movePointBar;

	[SerializeField]
	private UILabel waitTime;

	public UILabel WaitTime { get{ return waitTime; } set{ waitTime = value; } }
	public string MovePoint { get{ return movePoint.text; } set{ movePoint.text = value; } }
	public float MovePointBar { get{ return movePointBar.value; } set{ movePointBar.value = value; } }

	[SerializeField]
	private TweenPosition twPos;

	public UITexture PlayerIcon { get{ return playerIcon; } set{ playerIcon = value; } }
	public GameObject PlayerIconRoot { get{ return playerIconRoot; } }

	[SerializeField]
	private BossStatusIcon[] bossIcon;

	[SerializeField]
	private MiddleBossStatusIcon[] middleBossIcon;

	[SerializeField]
	private MultiViewTicker[] tickerTextList;

	[SerializeField]
	private UILabel debugTxt;

	public string MapPoint { set{ mapPoint.text = value; } }
	public string UserPoint { set{ userPoint.text = value; } }

	/// <summary>
	/// Starts as HIDE without going through its setter, so no tween plays and the help button keeps
	/// its scene state until the first assignment.
	/// </summary>
	private MenuStatus currentMenuStatus = MenuStatus.HIDE;
	public MenuStatus CurrentMenuStatus
	{
		get{ return currentMenuStatus; }
		set
		{
			currentMenuStatus = value;
			switch( currentMenuStatus )
			{
				case MenuStatus.DISP:  twPos.PlayForward(); helpBtn.gameObject.SetActive( false ); break;
				case MenuStatus.HIDE:  twPos.PlayReverse(); helpBtn.gameObject.SetActive( true ); break;
			}
		}
	}

	private UIStatus currentUIStatus;
	public UIStatus CurrentUIStatus
	{
		get{ return currentUIStatus; }
		set
		{
			currentUIStatus = value;
			// DISP plays the tween forward and HIDE plays it in reverse. Minimap touch follows the
			// same flag, so a hidden UI also ignores map taps.
			playTween.Play( currentUIStatus == UIStatus.DISP );

			// 更新をとめるのでミニマップ側で受付拒否
			miniMap.TouchEnable( currentUIStatus == UIStatus.DISP );
		}
	}

	[SerializeField]
	private UIPlayTween playTween;

	private UIStatus currentPlayerUIStatus;
	public UIStatus CurrentPlayerUIStatus
	{
		get{ return currentPlayerUIStatus; }
		set
		{
			currentPlayerUIStatus = value;
			playTweenPlayer.Play( currentPlayerUIStatus == UIStatus.DISP );
		}
	}

	[SerializeField]
	private UIPlayTween playTweenPlayer;

	[SerializeField]
	private Animation bossDamageAnim;
	public Animation BossDamageAnim{ get{ return bossDamageAnim; } }
	public MultiViewTicker[] TickerList{ get{ return tickerTextList; } }

	private const string ProfilePrefabPath = "Assets/Design/MenuUI/Card/Prefab/Icon/item_mixed_unit_icon.prefab";

	/// <summary>
	/// Hides the debug label and stops the boss damage animation, so neither shows before it is
	/// used.
	/// </summary>
	void Awake()
	{
		this.debugTxt.gameObject.SetActive( false );

		this.bossDamageAnim.Stop();
		
		var handle = ResourceLoader.Load( ProfilePrefabPath );
		
		var obj = Instantiate( handle ) as GameObject;
		
		// Only a GameObject result is set up. It takes the player icon's depth, is parented and
		// reset under the player icon root, and the root is then hidden until shown elsewhere.
		if( obj != null ){ 
			var icon = obj.GetComponent<IconBaseMixedUnit>();
			icon.SetIconDepth( this.PlayerIcon.depth );
			obj.SetParent( this.playerIconRoot.transform );
			obj.transform.ResetLocalTransform();
			this.playerIconRoot.SetActive( false );
		}
	}

	// Use this for initialization
	void Start()
	{
		// Wired in Start, not Awake, so the handler is set once the serialized references are in
		// place.
		this.menuBtn.onClick = (GameObject btnSelf) =>
		{
			ChageMenuState( btnSelf );
		};
	}

	// Update is called once per frame
	void Update()
	{
		if( FieldMapManager.Inst != null )
		{
			// Runs every frame: the menu button's play tween is enabled only while the menu is
			// unlocked.
			this.menuBtnTween.enabled = !FieldMapManager.Inst.MenuLock();
		}
	}

	void OnDestroy()
	{

	}


	public UIEventListener menuBtn;
	public UIPlayTween menuBtnTween;

	public void CloseMenu()
	{
		// Unlike OpenDialog, this also resets FieldMapManager's status to NONE. Both play the
		// button's tween forward to restore its look.
		if( CurrentMenuStatus == MenuStatus.DISP )
		{
			FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
			CurrentMenuStatus = MenuStatus.HIDE;
			
			UIPlayTween uiPlay = this.menuBtn.GetComponent<UIPlayTween>();
			if( uiPlay != null )
			{
				uiPlay.Play(true);
			}
		}
	}

	public void OpenDialog()
    {
		if( CurrentMenuStatus == MenuStatus.DISP )
		{
			CurrentMenuStatus = MenuStatus.HIDE;
			
			UIPlayTween uiPlay = this.menuBtn.GetComponent<UIPlayTween>();
			if( uiPlay != null )
			{
				uiPlay.Play(true);
			}
		}
    }

	/// <summary>
	/// メニュー表示状態回りの処理.
	/// </summary>
	private void ChageMenuState( GameObject btnSelf )
	{
		// Under a control lock the button toggles only when the manager is already in MENU, so an
		// open menu can still be closed; a menu lock alone blocks it entirely.
		if( FieldMapManager.Inst == null ){ return; }

		if( FieldMapManager.Inst.ControlLock() )
		{
			if( FieldMapManager.Inst.CurrentStatus == FieldMapManager.Status.MENU ){ ChangeMenuSateCore(); }
			return;
		}
		else if( FieldMapManager.Inst.MenuLock() )
		{
			return;
		}

		ChangeMenuSateCore();
	}

	private void ChangeMenuSateCore()
	{
		TweenRotation twR = menuBtnTween.tweenTarget.GetComponent<TweenRotation>();
		SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );

		// The setter on CurrentMenuStatus plays the slide and toggles help. The manager status is
		// set alongside it, so the lock checks above see MENU while the menu is open.
		if( currentMenuStatus == MenuStatus.HIDE )
		{
			CurrentMenuStatus = MenuStatus.DISP;
			FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.MENU;
			// The rotation tween runs by hand only when the play tween is disabled, which Update
			// does while the menu is locked.
			if( twR != null && menuBtnTween.enabled == false )
			{
				twR.PlayForward();
			}
		}
		else
		{
			FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
			CurrentMenuStatus = MenuStatus.HIDE;
			if( twR != null && menuBtnTween.enabled == false )
			{
				twR.PlayReverse();
			}
		}
	}
}
