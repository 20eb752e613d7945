/*
 * Creates and toggles the ground markers for one battle character. Awake builds a marker prefab
 * under the character from a job-type lookup and tints it with the enemy colour. Outside PvP it
 * also builds a second "current" marker, which starts hidden. SetMarkerActive then shows only one
 * of the two, depending on whether CharaManager reports this character as current.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
/// <summary>
/// バトル画面上でのキャラクター周りのマーカ及びマーカ表示用のメソッドを扱うスクリプト
/// このスクリプトは簡易版
/// </summary>
public class CharaMarkerSimple : MonoBehaviour
{
	protected const string tiltMarkerPass = "Assets/Resources/Effects/Battle/Marker/Prefabs/";
	protected const string currentMarkerName = "Assets/Design/Prefabs/Battle/eff_common_marker_circle.prefab";

	protected Transform _markerTransform;
	protected Material _markerMaterial;
	protected GameObject _markerObject;
	protected GameObject _currentObject;

    protected GameObject _pvpHitAtkHitObj;

	protected CharaBehavior _myBehavior;

	#region マーカ色
	/// <summary>
	/// 敵マーカ色
	/// </summary>
	protected static readonly Color EnemyColor = new Color(1f, 0f, 0f, 0.3f);

	/// <summary>
	/// プレイヤーマーカ色
	/// </summary>
	protected static readonly Color PlayerColor = new Color(0f, 0f, 1f, 0.3f);

	/// <summary>
	/// 第三陣営マーカ色
	/// </summary>
	protected static readonly Color ThirdColor = new Color(1f, 0.92f, 0.016f, 0.3f);

	/// <summary>
	/// 選択されたプレイヤーマーカ色
	/// </summary>
	protected static readonly Color SelectedPlayerColor = new Color(0f, 1f, 1f, 1f);
	#endregion

	/// <summary>
	/// Gives the file name that is appended to tiltMarkerPass. Job types not in this table use the
	/// SHOOTER entry instead.
	/// </summary>
	private readonly Dictionary<JOB_TYPE, string> jobTypeMarkerName = new Dictionary<JOB_TYPE, string>()
	{
		{JOB_TYPE.FIGHTER, "square_marker.prefab"},
		{JOB_TYPE.SHOOTER, "square_marker.prefab"},
		{JOB_TYPE.TANK, "square_marker.prefab"},
		{JOB_TYPE.BRAVE, "square_marker.prefab"},
        {JOB_TYPE.CANNON, "square_marker.prefab"},
        {JOB_TYPE.ALL_FIGHTER, "square_marker.prefab"},
        {JOB_TYPE.ALL_SHOOTER, "square_marker.prefab"}
	};

	/// <summary>
	/// Every read loads and instantiates a new marker at the character's position. Awake reads it
	/// once and keeps the result in _markerObject. Because of the "as" cast, the result is null if
	/// the loaded asset is not a GameObject.
	/// </summary>
	protected GameObject Maker
	{
		get
		{
			string path = tiltMarkerPass;
			if (jobTypeMarkerName.ContainsKey(_myBehavior._battleParamInfo.jobType))
			{
				path += jobTypeMarkerName[_myBehavior._battleParamInfo.jobType];
			}
			else
			{
				path += jobTypeMarkerName[JOB_TYPE.SHOOTER];
			}

			return Instantiate(ResourceLoader.Load(path), transform.position, Quaternion.identity) as GameObject;
		}
	}
	
	public GameObject MarkerObject
	{
		get
		{
			return _markerObject;
		}
	}

	public GameObject CurrentObject
	{
		get
		{
			return _currentObject;
		}
	}

	protected virtual void Awake()
	{
		// This must be set before Maker is read, because Maker looks up
		// _myBehavior._battleParamInfo.jobType.
		_myBehavior = GetComponent<CharaBehavior>();

		_markerObject = Maker;
		_markerTransform = _markerObject.transform;
		// Parenting to the character's transform makes the marker follow the character as it
		// moves.
		_markerTransform.parent = _myBehavior._transform;
		// Renderer.material returns this renderer's own material instance, so setting the colour
		// changes only this marker.
		_markerMaterial = _markerObject.GetComponent<Renderer>().material;
		_markerMaterial.color = EnemyColor;

		// In PvP, _currentObject stays null, so SetMarkerActive returns at its first check and
		// never toggles either marker.
		if (!BattleDataManager.battle.rule.isPVP)
		{
			_currentObject = Instantiate(ResourceLoader.Load(currentMarkerName)) as GameObject;
			_currentObject.SetActive(false);
			_currentObject.transform.parent = _myBehavior._transform;
		}
	}

	protected virtual void Start()
	{
		Vector3 pos = _markerTransform.position;
		_markerTransform.position = pos;
    }
    
    /// <summary>
    /// アクティブ設定
    /// </summary>
    /// <param name="isActive"></param>
	public void SetMarkerActive(bool isActive)
	{
		if (_currentObject == null) return;
		if (_markerObject == null) return;

		if (isActive)
		{
			// When active, the current marker and the normal marker are set to opposite states, so
			// exactly one of them is visible.
			var current = CharaManager.IsCurrent(_myBehavior);
			_currentObject.SetActive(current);
			_markerObject.SetActive(!current);
		}
		else
		{
			_currentObject.SetActive(false);
			_markerObject.SetActive(false);
		}
	}
}
