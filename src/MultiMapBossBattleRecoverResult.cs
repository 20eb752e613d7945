/*
 * Shows one assist-result window at a time, listing the assisting players, how many recovered and
 * the points gained, and keeps it in a static instance. Callers must call SetData first. SetData
 * builds the panel under the command transform, fills the labels and leaves it hidden; Show then
 * activates and opens it. Pressing OK plays a sound, runs the caller's callback and closes the
 * window. Both the window's closed delegate and OnDestroy clear the UI group and reset the static
 * instance, so the next SetData creates a fresh panel.
 */
using UnityEngine;

public class MultiMapBossBattleRecoverResult : MonoBehaviour 
{
	public const string Group = "multi_boss_battle_recover_result";

	private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_resoult_player.prefab";

	private static MultiMapBossBattleRecoverResult inst;
	public static MultiMapBossBattleRecoverResult Inst{ get{ return inst; } }

	public System.Action OnClosed;

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private UIEventListener okBtn;

	[SerializeField]
	private UILabel[] playerNameLabel;

	[SerializeField]
	private UILabel playerOverLabel;

	[SerializeField]
	private UILabel recoverNumLabel;

	[SerializeField]
	private UILabel playerPointLabel;

	[SerializeField]
	private UILabel playerAddPointLabel;

	private void OnDestroy()
	{
		// Sends destruction through the same cleanup, so inst never keeps pointing at a destroyed
		// object.
		OnClosedWindow(null);
	}

	// 表示前にここを呼んでください
	public static void SetData( MultiDatamodel data_model )
	{
		if( MultiController.Inst == null ){ return; }

		// 未設定の場合は生成
		if( inst == null )
		{
			var obj = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group).GetComponent<MultiMapBossBattleRecoverResult>();
			inst = obj;
		}

		// データを設定
		inst.Init( data_model );
	}

	// 初期化
	public static void Show( System.Action OnClosed = null )
	{
		// 無ければ先にデータ準備して保くこと
		if( inst == null ){ return; }

		// 表示実行
		inst.ShowInternal( OnClosed );
	}

	// 閉じる
	public void CloseWindow()
	{
		if( inst == null ){ return; }

		winBase.Close(SECommonDef.NONE,true);
	}

	private void Init( MultiDatamodel data_model )
	{
		SetDataInternal( data_model );

		okBtn.onClick = OnClickOK;
		winBase.ClosedDelegate = OnClosedWindow;

		// Stays hidden until Show runs. A second SetData before closing reuses the instance and
		// refills its labels.
		this.gameObject.SetActive(false);
	}

	private void ShowInternal( System.Action OnClosed )
	{
		this.gameObject.SetActive(true);

		this.OnClosed = OnClosed;

		winBase.Open(SECommonDef.NONE,true);

		// SE再生
		SeManager.PlaySE(Battle.Sound.SEBattleDef.DISPLAY_CONTAINER, false);
	}

	private void OnClickOK(GameObject btnSefl)
	{
		// SE再生
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

		if( OnClosed != null ){ OnClosed(); }

		CloseWindow();
	}
	private void OnClosedWindow(WindowBase w)
	{
		UIManager.ClearGroup(Group);
		inst = null;
	}

	private void SetDataInternal( MultiDatamodel data_model )
	{
		var nameList = data_model.AssistResult.assist_user_list;

		var num = (nameList == null)? 0:nameList.Length;

		for( int i = 0 ; i < playerNameLabel.Length ; i++ )
		{
			playerNameLabel[i].gameObject.SetActive(false);

			if( i >= num ){ continue; }

			playerNameLabel[i].gameObject.SetActive(true);
			playerNameLabel[i].text = nameList[i];
		}

		// With 3 name labels and 5 assist users, the first three names show and this overflow
		// label turns on. With exactly 3 users it stays off.
		playerOverLabel.gameObject.SetActive( num > playerNameLabel.Length );

		playerPointLabel.text = data_model.UserPoint.ToString();
		var addPoint = data_model.AssistResult.assist_point;
		playerAddPointLabel.text = getPrefix(addPoint) + addPoint.ToString();
		recoverNumLabel.text  = data_model.AssistResult.assist_num.ToString();
	}

	private string getPrefix( long point )
	{
		string ret = string.Empty;
		// Only positive values get a sign: 25 shows "+25", zero shows "0", and a negative value
		// keeps its own minus.
		if       ( point > 0 ){ ret = "+";}
		return ret;
	}
}
