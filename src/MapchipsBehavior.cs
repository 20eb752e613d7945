/*
 * Shows a map chip's model for the HP in Param. Start takes the first child of MapchipPrefab as
 * the model folder. If that folder has exactly four children, Update activates the child whose
 * name ends in the suffix for the current HP band (a, b, c or d); otherwise the models are hidden
 * once HP reaches zero. The first time HP reaches zero, it also removes NoThrough from Data and
 * asks BattleManager to rebuild routes.
 */
using System;
using UnityEngine;

using Stage;

/// <summary>
/// マップチップ用挙動クラス
/// </summary>
public class MapchipsBehavior : MonoBehaviour
{
	/// <summary>
	/// プレハブ
	/// </summary>
	public GameObject			MapchipPrefab = null;
	/// <summary>
	/// バトルのパラメーター
	/// </summary>
	public BattleParam			Param = null;
	/// <summary>
	/// マップチップのデータ
	/// </summary>
	public MapchipsData			Data = null;

	/// <summary>
	/// 全身モデルデータの接続地点
	/// </summary>
	private Transform			bodyTransform = null;
	/// <summary>
	/// モデル名の後ろにつく文字
	/// </summary>
	private string				modelPostfix;
	/// <summary>
	/// マップチップが破壊されたかどうか
	/// </summary>
	private bool				deadFlag = false;
	/// <summary>
	/// モデルが破壊するかどうか
	/// </summary>
	private bool				destroyModelFlag = false;

	/// <summary>
	/// 破壊状態ごとのモデルを持つ場合の子の数
	/// </summary>
	private const int			MAP_BODY_CHILD = 4;

	void Start()
	{
		// 全身モデルが定義されてるフォルダを取得
		bodyTransform = MapchipPrefab.transform.GetChild( 0 );

		deadFlag = false;
		destroyModelFlag = false;
		// バイオマスみたいに見えなくする処理をしていないマップチップはこっち
		if ( bodyTransform.childCount == MAP_BODY_CHILD ) destroyModelFlag = true;

		// バイオマスみたいなマップチップの場合
		if ( destroyModelFlag == true )
		{
			// 初期化のためHP100%の状態を定義
			modelPostfix = "a";
			// 全身モデルを表示
			setVisibleModel( modelPostfix );
		}
	}

	void Destroy()
	{
		MapchipPrefab = null;
		Param = null;
		Data = null;
	}
	
	void Update()
	{
		// マップチップのモデル表示に必要なパラメーターが存在しないとき
		if( MapchipPrefab == null || Param == null )
		{
			// 処理を終了
			return;
		}

		// Float division keeps the ratio fractional. For example, hp 40 of hpMax 150 gives 0.267
		// and picks "c", while 50 of 150 gives 0.333, which is not below 0.33, so it picks "b".
		float hp = (float)Param.hp / (float)Param.hpMax;

		string postfix = string.Empty;
		// HPが無くなった場合
		if ( Param.hp == 0 )
		{
			postfix = "d";
			// deadFlag makes the attribute removal and route rebuild happen once instead of every
			// frame.
			if ( deadFlag == false )
			{
				deadFlag = true;
				if ( Data != null )
				{
					// 「ここを通れない」属性を削除
					Data.DeleteAttribute( ChipsAttribute.NoThrough );
					BattleManager.Get().ReInitializeRoute();
				}
			}
		}
		// HPが33%より下
		else if ( hp < 0.33f )
		{
			postfix = "c";
		}
		// HPが66パーより下
		else if ( hp < 0.66f )
		{
			postfix = "b";
		}
		// 残りはHPが66パー以上
		else
		{
			postfix = "a";
		}

		if ( destroyModelFlag == true )
		{
			// ダメージ状態のモデルに切り替えを行うかどうか
			if ( modelPostfix != postfix )
			{
				// Children are switched only when the suffix changes, not every frame.
				modelPostfix = postfix;
				// モデル切り換え
				setVisibleModel( modelPostfix );
			}
		}
		else
		{
			// マップチップは破壊されると非表示になるものの場合は非表示にする
			if ( deadFlag == true )
			{
				// This runs every frame after death, re-hiding every child.
				setVisibleAll( false );
			}
		}
	}

	/// <summary>
	/// 全てのモデルのの表示状態切り換え
	/// </summary>
	/// <param name="isVisible"></param>
	void setVisibleAll( bool isVisible )
	{
		for ( int i = 0; i < bodyTransform.childCount; i++ )
		{
			Transform childTransform = bodyTransform.GetChild( i );
			// 全てのモデルのゲームオブジェクトの表示状態を切り替える
			childTransform.gameObject.SetActive( isVisible );
		}
	}

	/// <summary>
	/// マップチップのモデル表示切り替え
	/// </summary>
	/// <param name="postfix"></param>
	void setVisibleModel( string postfix )
	{
		// くっつけるマップチップのモデルの定義されたフォルダにあるモデル数分回す
		for ( int i = 0; i < bodyTransform.childCount; i++ )
		{
			// Every child whose name ends in "_" plus the suffix is shown and all others are
			// hidden, so "rock_b" is shown for postfix "b".
			Transform childTransform = bodyTransform.GetChild( i );
			bool flag = false;
			// モデル情報に一致する場合は表示にする
			if ( childTransform.name.EndsWith( "_" + postfix ) == true )
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			childTransform.gameObject.SetActive( flag );
		}
	}
}
