/*
 * Fades either a stage prefab's materials or one character between base colors and an out color,
 * and can rotate the prefab around z. RequestFade sets the starting look and a mode. Each Update
 * first counts down a delay, then lerps the colors over FadeSec, and finishes through SetDisp,
 * which resets the mode to None. The prefab form takes its materials from a named child. The
 * character form uses a single white base color, tints through the character's material, and stops
 * and re-layers the character when it is hidden.
 */
using System;
using UnityEngine;

namespace Stage
{
	/// <summary>
	/// フェードクラス
	/// </summary>
	public class StageFader
	{
		/// <summary>
		/// 現在のフェードの状態
		/// </summary>
		public enum FadeMode
		{
			None,
			FadeOut,
			FadeIn,
		}
		public FadeMode	NowFadeMode
		{
			get;
			private set;
		}

		/// <summary>
		/// 背景スクロールマネージャー
		/// </summary>
		private BgScrollManager	scrollManager	= null;

		public BgScrollManager GetBgScrollManager()
		{
			return scrollManager;
		}

		/// <summary>
		/// 目標回転値
		/// </summary>
		public float TargetRotaion
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns false for a prefab fader, which has no character.
		/// </summary>
		public bool IsStartCombiSkill
		{
			get
			{
				if ( chara != null )
				{
					return chara._battleParamInfo.IsStartCombiSkill;
				}
				return false;
			}
		}

		private GameObject			prefab		= null;
		private Material[]			materials	= null;
		/// <summary>
		/// フェード処理対象キャラ
		/// </summary>
		private CharaBehavior		chara		= null;

		/// <summary>
		/// ベースの色
		/// </summary>
		private Color[]				baseMatColors;
		/// <summary>
		/// 現在の色
		/// </summary>
		private Color[]				nowMatColors;
		/// <summary>
		/// フェードにかけられる色
		/// </summary>
		private Color				outMatColor	= Color.black;
		/// <summary>
		/// フェードに経過した時間
		/// </summary>
		private float				fadeTimer	= 0.0f;
		/// <summary>
		/// 回転値に経過した時間
		/// </summary>
		private float				rotTimer	= 0.0f;
		/// <summary>
		/// フェードを行おうとした時に遅延を行うかどうか
		/// </summary>
		private bool				waitDelay	= false;
		/// <summary>
		/// キャラを停止しているかどうか
		/// </summary>
		private bool				stopped		= false;

		/// <summary>
		/// フェードの時間
		/// </summary>
		public const float			FadeSec = 0.3f;
		/// <summary>
		/// 回転値にかかる速さ
		/// </summary>
		public const float			RotSpeedDefault = 0.1f;
		/// <summary>
		/// 回転を終了するまでの時間
		/// </summary>
		public const float			RotaionTimeZero = 10.0f;

		/// <summary>
		/// The base and current color arrays run parallel to materials, and changeMatColor indexes
		/// them the same way.
		/// </summary>
		public StageFader( GameObject prefab, string childName )
		{
			this.prefab = prefab;

			scrollManager = prefab.GetComponentInChildren< BgScrollManager >();
			materials	= StageDataManager.GetMaterials( prefab, childName );
			chara = null;

			baseMatColors = new Color[ materials.Length ];
			nowMatColors = new Color[ materials.Length ];
			for ( int i = 0; i < materials.Length; i++ )
			{
				baseMatColors[ i ] = materials[ i ].color;
				nowMatColors[ i ] = materials[ i ].color;
			}
			
			NowFadeMode = FadeMode.None;
		}

		/// <summary>
		/// There is one color slot. An outColorName that is not six characters long, including the
		/// default "", gives black, and black is what lets hiding stop the character in disp.
		/// </summary>
		public StageFader( CharaBehavior chara, string outColorName = "" )
		{
			this.chara = chara;
			
			prefab = null;
			materials = null;

			Color color = new Color( 1, 1, 1, 1 );
			this.baseMatColors = new Color[] { color };
			this.nowMatColors = new Color[] { color };

			this.outMatColor = getColor( outColorName );
			
			NowFadeMode = FadeMode.None;
		}

		/// <summary>
		/// フェードの更新処理
		/// </summary>
		/// <param name="deltaTime"></param>
		/// <returns></returns>
		public bool Update( float deltaTime  )
		{
			// フェード処理の更新
			updateFade( deltaTime );
			// 回転値の更新処理
			updateRotation( deltaTime );

			// フェードしてるかどうか
			return ( NowFadeMode != FadeMode.None );
		}

		/// <summary>
		/// フェードの要求
		/// </summary>
		/// <param name="mode">フェードの状態</param>
		/// <param name="delay">フェードを始める時間</param>
		public void RequestFade( FadeMode mode, float delay = 0 )
		{
			// None is ignored rather than cancelling a fade in progress.
			if ( mode == FadeMode.None )
				return;

			// FadeIn first snaps to the out color and hidden; FadeOut snaps to the base colors and
			// shown. SetDisp resets the mode to None, so NowFadeMode must be assigned after these
			// calls.
			if ( mode == FadeMode.FadeIn )
			{
				// 描画をOFFにしてフェードさせるキャラクターを止める
				SetDisp( false );
				// ステート効果エフェクトをONにする
				SetActiveKeepEffect( true );
			}
			else
			{
				// 描画をONにしてフェードさせるキャラクターを動かす
				SetDisp( true );
				// ステート効果エフェクトをOFFにする
				SetActiveKeepEffect( false );
			}

			NowFadeMode		= mode;
			// The negative timer counts down the delay. For example, delay 0.5 starts the lerp
			// after 0.5 s and completes it at 0.8 s with FadeSec 0.3.
			fadeTimer		= -delay;
			waitDelay		= true;
		}

		private void SetActiveChara( bool bActive )
		{
			if ( chara == null ) return;

			if ( bActive )
			{
				// stopped records that this fader paused the animation, so resuming undoes only
				// its own pause.
				if ( stopped )
				{
					chara._animInfo.ChangeStopState( false );
					stopped = false;
				}
				
				chara.ChangeLayer( true );
				
				chara._meshInfo.RestoreRendererLayer();

			}
			else
			{
				// An animation that motion events have already paused is left paused and is not
				// marked as stopped.
				if ( chara._charaMotionEvent.IsAnimationPausing == false )
				{
					chara._animInfo.ChangeStopState( true );
					stopped = true;
				}
				
				// 所属するレイヤーを非表示レイヤーにする
				chara.ChangeLayer( false );
			}
		}
		
		private void SetActiveKeepEffect( bool bActive )
		{
			if ( chara == null ) return;
			
			// 非アクティブ状態だったら何もしないで関数を抜ける
			if ( !chara._charaParamInfo.isActive ) return;

			// ステートエフェクト管理機能が無かったら何もしないで関数を抜ける
			if ( chara._charaStatus == null ) return;
			
			// ステートエフェクトの表示切り替え
			chara._charaStatus.SetActiveKeepEffect( bActive );
		}

		
		/// <summary>
		/// 元々のカラーの色を更新する
		/// </summary>
		/// <param name="color"></param>
		public void ChangeBaseColor( Color color )
		{
			// Only stores the color; the materials change on the next SetDisp(true) or fade frame.
			for( int i = 0; i < baseMatColors.Length; i++ )
				baseMatColors[ i ] = color;
		}
			
		public void ChangeUIDir()
		{
		}

		/// <summary>
		/// フェードの表示非表示の更新処理
		/// </summary>
		/// <param name="flag">true=表示状態,false=非表示状態</param>
		public void SetDisp( bool flag )
		{
			disp( flag );
			
			for ( int i = 0; i < nowMatColors.Length; i++ )
			{
				if( flag == true )
				{
					// ベースのカラーにする。
					nowMatColors[ i ] = baseMatColors[ i ];
				}
				else
				{
					// 完全にフェードされた色
					nowMatColors[ i ] = outMatColor;
				}
			}
			
			// Colors are pushed immediately, then the timer and mode are cleared, ending any fade
			// in progress.
			changeMatColor( nowMatColors );
			fadeTimer	= 0;
			NowFadeMode	= FadeMode.None;
		}

		/// <summary>
		/// フェードの表示更新処理
		/// </summary>
		/// <param name="flag"></param>
		private void disp( bool flag )
		{
			if ( prefab != null )
			{
				prefab.SetActive( flag );
			}
			else if ( chara != null )
			{
				if ( !chara.IsAlive() )
					return;

				if ( !chara._charaParamInfo.isActive )
					return;

				// A non-black out color tints the character instead of hiding it, so it stays
				// active and on its layer.
				if ( !flag && outMatColor != Color.black )
					return;

				SetActiveChara( flag );
			}
		}

		/// <summary>
		/// 回転データの更新処理
		/// </summary>
		/// <param name="rot">回転値</param>
		/// <param name="timer">回転に使う時間</param>
		public void StartRotaion( float rot, float timer = 0 )
		{
			if ( prefab == null )
			{
				return;
			}

			// A target of 0 means no rotation is pending, so passing 0 leaves the prefab where it
			// is. A positive timer starts the slerp further along.
			TargetRotaion	= rot;
			rotTimer		= timer;
		}

		/// <summary>
		/// 回転のリセット
		/// </summary>
		public void ResetRotation()
		{
			if ( prefab == null )
			{
				return;
			}

			prefab.transform.localRotation = Quaternion.identity;
			TargetRotaion = 0;
			rotTimer = 0;
		}

		/// <summary>
		/// デバッグ情報
		/// </summary>
		/// <returns></returns>
		public string ToDebugString()
		{
			string	str = string.Empty;
			if ( prefab != null )
			{
				str = string.Format( "[{0}]", prefab.name );
			}
			else if ( chara != null )
			{
				str = string.Format( "[{0}]", chara.name );
			}
			else
			{
				return "null";
			}

			str += NowFadeMode.ToString() + " ";
			if ( nowMatColors != null )
			{
				foreach ( Color color in nowMatColors )
				{
					str += string.Format( "({0:0.00},{1:0.00},{2:0.00},{3:0.00})", color.r, color.g, color.b, color.a );
				}
			}
			return str;
		}
		
		private void changeMatColor( Color[] colors )
		{
			// A prefab fader writes one color per material. A character fader sends each color to
			// _charaMat, and its arrays hold one color.
			for ( int i = 0; i < colors.Length; i++ )
			{
				if ( materials != null )
				{
					// 色を変える
					materials[ i ].color = colors[ i ];
				}
				else if ( chara != null )
				{
					// 色を変える
					chara._charaMat.SetBaseColor( colors[ i ] );
				}
			}
		}

		/// <summary>
		/// フェードの更新処理
		/// </summary>
		/// <param name="deltaTime"></param>
		private void updateFade( float deltaTime )
		{
			if ( NowFadeMode == FadeMode.None )
				return;
			
			fadeTimer += deltaTime;
			if ( fadeTimer > 0 )
			{
				bool goFlag = false;
				// waitDelay is set by RequestFade so that the first frame past the delay shows a
				// fading-in target once.
				if ( false != waitDelay )
				{
					goFlag = true;
					waitDelay = false;
				}
				if ( NowFadeMode == FadeMode.FadeIn )
				{
					if ( goFlag )
						disp( true );

					for ( int i = 0; i < nowMatColors.Length; i++ )
						// 色を変える
						nowMatColors[ i ] = Color.Lerp( outMatColor, baseMatColors[ i ], fadeTimer / FadeSec );
					
					if ( fadeTimer >= FadeSec )
					{
						SetDisp( true );
						return;
					}
				}
				else if ( NowFadeMode == FadeMode.FadeOut )
				{
					for ( int i = 0; i < nowMatColors.Length; i++ )
						// 色を変える
						nowMatColors[ i ] = Color.Lerp( baseMatColors[ i ], outMatColor, fadeTimer / FadeSec );
					
					if ( fadeTimer >= FadeSec )
					{
						SetDisp( false );
						// A finished FadeOut also clears any prefab rotation.
						ResetRotation();
						return;
					}
				}

				// 色の更新処理に行きます
				changeMatColor( nowMatColors );
			}
		}

		/// <summary>
		/// 回転データの更新
		/// </summary>
		/// <param name="deltaTime"></param>
		private void updateRotation( float deltaTime )
		{
			if ( prefab == null )
			{
				return;
			}

			// 更新する回転値がないと処理終了
			if ( TargetRotaion == 0 )
			{
				return;
			}

			rotTimer += deltaTime;

			Quaternion q = Quaternion.identity;
			q.eulerAngles = new Vector3(0, 0, TargetRotaion);
			// 回転値の更新
			prefab.transform.localRotation = Quaternion.Slerp( prefab.transform.localRotation, q, rotTimer * RotSpeedDefault );

			// 時間経過したら初期化処理を行う
			if ( rotTimer >= RotaionTimeZero )
			{
				TargetRotaion	= 0;
				rotTimer		= 0;
			}
		}
		
		private Color getColor( string colorName )
		{
			// Reads RRGGBB hex pairs, so "FF0000" gives red; non-hex characters make
			// Convert.ToInt32 throw.
			if ( colorName.Length == 6 )
			{
				float r = Convert.ToInt32( colorName.Substring( 0, 2 ), 16 );
				float g = Convert.ToInt32( colorName.Substring( 2, 2 ), 16 );
				float b = Convert.ToInt32( colorName.Substring( 4, 2 ), 16 );
				return new Color( ( r / 255 ), ( g / 255 ), ( b / 255 ) );
			}
			return Color.black;
		}
	}
}
