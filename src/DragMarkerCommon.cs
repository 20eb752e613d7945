using Battle;
using UnityEngine;

/// <summary>
/// Common base of the battle's drag markers (PVPDragMarker): the battle camera and the lookup of
/// the unit under a finger, done as DragMarker does it.
/// </summary>
public class DragMarkerCommon : MonoBehaviour
{
	public const string TAG_CHARA = "Character";
	public const string TAG_GROUND = "Ground";
	public const string TAG_SHIP = "Ship";

	protected Camera _BattleCamera = null;
	protected int RayHitLayer = 0;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		RayHitLayer = (1 << LayerMask.NameToLayer("Default")) |
		              (1 << LayerMask.NameToLayer("Player")) |
		              (1 << LayerMask.NameToLayer("Enemy"));
		if (CameraManager.Get() != null)
		{
			_BattleCamera = CameraManager.Get().GetCamera();
		}
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	/// <summary>
	/// The living unit under the finger: a unit or ship hit, or, for a long press, the unit standing
	/// in the ground cell hit. A long press takes only a unit of charaType; a tap one of either side,
	/// which the target selection checks against the hint's units.
	/// </summary>
	protected CharaBehavior GetFingerPosChara(Vector2 fingerPos, eCharaType charaType, bool isLongPress)
	{
		if (_BattleCamera == null)
		{
			return null;
		}
		Ray ray = _BattleCamera.ScreenPointToRay(fingerPos);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, float.MaxValue, RayHitLayer))
		{
			return null;
		}
		CharaBehavior targetChara = null;
		if (hit.collider.tag == TAG_CHARA)
		{
			targetChara = hit.collider.transform.parent.GetComponent<CharaBehavior>();
		}
		else if (hit.collider.tag == TAG_SHIP)
		{
			targetChara = hit.collider.transform.parent.parent.GetComponent<CharaBehavior>();
		}
		else if (hit.collider.tag == TAG_GROUND && isLongPress)
		{
			Vector3 gridPos = GroundManager.GetPosFromCharaPos(hit.point);
			targetChara = CharaManager.Search(TagChara.All, TagMove.All, TagStatus.Alive).FirstOrNull(chara =>
			{
				return GroundManager.GetPosFromCharaPos(chara.transform.position) == gridPos;
			});
		}
		if (targetChara != null && targetChara.IsAlive() && (!isLongPress || targetChara._charaParamInfo.type == charaType))
		{
			return targetChara;
		}
		return null;
	}
}
