/*
 * Drives one character's on-screen look: facing, shake offset, tint, alpha and blinking, across
 * every renderer under the parent CharaBehavior. Awake collects those renderers and measures the
 * model's size. InitDirection must run before Update does anything. After that, each frame eases
 * the facing toward its target, applies the active shake to the local x position, and runs any
 * blink started by SetInvisible. The colour methods rewrite the `_Color` or `_AddColor` of the
 * collected materials. SetModelColor and ResetModelColor share an alpha cache, so each material's
 * alpha can be restored after a temporary fade.
 */
using UnityEngine;
using System.Collections.Generic;
using Heaven;

public class CharaMaterial : MonoBehaviour
{
	/// <summary>
	/// Halves every colour written by SetBlendColor and SetAddColor: white with a blend rate of 1
	/// becomes (0.5, 0.5, 0.5).
	/// </summary>
	private const float matOffsetRatio = 0.5f;
	/// <summary>
	/// Eased facing from 0 to 1 that Update moves toward _DirectionTarget and passes to
	/// RotPosUtility.DirectionRotation.
	/// </summary>
	public float _DirectionCurrent { get; private set;}
	
	private Transform _myTransform = null;
	//! 色つき更新時、すでに設定されていた色に塗る色が重なる
	public Color BaseColor { get{ return _baseColor; } }
	/// <summary>
	/// Half of the tallest bounds height among child renderers named "model", taken once in Awake:
	/// a model 2 units tall gives 1.
	/// </summary>
	private float _orgBoundRadius;

	private enum eMatMode {
		None,
		ParamUp,
		Stop,
		Heal,
	}

	public enum eShakeMode {
		None,
		OneShot,
		AllTime,
		Skill,
	}

	private CharaBehavior _myBehavior;

	private Color _baseColor;
	private float _blendRate;

	private bool _isInvisible = false;
	private float _invisibleTimer = 0f;
	private float _blinkTimer = 0f;

	// 向いている方向 0.0fで左、1.0fで右
	//! 表示時の向き
	private float _DirectionTarget;

	//揺れ
	private eShakeMode _ShakeMode = eShakeMode.None;

	/// <summary>
	/// Seconds left for OneShot and Skill shakes, counting down. In AllTime mode it counts up
	/// without limit and only drives the sine phase.
	/// </summary>
	private float _ShakeCount;
	/// <summary>
	/// Starting value of _ShakeCount, used to fade the amplitude linearly from full to zero.
	/// </summary>
	private float _ShakeCountMax;
	private float _ShakeScale;
	/// <summary>
	/// Rest local position recorded by InitDirection. Every shake offsets x from it and returns to
	/// it.
	/// </summary>
	private Vector3 _ShakeDefPos;

	/// <summary>
	/// Set only by InitDirection. Until then Update returns at once, so neither facing nor shakes
	/// take effect.
	/// </summary>
	private bool _isInitialized = false;
	//! キャラに含まれるMaterial一覧
	private List<Renderer> _rendererList = new List<Renderer>();


	/// <summary>
	/// Pairs a renderer with one of its materials so SetModelColor can remember each material's
	/// original alpha.
	/// </summary>
	public class CustomKey{
		public Renderer render;
		public Material mat;
		public CustomKey(Renderer render, Material mat){
			this.render = render;
			this.mat = mat;
		}
		/// <summary>
		/// Matches keys by renderer and material reference. Every key hashes to 0, so Equals alone
		/// tells keys apart.
		/// </summary>
		public class EqualityComparer : IEqualityComparer<CustomKey> { 
			public bool Equals(CustomKey x, CustomKey y) {
				return (x.render == y.render) && (x.mat == y.mat);
			}

			public int GetHashCode(CustomKey x)
			{
				return 0;
			}
		}
	}
	/// <summary>
	/// Original alpha per renderer and material. It is filled by the first SetModelColor after a
	/// reset and emptied by ResetModelColor.
	/// </summary>
	private Dictionary<CustomKey, float> alphaCache = new Dictionary<CustomKey, float>(new CustomKey.EqualityComparer());

		
	//---------------------
	void Awake()
	{
		_myTransform = transform;

		_baseColor = Color.white;
		_blendRate = 1.0f;
		_isInvisible = false;
		_invisibleTimer = 0f;
		_ShakeMode = eShakeMode.None;

		// Renderers come from the parent CharaBehavior's whole hierarchy, not only from this
		// object's children.
		if( _myTransform.parent != null ) _myBehavior = _myTransform.parent.GetComponent<CharaBehavior>();

		_rendererList.Clear();
		if( _myBehavior != null ){
			Renderer[] renderes = _myBehavior.GetComponentsInChildren<Renderer>();
			foreach( Renderer renderer in renderes ) {
				_rendererList.Add( renderer );
			}
		}
		
		_orgBoundRadius = 0f;

		//バウンディングボックスの大きい方をキャラの大きさとする
		Renderer[] rendererArray = _myBehavior.GetComponentsInChildren<Renderer>();
		foreach( Renderer renderer in rendererArray ) {
			if (renderer.name == "model") {
				// Renderer.bounds is in world space, so the radius reflects the scale the model
				// has at Awake time.
				if (_orgBoundRadius < renderer.bounds.size.y * 0.5f) {
					_orgBoundRadius = renderer.bounds.size.y * 0.5f;
				}
			}
		}
	}

	// Use this for initialization
	void Start(){
		//地面の色に塗る
		if(GroundManager.Get()){
			// Tints the character with the ground's colour once, when a GroundManager exists.
			SetBaseColor(GroundManager.Get().GetCharaColor());
		}
	}

	//　キャラクタの向いている方向の設定

	//---------------------
	public void InitDirection( eDirectionType type ){
		// LEFT maps to 1 and any other value to 0. Current and target are set equal so the first
		// frame snaps instead of easing.
		_DirectionCurrent = _DirectionTarget = (type==eDirectionType.LEFT)? 1.0f : 0.0f;

		_isInitialized = true;

		_ShakeDefPos = _myTransform.localPosition;
	}

	void Update(){
		if( !_isInitialized ) return;
	
		// Ship and map-chip movers skip facing entirely and keep whatever rotation they already
		// have.
		if(_myBehavior._battleParamInfo.moveType != MOVE_TYPE.SHIP && _myBehavior._battleParamInfo.moveType != MOVE_TYPE.MAP_CHIP){
			// 辿り着くまでゆっくりと
			if( Mathf.Abs( _DirectionCurrent - _DirectionTarget ) > 0.01f ) {
				// Closes 10% of the remaining gap each frame: from 0 toward 1 it reads 0.1, 0.19,
				// 0.271, and snaps once within 0.01.
				_DirectionCurrent += (_DirectionTarget - _DirectionCurrent) * 0.1f;
			}else {
				_DirectionCurrent = _DirectionTarget;
			}
			
			RotPosUtility.DirectionRotation(_myTransform, _DirectionCurrent);
		}
		
		switch( _ShakeMode ){
		// Phase advances 5000 degrees per second (period about 0.072 s), plus a 2% ripple at
		// 13000. Amplitude is 0.1 × scale × the remaining fraction, so scale 1 and time 0.5 give
		// 0.05 with 0.25 s left.
		case eShakeMode.OneShot:
			_ShakeCount -= Time.deltaTime;
			if( _ShakeCount > 0f ){
				Vector3 pos = _ShakeDefPos;
				float rate = (float)_ShakeCount / _ShakeCountMax;
				float amp = 0.1f*_ShakeScale;
				float freq = 5000f;
				float freq2 = 13000f;
				float rata = 0.02f;
				
				pos.x += amp * rate * Mathf.Sin( freq*Mathf.Deg2Rad*_ShakeCount );
				pos.x += amp * rate * rata * Mathf.Sin( freq2*Mathf.Deg2Rad*_ShakeCount );
				
				_myTransform.localPosition = pos;
			} else {
				_myTransform.localPosition = _ShakeDefPos;
				_ShakeMode = eShakeMode.None;
			}
			break;
			
		// Full amplitude of 0.1 × scale with no decay. This mode ends only when SetShake chooses
		// another one.
		case eShakeMode.AllTime:
			//ループのため減衰は行わず
			_ShakeCount += Time.deltaTime;
			{
				Vector3 pos = _ShakeDefPos;
				float amp = 0.1f*_ShakeScale;
				float freq = 5000f;
				float freq2 = 13000f;
				float rata = 0.02f;
				
				pos.x += amp * Mathf.Sin( freq*Mathf.Deg2Rad*_ShakeCount );
				pos.x += amp * rata * Mathf.Sin( freq2*Mathf.Deg2Rad*_ShakeCount );
				
				_myTransform.localPosition = pos;
			}
			break;
		// Slower phase, at 1000 and 1300 degrees per second. The shake stops early, restoring the
		// rest position, as soon as the offset pushes x past the rest x.
		case eShakeMode.Skill:
			_ShakeCount -= Time.deltaTime;
			if( _ShakeCount > 0f ){
				Vector3 pos = _ShakeDefPos;
				float rate = (float)_ShakeCount / _ShakeCountMax;
				float amp = 0.1f*_ShakeScale;
				float freq = 1000f;
				float freq2 = 1300f;
				float rata = 0.02f;
				
				pos.x += amp * rate * Mathf.Sin( freq*Mathf.Deg2Rad*_ShakeCount );
				pos.x += amp * rate * rata * Mathf.Sin( freq2*Mathf.Deg2Rad*_ShakeCount );

				_myTransform.localPosition = pos;

				//オフセット調整
				//元の位置を越えると、元の位置に戻す
				if(_ShakeDefPos.x < pos.x){
					_myTransform.localPosition = _ShakeDefPos;
					_ShakeMode = eShakeMode.None;
				}

			} else {
				_myTransform.localPosition = _ShakeDefPos;
				_ShakeMode = eShakeMode.None;
			}
			break;
		}

		// 透明化の処理
		if( _invisibleTimer > 0f ){
			// For one second after SetInvisible, alpha toggles every 0.15 s. At expiry it settles
			// on 0.2 if invisible, or 1 if visible.
			float BLINK_INTERVAL = 0.15f;
			_invisibleTimer -= Time.deltaTime;
			_blinkTimer += Time.deltaTime;
			if( _invisibleTimer <= 0f ){
				SetRenderAlphaVisible( !_isInvisible );
			}else {
				if( _blinkTimer > BLINK_INTERVAL ){
					_blinkTimer -= BLINK_INTERVAL;
					// If any renderer's first material is exactly opaque, all of them go to 0.2;
					// otherwise all go back to 1, so the renderers flip together.
					bool isVisible = true;
					foreach( Renderer render in _rendererList ){
						if( !render.material.HasProperty("_Color") ) continue;
						if( render.material.color.a == 1f ){
							isVisible = false;
							break;
						}
					}
					SetRenderAlphaVisible( isVisible );
				}
			}
		}
	}

	/// <summary>
	/// The stored colour is what SetBlendRate reapplies later.
	/// </summary>
	public void SetBaseColor( Color col ){
		//新たにセットされた色で上書き
		_baseColor = col;
		//色をセット
		SetBlendColor( col );
	}

	public void SetBlendColor( Color col ){
		SetBlendColor( col, false );
	}

	/// <summary>
	/// Tints each material that has `_Color` with col × rate × 0.5, keeping that material's current
	/// alpha. ignoreRate uses 1 in place of _blendRate: white at rate 0.6 gives 0.3 per channel.
	/// </summary>
	public void SetBlendColor( Color col, bool ignoreRate ){
		foreach( Renderer renderer in _rendererList ){
			foreach( Material material in renderer.materials ){
				if( !material.HasProperty("_Color") ) continue;
				float alpha = material.color.a;		// テーブルで設定したα値を残しておく
				material.color = col * ((ignoreRate)? 1.0f: _blendRate) * matOffsetRatio;
				material.color = new Color(material.color.r,	material.color.g, material.color.b, alpha);
			}
		}
	}

	/// <summary>
	/// a runs from 0 to 255 and changes alpha only (128 gives about 0.502). Only the first alpha
	/// seen per material since the last reset is cached, so repeated calls still restore the
	/// original.
	/// </summary>
	public void SetModelColor(int a){
		foreach (Renderer renderer in _rendererList) {
			foreach( Material i in renderer.materials ){
				if(i.HasProperty("_Color")){
					CustomKey key = new CustomKey(renderer, i);
					if (! alphaCache.ContainsKey(key)){
						alphaCache.Add(key, (float) i.color.a);
					}
					i.color = new Color(i.color.r, i.color.g, i.color.b, a / 255f);
				}
			}
		}
	}

	/// <summary>
	/// Writes each cached alpha back and clears the cache. With nothing cached it does nothing.
	/// </summary>
	public void ResetModelColor(){
		if(alphaCache != null && alphaCache.Count >0){
			foreach (KeyValuePair<CustomKey, float> p in alphaCache){
				p.Key.mat.color = new Color(p.Key.mat.color.r, p.Key.mat.color.g, p.Key.mat.color.b, p.Value);
			}
			alphaCache.Clear();
		}
	}

	/// <summary>
	/// Writes `_AddColor` at half strength to every material, with no property check.
	/// </summary>
	public void SetAddColor( Color col ){
		foreach( Renderer renderer in _rendererList ){
			foreach( Material material in renderer.materials ){
				material.SetColor( "_AddColor", col*matOffsetRatio );
			}
		}
	}

	/// <summary>
	/// 今の所使用不明
	/// </summary>
	public void SetDamage( bool isPoison ){
	}

	public void SetShake( eShakeMode mode, float time, float scale ){
		_ShakeMode = mode;
		
		switch( mode ){
		case eShakeMode.OneShot:
			_ShakeCount = _ShakeCountMax = time;
			_ShakeScale = scale;
			break;
		case eShakeMode.AllTime:
			_ShakeScale = scale;
			break;
		case eShakeMode.Skill:
			_ShakeScale = scale;
			_ShakeCount = _ShakeCountMax = time;
			break;
		}
	}

	public eShakeMode GetShakeMode(){
		return _ShakeMode;
	}

	public void SetHeal(){
	}

	/// <summary>
	/// Restarts the one-second blink only when the flag changes or force is set. The blink phase
	/// timer keeps its value.
	/// </summary>
	public void SetInvisible( bool flag, bool force=false ){
		if(_isInvisible != flag || force){
			_isInvisible = flag;
			_invisibleTimer = 1.0f;
		}
	}

	// 表示・非表示をαで表現する
	private void SetRenderAlphaVisible( bool isVisible ){
		// Touches only each renderer's first material (renderer.material). Hidden means alpha 0.2
		// rather than 0.
		foreach( Renderer renderer in _rendererList ){
			if( !renderer.material.HasProperty("_Color") ) continue;
			if( isVisible ){
				renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1f);
			}else {
				renderer.material.color = new Color( renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0.2f );
			}
		}
	}
	
	public void SetDirection( eCharaType type ){
		_DirectionTarget = ( ( int )type == 0 )? 1.0f : 0.0f;
	}

	public void SetDirection( eCharaType type ,float radian){
		// Type 0 takes radian as given and other types mirror it, so 0.3 yields 0.3 or 0.7.
		_DirectionTarget = ( ( int )type == 0 )? radian : 1 - radian;
	}

	public void SetDirection( eDirectionType type ){
		_DirectionTarget = (type == eDirectionType.LEFT)? 1.0f : 0.0f;
	}

	public eCharaType GetDirection(){
		// Reads the target rather than the eased value. Exactly 0.5 counts as ENEMY.
		return ( _DirectionTarget > 0.5f )? eCharaType.MY : eCharaType.ENEMY;
	}

	public float GetDirectionValue(){
		return _DirectionTarget;
	}
	
	/// <summary>
	/// Reapplies the stored base colour so the new rate shows at once.
	/// </summary>
	public void SetBlendRate( float rate ){
		_blendRate = rate;
		SetBlendColor( _baseColor );
	}

	//! 表示されているboundsのradiusの取得
	public float GetOrgBoundsRadius(){
		return _orgBoundRadius;
	}
	public float GetScaleYBoundsRadius(){
		// Scales the Awake-time radius by this object's current local y scale.
		return _orgBoundRadius * transform.localScale.y;
	}
}
