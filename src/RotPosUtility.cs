/*
 * Turns a character to face the camera with a tilt derived from a base of (10, 90, 0) degrees, and
 * gives fixed 2D ship positions per side and screen. The camera is a registered debug transform
 * when one is set, otherwise CameraManager's camera.
 */
using UnityEngine;

/// <summary>
/// カメラから見てキャラの前から見るように角度を調整する
/// </summary>
public static class RotPosUtility
{
	//シャドウ用の水平線offset
	public const float ShipShadowOffsetY = -0.8f;
	//盤面回転用
	public static readonly Vector3 ShipRot = new Vector3(0,20f,18f);
	
	static Vector3 rot = new Vector3(10, 90, 0);
	const float deltaRot = 5.0f;
	static Transform debugCamera = null;
	
	/// <summary>
	/// Starts facing opposite the camera's forward, then turns about the camera's up, left and
	/// forward axes in world space, in y, x, z order. With no camera, target is left untouched.
	/// </summary>
	public static void LookAtCameraRotation(Transform target,Vector3 rot){
		Transform cameraTransform = GetCameraTransform();
		if(cameraTransform == null)return;
		
		Vector3 axisUp		= Vector3.up;
		Vector3 axisRight	= Vector3.left;
		Vector3 axisForward	= Vector3.forward;
		axisUp = cameraTransform.rotation * axisUp;
		axisRight = cameraTransform.rotation * axisRight;
		axisForward = cameraTransform.rotation * axisForward;
		target.rotation = Quaternion.identity;
		target.forward = -cameraTransform.forward;
		target.Rotate(axisUp,rot.y, Space.World);
		target.Rotate(axisRight,rot.x, Space.World);
		target.Rotate(axisForward,rot.z, Space.World);
	}
	
	public static void CharaTypeRotation(Transform target,eCharaType type)
	{
		// Enemies mirror the y and z angles, giving (10, -90, 0).
		Vector3 tempRot = rot;
		
		if(type == eCharaType.ENEMY)
		{
			tempRot.y *= -1.0f;
			tempRot.z *= -1.0f;
		}
		LookAtCameraRotation(target,tempRot);
	}
	
	public static void DirectionRotation(Transform target,float dir){
		
		// dir 0 gives (10, -90, 0), dir 1 gives (10, 90, 0) and dir 0.5 gives (0, 0, 0), so easing
		// dir sweeps smoothly between the two sides.
		float temp = 2.0f*dir-1.0f;
		Vector3 tempRot = rot;
		
		//Y軸対称を-1.0f,1.0fで扱う
		tempRot.x *= Mathf.Abs(temp);
		tempRot.y *= temp;
		tempRot.z *= temp;
		LookAtCameraRotation(target,tempRot);
	}
	
	/// <summary>
	/// デバック用の可能性が厚い
	/// camera が CameraMangerにはいっていないときに、直接Camera参照してる
	/// </summary>
	/// <returns>The camera transform.</returns>
	public static Transform GetCameraTransform()
	{
		// A registered debug camera takes precedence over CameraManager.
		if(debugCamera != null)
			return debugCamera;
		if(CameraManager.Get() == null)
			return null;
		if(CameraManager.Get().GetComponent<Camera>() == null)
			return null;
		return CameraManager.Get().GetComponent<Camera>().transform;
	}
		
	public static void SetDebugCamera(Transform debugCamera)
	{
		RotPosUtility.debugCamera = debugCamera;
	}
	
	public static Vector2 GetShipPos(eCharaType charatype, daBattleRule.GridLine line, daBattleRule.GridScreen screen = daBattleRule.GridScreen.Screen1)
	{
		if(charatype == eCharaType.MY)
		{
			if(line == daBattleRule.GridLine.EXTENSION1)
			{
				return new Vector2(9.3f, 1.0f);
			}
			else
			{
				return new Vector2(7f, 1.5f);
			}
		}
		else
		{
			// Enemy x starts at -1 and shifts with the current screen, and PVP uses its own
			// values: Screen2 gives -7 normally and -7.3 in PVP. With no battle loaded, -1 stays.
			float offset = -1;
			if (BattleDataManager.battle != null) {
				if (BattleDataManager.battle.rule.screen == daBattleRule.GridScreen.Screen2)
					offset = -7;
				if (BattleDataManager.battle.rule.screen == daBattleRule.GridScreen.Screen3)
					offset = -13;

				if(BattleDataManager.battle.rule.isPVP)
				{
					if (BattleDataManager.battle.rule.screen == daBattleRule.GridScreen.Screen1)
						offset = -5.3f;
					if (BattleDataManager.battle.rule.screen == daBattleRule.GridScreen.Screen2)
						offset = -7.3f;
					if (BattleDataManager.battle.rule.screen == daBattleRule.GridScreen.Screen3)
						offset = -13f;
				}
			}

			// EXTENSION1 sits at y 1.0 and other lines at 1.5, for both sides.
			if(line == daBattleRule.GridLine.EXTENSION1)
			{
				return new Vector2(offset,1.0f);
			}
			else
			{
				return new Vector2(offset,1.5f);
			}
		}
	}

}
