/*
 * Runs the battle camera. Awake places the camera from the grid line, the safe area and the PVP
 * rule, then scales its field of view to the screen's aspect. Each Update builds a decaying
 * vertical sine shake, then applies either an eased zoom offset or a direct pull toward a target
 * transform, adds a frame-counted dynamic shake, and narrows the ground model camera's field of
 * view by the distance moved. The public Set methods only load state that Update reads. The Get
 * methods convert points between the world and GUI cameras through screen space.
 */
using System;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	/// <summary>
	/// The first instance to wake becomes the one Get returns; later instances never replace it.
	/// </summary>
	private static CameraManager _mgr = null;

	private Camera m_Camera;

	private Transform m_Transform;

	private Vector3 m_DefaultPosition;

	private Vector3 m_DefaultForward;

	private NGUIRootCustom m_RootCustom;

	public Camera m_GuiCamera;

	public bool m_ShakeFlag;

	public float m_ShakeCount;

	public float m_ShakeCountMax = 1f;

	public float m_ShakeScale = 1f;

	public float m_ShakePower = 0.2f;

	public float m_ShakeCycle1 = 5000f;

	public float m_ShakeCycle2 = 13000f;

	public float m_ShakeCycle2Scale = 0.1f;

	public float m_ZoomTime;

	public Vector3 m_ZoomVector;

	public float m_ZoomRate = 1f;

	public float m_ZoomCalcRate = 0.1f;

	public bool m_DynamicShakeFlag;

	public float m_DynamicShakeCount;

	public float m_DynamicShakeCountMax = 1f;

	public float m_DynamicShakeScale = 1f;

	public float m_DynamicShakePower = 4.5f;

	public float m_DynamicShakeCycle1 = 9000f;

	public float m_DynamicShakeCycle2 = 36000f;

	public float m_DynamicShakeCycle2Scale = 0.1f;

	public float m_DynamicShakeDelta = 0.05f;

	public bool m_DebugShakeFlag;

	public float m_DebugShakeTime = 1f;

	public float m_DebugShakeScale = 1f;

	public bool m_DebugDynamicShakeFlag;

	public float m_DebugDynamicShakeTime = 1f;

	public float m_DebugDynamicShakeScale = 1f;

	private const float cameraOffset3Line = -1f;

	private float m_DefaultFov;

	public float m_DefaultFovBg { get; set; }

	private const float fovBgZoomRatio = 0.2f;

	private const float fovBgZoomMaxLength = 18f;

	private const int defaultWidth = 1136;

	private const int defaultHeight = 640;

	private const int maxWidth = 2048;

	private const int maxHeight = 1536;

	private const float maxBGScale = 1.3f;

	private const float maxBGOffsetY = -1f;

	private Transform m_ZoomTarget;

	private const float zoomTargetThreshold = 0.01f;

	private float zoomDis = 31f;

	private void Awake()
	{
		if (_mgr == null)
		{
			_mgr = this;
		}
		m_Camera = GetComponent<Camera>();
		// X comes from MiniMapManager.CameraRightX; Y and Z keep their scene values.
		m_Camera.transform.position = new Vector3(MiniMapManager.CameraRightX, m_Camera.transform.position.y, m_Camera.transform.position.z);
		daBattleRule.GridLine line = BattleDataManager.battle.rule.line;
		if (line == daBattleRule.GridLine.Line3 && m_Camera != null)
		{
			m_Camera.transform.position = new Vector3(m_Camera.transform.position.x, m_Camera.transform.position.y + -1f, m_Camera.transform.position.z);
		}
		Rect activeRect = Cover.Manager.GetActiveRect();
		int width = (int)activeRect.width;
		int height = (int)activeRect.height;
		// Both branches lower the camera by the same 0.3 whenever the safe area reports a positive
		// y.
		if (SafeArea.GetSafeArea().y > 0f)
		{
			if (!BattleDataManager.battle.rule.isPVP)
			{
				base.transform.position += new Vector3(0f, -0.3f, 0f);
			}
			else
			{
				base.transform.position += new Vector3(0f, -0.3f, 0f);
			}
		}
		m_Transform = base.transform;
		// The default position and forward are captured after the placement shifts above, so zoom
		// returns and offsets are measured from the adjusted spot.
		m_DefaultPosition = m_Transform.position;
		m_DefaultForward = m_Transform.forward;
		if (BattleDataManager.battle.rule.isPVP)
		{
			// This shift changes only the default position, not the transform; it takes effect
			// when Update rebuilds the position from the default.
			m_DefaultPosition += Vector3.left * 1.1f;
			m_Camera.fieldOfView = 9f;
			if (SafeArea.CheckUseSafeArea())
			{
				m_Camera.fieldOfView = 9.599999f;
			}
		}
		else if (SafeArea.CheckUseSafeArea())
		{
			m_Camera.fieldOfView = 9f;
		}
		// The unscaled value is kept for fovRatio. Example: at 1136x640 the factor is
		// 640/1136*1.775 = 1, so the FOV is unchanged; at 2048x1536 it is 0.75*1.775 ≈ 1.33, so 9
		// becomes about 12.
		m_DefaultFov = m_Camera.fieldOfView;
		m_Camera.fieldOfView = calcFov(width, height, m_DefaultFov);
		m_GuiCamera = UIManager.MainCamera;
		m_RootCustom = m_GuiCamera.transform.parent.GetComponent<NGUIRootCustom>();
		// A value of -1 keeps calcBgModelCameraFov idle until a positive value is assigned.
		m_DefaultFovBg = -1f;
		Battle.CharaManager.OnCharaSelectionChange += ChangeChara;
	}

	public static CameraManager Get()
	{
		return _mgr;
	}

	private void Update()
	{
		// Shake and zoom offsets accumulate here, but they are applied only in the non-target
		// branch.
		Vector3 offset = Vector3.zero;
		if (m_ShakeFlag)
		{
			m_ShakeCount -= Time.deltaTime;
			if (m_ShakeCount > 0f)
			{
				// Falloff drops linearly from 1 to 0. The cycles are degrees per second of
				// remaining time, converted to radians. The second wave adds at most a tenth of
				// the main amplitude at the default settings.
				float falloff = m_ShakeCount / m_ShakeCountMax;
				offset.y += m_ShakePower * falloff * Mathf.Sin(m_ShakeCycle1 * ((float)Math.PI / 180f) * m_ShakeCount) * m_ShakeScale;
				offset.y += m_ShakePower * falloff * m_ShakeCycle2Scale * Mathf.Sin(m_ShakeCycle2 * ((float)Math.PI / 180f) * m_ShakeCount) * m_ShakeScale;
			}
			else
			{
				m_ShakeFlag = false;
			}
		}
		// Target mode moves the transform itself by m_ZoomCalcRate of the remaining gap each
		// frame. When the time runs out it eases back, snaps home within 0.01, and clears the
		// target.
		if (m_ZoomTarget != null)
		{
			if (m_ZoomTime > 0f)
			{
				m_ZoomTime -= Time.deltaTime;
				Vector3 toTarget = calcZoomVector(m_ZoomTarget.transform.position, m_Transform.position);
				m_Transform.position += toTarget * m_ZoomCalcRate;
			}
			else
			{
				Vector3 toDefault = m_DefaultPosition - m_Transform.position;
				m_Transform.position += toDefault * m_ZoomCalcRate;
				if ((m_Transform.position - m_DefaultPosition).magnitude < zoomTargetThreshold)
				{
					m_Transform.position = m_DefaultPosition;
					m_ZoomVector = Vector3.zero;
					// Zeroing the rate makes the next offset-mode zoom ease up from nothing.
					m_ZoomRate = 0f;
					ResetZoom();
				}
			}
		}
		else
		{
			// The rate eases toward 1 while time remains and toward 0 afterwards. With a rate of
			// 0.1 starting from 0, it goes 0.1, 0.19, 0.271 and so on.
			if (m_ZoomTime > 0f)
			{
				m_ZoomTime -= Time.deltaTime;
				m_ZoomRate += (1f - m_ZoomRate) * m_ZoomCalcRate;
				offset += m_ZoomVector * m_ZoomRate;
			}
			else
			{
				m_ZoomRate += (0f - m_ZoomRate) * m_ZoomCalcRate;
				offset += m_ZoomVector * m_ZoomRate;
			}
			m_Transform.position = m_DefaultPosition + offset + MiniMapManager.CameraOffset;
		}
		Vector3 dynamicOffset = Vector3.zero;
		if (m_DynamicShakeFlag)
		{
			m_DynamicShakeCount -= m_DynamicShakeDelta;
			if (m_DynamicShakeCount > 0f)
			{
				float dynamicFalloff = m_DynamicShakeCount / m_DynamicShakeCountMax;
				dynamicOffset.y += m_DynamicShakePower * dynamicFalloff * Mathf.Sin(m_DynamicShakeCycle1 * ((float)Math.PI / 180f) * m_DynamicShakeCount) * m_DynamicShakeScale;
				dynamicOffset.y += m_DynamicShakePower * dynamicFalloff * m_DynamicShakeCycle2Scale * Mathf.Sin(m_DynamicShakeCycle2 * ((float)Math.PI / 180f) * m_DynamicShakeCount) * m_DynamicShakeScale;
			}
			else
			{
				m_DynamicShakeFlag = false;
			}
		}
		m_Transform.position += dynamicOffset;
		// This runs after the dynamic shake, so that displacement also narrows the background FOV.
		calcBgModelCameraFov();
		// Inspector debug flags fire their shake once and then clear themselves.
		if (m_DebugShakeFlag)
		{
			SetShake(m_DebugShakeTime, m_DebugShakeScale);
			m_DebugShakeFlag = false;
		}
		if (m_DebugDynamicShakeFlag)
		{
			SetDynamicShake(m_DebugDynamicShakeTime, m_DebugDynamicShakeScale);
			m_DebugDynamicShakeFlag = false;
		}
	}

	public void SetShake(float time, float scale)
	{
		m_ShakeFlag = true;
		// Count and max both start at the given time, so the falloff begins at 1.
		m_ShakeCountMax = (m_ShakeCount = time);
		m_ShakeScale = scale;
	}

	public void SetDynamicShake(float time, float scale)
	{
		m_DynamicShakeFlag = true;
		// The max is 100x the start count, so dynamicFalloff in Update begins at 0.01 and the amplitude
		// fades from there. The count drops by a fixed m_DynamicShakeDelta per frame rather than
		// by time, so duration depends on frame rate.
		m_DynamicShakeCountMax = time * 100f;
		m_DynamicShakeCount = time;
		m_DynamicShakeScale = scale;
	}

	public void SetZoom(Vector3 pos, float time, float rate = 0.1f)
	{
		// Clearing the target sends Update down the offset path. The vector is taken from the
		// current position, which may already include offsets.
		ResetZoom();
		m_ZoomTime = time;
		m_ZoomRate = 0f;
		m_ZoomVector = calcZoomVector(pos, m_Transform.position);
		m_ZoomCalcRate = rate;
	}

	public void SetZoomTarget(Transform target, float time, float rate = 0.1f)
	{
		ResetZoom();
		m_ZoomTarget = target;
		m_ZoomTime = time;
		m_ZoomCalcRate = rate;
	}

	private Vector3 calcZoomVector(Vector3 pos, Vector3 camPos)
	{
		// Gives the displacement that places the camera zoomDis units back from pos along the
		// default forward.
		return pos - m_DefaultForward * zoomDis - camPos;
	}

	public void SetZoomChara(Vector3 pos, float d = 1f, float time = 2f, float dis = 31f)
	{
		// zoomDis persists and also affects later SetZoom and target zooms.
		zoomDis = dis;
		// With d = 1 the point shifts by (-1.5, 0, 0.7) before zooming.
		SetZoom(pos + new Vector3(-1.5f * d, 0f, 0.7f), time, 0.185f);
	}

	/// <summary>
	/// Changes the duration without recomputing the zoom vector.
	/// </summary>
	public void SetZoomTime(float time)
	{
		m_ZoomTime = time;
	}

	public void ResetZoom()
	{
		m_ZoomTime = 0f;
		m_ZoomTarget = null;
	}

	public Camera GetCamera()
	{
		return m_Camera;
	}

	public Camera GetGuiCamera()
	{
		return m_GuiCamera;
	}

	public Vector3 GetPositionGuiToWorld(Vector3 pos)
	{
		if (m_Camera == null || m_GuiCamera == null)
		{
			return Vector3.zero;
		}
		// The screen z is the depth from the GUI camera, which ScreenToWorldPoint then treats as
		// the distance from the main camera.
		Vector3 position = m_GuiCamera.WorldToScreenPoint(pos);
		return m_Camera.ScreenToWorldPoint(position);
	}

	public Vector3 GetPositionScreenToWorld(Vector3 pos)
	{
		if (m_Camera == null)
		{
			return Vector3.zero;
		}
		return m_Camera.ScreenToWorldPoint(pos);
	}

	public Vector3 GetPositionWorldToGui(Vector3 pos)
	{
		if (m_Camera == null || m_GuiCamera == null)
		{
			return Vector3.zero;
		}
		Vector3 position = m_Camera.WorldToScreenPoint(pos);
		return m_GuiCamera.ScreenToWorldPoint(position);
	}

	public float GetGUIWidth()
	{
		float result = 0f;
		if ((bool)m_RootCustom)
		{
			result = (float)m_RootCustom.manualWidth;
		}
		return result;
	}

	public Vector3 GetBGLocalScale()
	{
		// Mathf.Lerp clamps its t, so the scale stays between 1 and 1.3 even when the ratio goes
		// outside 0 to 1.
		float scale = Mathf.Lerp(1f, maxBGScale, fovRatio());
		return new Vector3(scale, scale, scale);
	}

	public Vector3 GetSPBGLocalScae()
	{
		float scale = Mathf.Lerp(1f, maxBGScale, fovRatio());
		return new Vector3(scale, scale, 1f);
	}

	public Vector3 GetBGLocalPos(Vector3 pos)
	{
		float offsetY = Mathf.Lerp(0f, maxBGOffsetY, fovRatio());
		Vector3 result = pos;
		result.y += offsetY;
		return result;
	}

	/// <summary>
	/// Returns 0 at the default aspect and 1 at 2048x1536. The result is unclamped: taller screens
	/// exceed 1 and wider ones go negative. It returns 0 when the default FOV is not positive.
	/// </summary>
	private float fovRatio()
	{
		float maxFov = calcFov(maxWidth, maxHeight, m_DefaultFov);
		float screenFov = calcFov(Screen.width, Screen.height, m_DefaultFov);
		if (maxFov - m_DefaultFov <= 0f)
		{
			return 0f;
		}
		return (screenFov - m_DefaultFov) / (maxFov - m_DefaultFov);
	}

	private float calcFov(int width, int height, float defFov)
	{
		// 1.775 equals 1136/640, so the factor is exactly 1 at the default resolution.
		return (float)height / (float)width * 1.775f * defFov;
	}

	private void calcBgModelCameraFov()
	{
		if (GroundManager.Get() != null && GroundManager.Get().GetModelCamera != null && m_DefaultFovBg > 0f)
		{
			Vector3 fromDefault = m_Transform.position - m_DefaultPosition;
			// Example: 9 units from the default gives t = 0.5, so the FOV becomes 0.9 times the
			// default. At 18 units or more the reduction caps at 20%.
			float t = Mathf.Clamp(fromDefault.magnitude / fovBgZoomMaxLength, 0f, 1f);
			float fieldOfView = (1f - fovBgZoomRatio * t) * m_DefaultFovBg;
			GroundManager.Get().GetModelCamera.fieldOfView = fieldOfView;
		}
	}

	/// <summary>
	/// This handler is subscribed in Awake and does nothing.
	/// </summary>
	private void ChangeChara(CharaBehavior pre, CharaBehavior current)
	{
	}
}
