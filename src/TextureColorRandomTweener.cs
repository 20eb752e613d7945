/*
 * Pushes one target color onto lists of UI textures, sprites and particle start colors, and a name
 * prefix onto sprite animations. StartColorChange installs OnUpdateTextureColor as the Procedure
 * function that Update runs each frame. That function writes the target in one pass and removes
 * itself once each read-back color matches. ResetColor stops it and blacks everything out, and
 * OnEnable starts it automatically when m_autoPlayOnStart is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テクスチャ.カラー変動
/// </summary>
public class TextureColorRandomTweener : MonoBehaviour
{
	/// <summary>
	/// 変更対象.
	/// </summary>
	public List<UITexture>		m_target_textures;
	public List<UISprite>		m_target_sprites;
	public List<ParticleSystem>	m_target_particles;
	public List<UISpriteAnimation>	m_target_anim_sprites;
	public string				m_target_anim_sprites_name;

	/// <summary>
	/// 設定.カラー.
	/// </summary>
	public Color	m_target_color;
	/// <summary>
	/// 設定.差分カラー.
	/// </summary>
	public Color	m_delta_color;

	/// <summary>
	/// 設定.自動スタート判定.
	/// </summary>
	public bool		m_autoPlayOnStart;

	/// <summary>
	/// 設定.色.
	/// </summary>
	public int m_variation_range = 25;


	/// <summary>
	/// .プロセス
	/// </summary>
	Procedure m_proc = new Procedure();

	/// <summary>
	/// Start
	/// </summary>
	protected void Start()
	{
		// Values outside 0..100 are pulled in; for example, 150 becomes 100.
		m_variation_range = Mathf.Clamp( m_variation_range, 0, 100 );
	}

	/// <summary>
	/// .Awake
	/// </summary>
	protected void Awake()
	{
	}

	/// <summary>
	/// Update
	/// </summary>
	protected void Update()
	{
		// Does nothing visible while no function is installed.
		m_proc.Execute();
	}

	/// <summary>
	/// 破棄
	/// </summary>
	protected void OnDestroy()
	{
		// Drops the delegate so the Procedure holds no reference to this component.
		m_proc.Func = null;
	}

	/// <summary>
	/// .OnEnable
	/// </summary>
	void OnEnable()
	{
		if( m_autoPlayOnStart )
		{
			StartColorChange();
		}
	}

	/// <summary>
	/// .ターゲット.カラー.設定
	/// </summary>
	/// <param name="input_color">入力カラー</param>
	/// <param name="is_include_alpha">(省略可能).アルファを含む色情報</param>
	public void SetTargetColor( Color input_color, bool is_include_alpha = false, string target_anim_sprites_name = "" )
	{
		// For example, input (1, 0.5, 0, 0.3) without is_include_alpha and a previous target alpha
		// of 1 gives a target of (1, 0.5, 0, 1).
		m_target_color = new Color( input_color.r, input_color.g, input_color.b, is_include_alpha ? input_color.a : m_target_color.a );
		// Needs at least one texture, because the delta is taken against the first texture's
		// current color. For example, (1, 0.5, 0, 1) minus (0.2, 0.5, 0.4, 1) gives (0.8, 0, -0.4,
		// 0).
		m_delta_color = m_target_color - m_target_textures[ 0 ].color;
		m_target_anim_sprites_name = target_anim_sprites_name;
	}

	/// <summary>
	/// .テクスチャ.カラー.更新
	/// </summary>
	public void OnUpdateTextureColor()
	{
		// Starts true and turns false if any target reads back a different color, which keeps the
		// function installed for another frame.
		bool is_end = true;
		Color set_color = m_target_color;
		for( int i = 0; i < m_target_textures.Count; i++ )
		{
			m_target_textures[ i ].color = set_color;
			if( m_target_textures[ i ].color != m_target_color )
			{
				is_end = false;
			}
		}
		for( int i = 0; i < m_target_sprites.Count; i++ )
		{
			m_target_sprites[ i ].color = set_color;
			if( m_target_sprites[ i ].color != m_target_color )
			{
				is_end = false;
			}
		}
		for( int i = 0; i < m_target_particles.Count; i++ )
		{
			m_target_particles[ i ].startColor = set_color;
			if( m_target_particles[ i ].startColor != m_target_color )
			{
				is_end = false;
			}
		}
		// Animated sprites take the prefix that picks their frames. They play no part in deciding
		// completion.
		for( int i = 0; i < m_target_anim_sprites.Count; i++ )
		{
			m_target_anim_sprites[ i ].namePrefix = m_target_anim_sprites_name;
		}
		if( is_end )
		{
			m_proc.Func = null;
		}
	}

	/// <summary>
	/// .カラー変更開始
	/// </summary>
	public void StartColorChange()
	{
		m_proc.Func = this.OnUpdateTextureColor;
	}

	/// <summary>
	/// .カラー変更
	/// </summary>
	/// <param name="is_reset_alpha">真理値 .アルファリセット判定</param>
	public void ResetColor( bool is_reset_alpha )
	{
		m_proc.Func = null;
		// Alpha becomes 0 when is_reset_alpha is true and otherwise keeps the target alpha.
		// Animation prefixes are emptied below.
		Color set_color = new Color( 0, 0, 0, is_reset_alpha ? 0 : m_target_color.a );
		for( int i = 0; i < m_target_textures.Count; i++ )
		{
			m_target_textures[ i ].color = set_color;
		}
		for( int i = 0; i < m_target_sprites.Count; i++ )
		{
			m_target_sprites[ i ].color = set_color;
		}
		for( int i = 0; i < m_target_particles.Count; i++ )
		{
			m_target_particles[ i ].startColor = set_color;
		}
		for( int i = 0; i < m_target_anim_sprites.Count; i++ )
		{
			m_target_anim_sprites[ i ].namePrefix = string.Empty;
		}
	}

	/// <summary>
	/// .カラー計算
	/// </summary>
	/// <returns>カラー</returns>
	Color CalcColor()
	{
		// Adds the delta to each of the first texture's channels and clamps the result to 0..1.
		// For example, 0.2 + 0.8 gives 1 and 0.4 - 0.4 gives 0; alpha comes from the target.
		float r = Mathf.Clamp( ( m_target_textures[ 0 ].color.r + ( m_delta_color.r * 1f ) ), 0f, 1f );
		float g = Mathf.Clamp( ( m_target_textures[ 0 ].color.g + ( m_delta_color.g * 1f ) ), 0f, 1f );
		float b = Mathf.Clamp( ( m_target_textures[ 0 ].color.b + ( m_delta_color.b * 1f ) ), 0f, 1f );
		Color setColor = new Color( r, g, b, m_target_color.a );
		return setColor;
	}
}
