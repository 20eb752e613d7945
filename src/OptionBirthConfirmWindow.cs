/*
 * Shows the saved birthday in three labels of a confirm window and builds its menu bar: the back
 * action plays the close sound and closes the window, the other closes it and returns to the
 * MyPage scene. MoveWindowIn and MoveWindowOut slide the window's object group to its target or
 * default positions, and MoveWindowOut also installs a step in m_Proc, driven from Update, that
 * reports when the slide-out ends.
 */
using UnityEngine;

public class OptionBirthConfirmWindow : SimpleOKWindow 
{
	[SerializeField]
	private Transform topMenuParent = null;
	[SerializeField]
	private Transform bottomMenuParent = null;

	public ObjectGroupTransformer m_trans;
	public UILabel m_txt_birth_year;
	public UILabel m_txt_birth_month;
	public UILabel m_txt_birth_day;

	Procedure m_Proc = new Procedure ();

	protected override void Start () 
	{
		MenuBarManager.CreateMenuBar( topMenuParent, bottomMenuParent,
		                             Localization.Get( "OPTION_BIRTHDAY_CONFIRM_TITLE" ),
		                             Localization.Get( "TOP_BAR_SUB_MESSAGE_OPTIONBIRTHCONFIRM" ),
		                             () =>
		                             {
			// サウンドの再生.
			SeManager.PlaySE( SECommonDef.WINDOW_CLOSE );
			
			// バックボタン.
			this.OnClosePressed( null );
		},
									 () =>
		                             {
			// マイページへ戻る.
			this.m_OnWindowClose = null;
			
			// Clearing m_OnWindowClose before closing keeps that callback out of this path, which
			// leaves for MyPage instead.
			this.OnClosePressed( null );
			SceneManager.ReturnToScene( SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false );
		},
		0
		);
		
		// 誕生日.
		string[] birth_day_value = SaveContext.StrBirthday.Split( new char[] { '.' } );
		
		// 誕生日が空でないまたは生年月日の情報が確定している場合は表示語を更新する.
		if ( birth_day_value != null )
		{
			// すべての値が含まれているのなら.
			if ( birth_day_value.Length > 2 )
			{
				// StrBirthday is split on '.', so "2000.1.15" fills year 2000, month 1, day 15.
				m_txt_birth_year.text = birth_day_value[ 0 ];
				m_txt_birth_month.text = birth_day_value[ 1 ];
				m_txt_birth_day.text = birth_day_value[ 2 ];
			}
			else
			{
				// 初期化失敗.
				m_txt_birth_year.text = string.Empty;
				// Fewer than three parts, such as an empty birthday giving one empty part, clears
				// all three labels.
				m_txt_birth_month.text = string.Empty;
				m_txt_birth_day.text = string.Empty;
			}
		}
		
		// 初期化.
		Init();

		isClosePermission = true;
	}

	protected override void Update()
	{
		if( m_Proc != null ){ m_Proc.Execute(); }
	}

	protected override void OnDestroy()
	{
		StaticManager.Pop(gameObject);
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ウインドウセット.
	/// </summary>
	public void MoveWindowIn()
	{
		if( m_trans != null )
		{
			m_trans.TransformAllToTarget_cb( false );
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ウインドウ終了.
	/// </summary>
	/// <param name="on_finish">終わった時に呼び出す.</param>
	public void MoveWindowOut( System.Action on_finish )
	{
		if( m_trans != null )
		{
			m_trans.TransformAllToDefault_cb( false );
		}
		
		if( m_Proc != null )
		{
			m_Proc.Func = () =>
			{
				// 戻る確認.
				bool is_completed = false;
				
				// 移動完了確認.
				if( m_trans != null )
				{
					// Polled each frame from Update until no object in the group is moving; a
					// missing transformer counts as done at once.
					if( m_trans.IsAnyObjMoving_cb() == false )
					{
						// 戻ってからフラグを書き換える.
						is_completed = true;
					}
				}
				else
				{
					// コントローラーエラーでも戻す.
					is_completed = true;
				}
				
				// 終わったら呼ぶ.
				if( is_completed == true )
				{
					// on_finish runs once, then Func is set to null so the polling stops.
					if( on_finish != null )
					{
						// 終わったら一回呼ぶ.
						on_finish();
					}
					
					// そしてながれ終了.
					m_Proc.Func = null;
				}
			};
		}
	}
}
