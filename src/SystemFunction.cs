// --------------------------------------------------------------------
// System Function.
// --------------------------------------------------------------------
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// システムに依存する関数群
/// </summary>
public class SystemFunction
{
	#region Instantiate Function

	/// <summary>
	/// Resourceから生成
	/// </summary>
	public static GameObject Instantiate(string path)
	{
		// The overloads chain downward, filling a missing parent and name with null, and end in
		// _Instantiate; the string overloads first turn the path into an object with
		// ResourceLoader.Load.
		return Instantiate(path, null);
	}
	
	public static GameObject Instantiate(string path, Transform trs)
	{
		return Instantiate(path, trs, null);
	}

	public static GameObject Instantiate(string path, Transform trs, string name)
	{
		return Instantiate( ResourceLoader.Load(path), trs, name);
	}

	public static GameObject Instantiate(UnityEngine.Object obj, Transform trs, string name)
	{
		return _Instantiate(obj, trs, name);
	}

	/// <summary>
	/// Resourceから生成（入れ換え用）
	/// </summary>
	public static GameObject InstantiateReplacement(string path, Transform trs)
	{
		// Passing destroy as false means the Transform being replaced is left in place next to the
		// new object.
		return InstantiateReplacement(path, trs, null);
	}
	
	public static GameObject InstantiateReplacement(string path, Transform trs, string name)
	{
		return InstantiateReplacement(path, trs, name, false);
	}

	public static GameObject InstantiateReplacement(string path, Transform trs, string name, bool destroy)
	{
		return InstantiateReplacement( ResourceLoader.Load(path), trs, name, destroy);
	}

	public static GameObject InstantiateReplacement(UnityEngine.Object obj, Transform trs, string name, bool destroy)
	{
		return _InstantiateReplacement(obj, trs, name, destroy);
	}

	/// <summary>
	/// Resourceから生成（位置参照用）
	/// </summary>
	public static GameObject InstantiateRefPosition(string path, Transform trs)
	{
		// Places the copy at the parent's origin while keeping the prefab's rotation and scale;
		// see _InstantiateRefPosition.
		return InstantiateRefPosition(path, trs, null);
	}

	public static GameObject InstantiateRefPosition(string path, Transform trs, string name)
	{
		return InstantiateRefPosition( ResourceLoader.Load(path), trs, name);
	}

	public static GameObject InstantiateRefPosition(UnityEngine.Object obj, Transform trs, string name)
	{
		return _InstantiateRefPosition(obj, trs, name);
	}

	/// <summary>
	/// Resourceから生成（位置非参照用）
	/// </summary>
	public static GameObject InstantiateNonRefPosition(string path, Transform trs)
	{
		// Parents the copy without restoring its local position; see _InstantiateNonRefPosition.
		return InstantiateNonRefPosition(path, trs, null);
	}

	public static GameObject InstantiateNonRefPosition(string path, Transform trs, string name)
	{
		return InstantiateNonRefPosition( ResourceLoader.Load(path), trs, name);
	}

	public static GameObject InstantiateNonRefPosition(UnityEngine.Object obj, Transform trs, string name)
	{
		return _InstantiateNonRefPosition(obj, trs, name);
	}


	/// <summary>
	/// Resourceから生成（Transform初期化用）
	/// </summary>
	public static GameObject InstantiateRefTransform(string path, Transform trs)
	{
		return InstantiateRefTransform(path, trs, null);
	}

	public static GameObject InstantiateRefTransform(string path, Transform trs, string name)
	{
		return InstantiateRefTransform( ResourceLoader.Load(path), trs, name);
	}

	/// <summary>
	/// Unlike the other object overloads, name is optional here and defaults to null, which keeps
	/// the prefab's name without "(Clone)".
	/// </summary>
	public static GameObject InstantiateRefTransform(UnityEngine.Object obj, Transform trs, string name = null)
	{
		return _InstantiateRefTransform(obj, trs, name);
	}

	#endregion

	#region Event Function
	
	/// <summary>
	/// ターゲットとその子以下のオブジェクトにUIEventListener関連のイベントをアタッチします
	/// </summary>
	public static void EnableEvents(GameObject go)
	{
		// This single-argument form releases the saved record afterward, so a later DisableEvents
		// on the same object takes a fresh snapshot.
		EnableEvents(go, true);
	}
	
	/// <summary>
	/// ターゲットとその子以下のオブジェクトにUIEventListener関連のイベントをアタッチします
	/// </summary>
	/// <param name="go"> ターゲットobj </param>
	/// <param name="release"> Dictionaryから除名する　true/する / false/しない</param>
	public static void EnableEvents(GameObject go, bool release)
	{
		// Only objects disabled with stack true have an entry; objects disabled with stack false,
		// or never disabled, are left untouched.
		if (!s_DisableEventsStack.ContainsKey(go))
		{
			return;
		}
		
		foreach (Event eve in s_DisableEventsStack[go])
		{
			if (eve == null)
			{
				continue;
			}
			
			// Records whose collider has no listener, toggle or drag scroll view were stored with
			// a null collider and are skipped here.
			if (eve.collider == null)
			{
				continue;
			}
			
			// Drag scroll view colliders are restored by this line alone, since their records
			// carry no listener or toggle.
			eve.collider.enabled = true;
			
			if (eve.eventListener != null)
			{
				// Assigning the saved delegates replaces any handlers attached to the listener
				// while it was disabled.
				eve.eventListener.onSubmit	   = eve.onSubmit;
				eve.eventListener.onClick 	   = eve.onClick;
				eve.eventListener.onDoubleClick = eve.onDoubleClick;
				eve.eventListener.onHover 	   = eve.onHover;
				eve.eventListener.onPress 	   = eve.onPress;
				eve.eventListener.onSelect 	   = eve.onSelect;
				eve.eventListener.onScroll 	   = eve.onScroll;
				eve.eventListener.onDrag 	   = eve.onDrag;
				eve.eventListener.onDrop 	   = eve.onDrop;
				eve.eventListener.onKey 	   = eve.onKey;
			}
			
			if (eve.toggle != null)
			{
				eve.toggle.onChange = eve.onChange;
			}
		}
		
		// With release false the record stays, so further DisableEvents calls on the same object
		// return early until ClearEvents or EnableEvents with release true removes it.
		if (release)
		{
			s_DisableEventsStack[go].Clear();
			s_DisableEventsStack[go] = null;
			s_DisableEventsStack.Remove(go);
		}
	}

	/// <summary>
	/// ターゲットとその子以下のオブジェクトにUIEventListener関連のイベントを外します
	/// </summary>
	public static void DisableEvents(GameObject go)
	{
		// Passes stack false: colliders are disabled and handlers nulled without saving them, so
		// EnableEvents cannot restore them later.
		DisableEvents(go, false);
	}
	
	/// <summary>
	/// ターゲットとその子以下のオブジェクトにUIEventListener関連のイベントを外します
	/// </summary>
	/// <param name="go"> ターゲットobj</param>
	/// <param name="stack"> Dictionaryに保存する　true/する / false/しない</param>
	public static void DisableEvents(GameObject go, bool stack)
	{
		// Returning here keeps the first snapshot; a second pass would otherwise record the
		// already-nulled handlers and disabled colliders in its place.
		if (s_DisableEventsStack.ContainsKey(go))
		{
			return;
		}
		
		if (stack)
		{
			s_DisableEventsStack[go] = new List<Event>();
		}
		
		// Includes go itself, and uses the default GetComponentsInChildren, which leaves out
		// inactive children.
		foreach (Collider collider in go.GetComponentsInChildren<Collider>())
		{
			// Colliders that are already off are not recorded, so EnableEvents will not switch
			// them on.
			if (!collider.enabled)
			{
				continue;
			}
			
			// One record is made per enabled collider, but its fields are filled only when stack
			// is true.
			Event eve = new Event();
			
			UIEventListener eventListener = collider.GetComponent<UIEventListener>();
			if (eventListener != null)
			{
				if (stack)
				{
					eve.collider				= collider;
					eve.eventListener			= eventListener;
					eve.onSubmit 				= eventListener.onSubmit;
					eve.onClick 				= eventListener.onClick;
					eve.onDoubleClick 			= eventListener.onDoubleClick;
					eve.onHover 				= eventListener.onHover;
					eve.onPress 				= eventListener.onPress;
					eve.onSelect 				= eventListener.onSelect;
					eve.onScroll 				= eventListener.onScroll;
					eve.onDrag 					= eventListener.onDrag;
					eve.onDrop 					= eventListener.onDrop;
					eve.onKey 					= eventListener.onKey;
				}
				
				// A collider with none of the three handled components stays enabled.
				collider.enabled				= false;
				eventListener.onSubmit 			= null;
				eventListener.onClick 			= null;
				eventListener.onDoubleClick 	= null;
				eventListener.onHover 			= null;
				eventListener.onPress 			= null;
				eventListener.onSelect 			= null;
				eventListener.onScroll 			= null;
				eventListener.onDrag 			= null;
				eventListener.onDrop 			= null;
				eventListener.onKey 			= null;
			}
			
			// A collider can carry both a listener and a toggle; one record then holds both sets
			// of handlers.
			UIToggle toggle = collider.GetComponent<UIToggle>();
			if (toggle != null)
			{
				if (stack)
				{
					eve.collider				= collider;
					eve.toggle					= toggle;
					eve.onChange 				= toggle.onChange;
				}
				
				toggle.onChange 				= null;
				collider.enabled 				= false;
			}

			// For a drag scroll view only the collider is switched off; no handlers are touched.
			UIDragScrollView dragScrollView = collider.GetComponent<UIDragScrollView>();
			if (dragScrollView != null)
			{
				if (stack)
				{
					eve.collider = collider;					
				}
				
				collider.enabled = false;
			}
			
			if (stack)
			{
				// Records are added even when no component matched, in which case collider is
				// still null.
				s_DisableEventsStack[go].Add(eve);
			}
		}
	}

	/// <summary>
	/// ターゲットとその子以下のオブジェクトからUIEventListener関連のイベントを完全に外します
	/// </summary>
	public static void ClearEvents(GameObject go)
	{
		// Drops the saved snapshot without restoring anything, so colliders and handlers stay off
		// unless other code resets them.
		if (!s_DisableEventsStack.ContainsKey(go))
		{
			return;
		}
		
		s_DisableEventsStack[go].Clear();
		s_DisableEventsStack[go] = null;
		s_DisableEventsStack.Remove(go);
	}

	/// <summary>
	/// Static and shared by every caller; keyed by the root object passed to DisableEvents, with
	/// one list of collider records each.
	/// </summary>
	static Dictionary<GameObject, List<Event>> s_DisableEventsStack = new Dictionary<GameObject, List<Event>>();

	/// <summary>
	/// Snapshot of one collider's NGUI handlers, taken by DisableEvents and written back by
	/// EnableEvents.
	/// </summary>
	public class Event
	{
		public Collider						collider			= null;					// 実際UIEventListenerのObj
		
		public UIEventListener				eventListener		= null;					// event関連
		public UIEventListener.VoidDelegate	onSubmit			= null;
		public UIEventListener.VoidDelegate	onClick				= null;
		public UIEventListener.VoidDelegate	onDoubleClick		= null;
		public UIEventListener.BoolDelegate	onHover				= null;
		public UIEventListener.BoolDelegate	onPress				= null;
		public UIEventListener.BoolDelegate	onSelect			= null;
		public UIEventListener.FloatDelegate	onScroll			= null;
		public UIEventListener.VectorDelegate	onDrag				= null;
		public UIEventListener.ObjectDelegate	onDrop				= null;
		public UIEventListener.KeyCodeDelegate	onKey				= null;
		
		public UIToggle						toggle				= null;					// toggle関連
		public List<EventDelegate>				onChange 			= null;
	}
	
	#endregion

	#region ScrollView Function

	/// <summary>
	/// ドラッグできるグリッドの中に現在画面上に何個まで表示できるか取得
	/// </summary>
	public static int GetDraggablePanelInItems(UIPanel panel, UIGrid grid)
	{
		// Horizontal grids are measured along the panel's width; every other arrangement uses its
		// height.
		if (grid.arrangement == UIGrid.Arrangement.Horizontal)
		{
			float panelWidth 	  = panel.finalClipRegion.z;
			if (panel.clipping == UIDrawCall.Clipping.SoftClip)
			{
				// Softness trims both edges, so it is subtracted twice: a 600-wide clip with
				// softness 20 and 100-wide cells gives (600 - 40) / 100 = 5.6, floored to 5.
				panelWidth -= panel.clipSoftness.x * 2f;
			}
			
			float gridCellWidth = grid.cellWidth;
			return Mathf.FloorToInt(panelWidth / gridCellWidth);
		}
		else
		{
			float panelHeight     = panel.finalClipRegion.w;
			if (panel.clipping == UIDrawCall.Clipping.SoftClip)
			{
				panelHeight -= panel.clipSoftness.y * 2f;
			}
			
			float gridCellHeight = grid.cellHeight;
			return Mathf.FloorToInt(panelHeight / gridCellHeight);
		}
	}

	/// <summary>
	/// ドラグできるカメラのクリップサイズをゲットする
	/// </summary>
	public static float GetDraggableCameraClipWidth(Camera camera)
	{
		// Needs a UIViewport on the camera with both topLeft and bottomRight assigned.
		UIViewport viewport = camera.GetComponent<UIViewport>();
		
		Transform lt = viewport.topLeft;
		Transform br = viewport.bottomRight;
		
		float dt = lt.localPosition.x;
		float db = br.localPosition.x;
		
		Transform trans;
		trans = lt;
		// Multiplies the corner's local x by each scale from the corner itself upward, stopping
		// before the first UIRoot; positions and rotations of the parents are not added.
		while (trans != null)
		{
			UIRoot root = trans.GetComponent<UIRoot>();
			if (root != null)
			{
				break;
			}
			
			dt *= trans.localScale.x;
			
			trans = trans.parent;
		}
		
		trans = br;
		while (trans != null)
		{
			UIRoot root = trans.GetComponent<UIRoot>();
			if (root != null)
			{
				break;
			}
			
			db *= trans.localScale.x;
			
			trans = trans.parent;
		}
		
		// Abs makes corner order irrelevant: corners at local x -2 and 3 under a parent scaled 100
		// give |300 - (-200)| = 500.
		return Mathf.Abs(db - dt);
	}

	/// <summary>
	/// Same walk as GetDraggableCameraClipWidth, using the y components of positions and scales.
	/// </summary>
	public static float GetDraggableCameraClipHeight(Camera camera)
	{
		UIViewport viewport = camera.GetComponent<UIViewport>();
		
		Transform lt = viewport.topLeft;
		Transform br = viewport.bottomRight;
		
		float dt = lt.localPosition.y;
		float db = br.localPosition.y;
		
		Transform trans;
		trans = lt;
		while (trans != null)
		{
			UIRoot root = trans.GetComponent<UIRoot>();
			if (root != null)
			{
				break;
			}
			
			dt *= trans.localScale.y;
			
			trans = trans.parent;
		}
		
		trans = br;
		while (trans != null)
		{
			UIRoot root = trans.GetComponent<UIRoot>();
			if (root != null)
			{
				break;
			}
			
			db *= trans.localScale.y;
			
			trans = trans.parent;
		}
		
		return Mathf.Abs(db - dt);
	}

	/// <summary>
	/// ドラグできるカメラの中に現在何個まで表示できるか取得
	/// </summary>
	public static int GetDraggableCameraInItems(Camera camera, UIGrid grid)
	{
		// Same counting as GetDraggablePanelInItems, but the camera size has no softness
		// subtracted.
		if (grid.arrangement == UIGrid.Arrangement.Horizontal)
		{
			float cameraWidth = GetDraggableCameraClipWidth(camera);
			
			float gridCellWidth = grid.cellWidth;
			return Mathf.FloorToInt(cameraWidth / gridCellWidth);
		}
		else
		{
			float cameraHeight = GetDraggableCameraClipHeight(camera);
			
			float gridCellHeight = grid.cellHeight;
			return Mathf.FloorToInt(cameraHeight / gridCellHeight);
		}
	}

	#endregion

	#region UserInput Function

	/// <summary>
	/// タッチデバイス上で何かをタッチしているかどうか
	/// </summary>
	public static bool IsTouch()
	{
		// A finger counts as touching when its phase is neither None nor Ended; the first one
		// found returns true.
		for (int i = 0; i < FingerGestures.Instance.MaxFingers; i++)
		{
			FingerGestures.Finger finger = FingerGestures.GetFinger(i);
			if (finger.Phase == FingerGestures.FingerPhase.None)
			{
				continue;
			}
			
			if (finger.Phase == FingerGestures.FingerPhase.Ended)
			{
				continue;
			}
			
			return true;
		}
		
		return false;
	}

	#endregion

	#region Planet Save Function
	#region TotalSave Function

	/// <summary>
	/// Thin wrappers over PlayerPrefs with unprefixed keys, shared by all users and worlds; Save
	/// below writes pending values to disk.
	/// </summary>
	public static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
	
	public static void SaveFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void SaveString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
	
	public static int LoadInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	
	public static float LoadFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}
	
	public static string LoadString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}
	
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
	
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	#endregion
	#region UserSave Function
	
	static string UserKey
	{
		get
		{
			// User 42 gives the prefix "id=42:", so key "volume" is stored as "id=42:volume"; the
			// prefix is rebuilt on every call and follows PlayerContext.userID.
			return "id=" + PlayerContext.userID.ToString() + ":";
		}
	}

	public static void SaveUserInt(string key, int value)
	{
		PlayerPrefs.SetInt(UserKey + key, value);
	}
	
	public static void SaveUserFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(UserKey + key, value);
	}

	public static void SaveUserString(string key, string value)
	{
		PlayerPrefs.SetString(UserKey + key, value);
	}

	public static int LoadUserInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(UserKey + key, defaultValue);
	}
	
	public static float LoadUserFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(UserKey + key, defaultValue);
	}
	
	public static string LoadUserString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(UserKey + key, defaultValue);
	}
	
	public static void DeleteUserKey(string key)
	{
		PlayerPrefs.DeleteKey(UserKey + key);
	}
	
	public static bool HasUserKey(string key)
	{
		return PlayerPrefs.HasKey(UserKey + key);
	}
	
	#endregion
	#region LocalSave Function
	
	static string WorldKey
	{
		get
		{
			// Local keys stack both prefixes, e.g. user 42 in a world whose text is 3 turns
			// "volume" into "id=42:world=3:volume".
			return "world=" + SaveContext.loginWorld.ToString() + ":";
		}
	}

	public static void SaveLocalInt(string key, int value)
	{
		PlayerPrefs.SetInt(UserKey + WorldKey + key, value);
	}
	
	public static void SaveLocalFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(UserKey + WorldKey + key, value);
	}
	
	public static void SaveLocalString(string key, string value)
	{
		PlayerPrefs.SetString(UserKey + WorldKey + key, value);
	}
	
	public static int LoadLocalInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(UserKey + WorldKey + key, defaultValue);
	}
	
	public static float LoadLocalFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(UserKey + WorldKey + key, defaultValue);
	}
	
	public static string LoadLocalString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(UserKey + WorldKey + key, defaultValue);
	}
	
	public static void DeleteLocalKey(string key)
	{
		PlayerPrefs.DeleteKey(UserKey + WorldKey + key);
	}
	
	public static bool HasLocalKey(string key)
	{
		return PlayerPrefs.HasKey(UserKey + WorldKey + key);
	}
	
	#endregion
	#region All Function
	
	public static void DeleteAll()
	{
		// Removes every key, including the user and world prefixed ones.
		PlayerPrefs.DeleteAll();
	}
	
	public static void Save()
	{
		PlayerPrefs.Save();
	}
	
	#endregion
	#endregion

	#region Indicator Function

	/// <summary>
	/// Counts ShowIndicator(true) calls not yet matched by a false call.
	/// </summary>
	static int s_Indicator = 0;

	public static void ShowIndicator(bool tf, bool withConnectingCollider = true)
	{
		if (tf)
		{
			// Only the transition from 0 starts the indicator, so withConnectingCollider on nested
			// calls has no effect.
			if (s_Indicator == 0)
			{
				bool indicatorFlag = withConnectingCollider;
				Indicator.StartActivityIndicator(Indicator.IndicatorType.Connecting, indicatorFlag);
			}
			s_Indicator++;
		}
		else
		{
			// Calls true, true, false keep the indicator shown at count 1; the next false stops it
			// at 0; an extra false stops it again and the count is clamped back to 0.
			s_Indicator--;
			if (s_Indicator <= 0)
			{
				Indicator.StopActivityIndicator(Indicator.IndicatorType.Connecting);
				if (s_Indicator < 0)
				{
					s_Indicator = 0;
				}
			}
		} 
	}

	#endregion

	#region Text Function

	public static string ParseNewLine(string text)
	{
		// An empty string returns null rather than empty; a null input passes this check and
		// Replace then throws NullReferenceException.
		if (text == string.Empty)
		{
			return null;
		}

		// Only the exact spellings "<BR>" and "<br>" are replaced; mixed case such as "<Br>" stays
		// in the text.
		text = text.Replace("<BR>", "\n");
		text = text.Replace("<br>", "\n");
		return text;
	}

	#endregion

    #region Localize

    public static void SetLocalization(Dictionary<string, string> labelNameToKey)
    {
        // Keys are UI object names looked up with UIManager.GetUIObject and values are
        // localization keys; names with no object or no UILabel are skipped silently.
        foreach(var key in labelNameToKey.Keys)
        {
            GameObject obj = UIManager.GetUIObject(key);
            if (obj == null)
            {
                continue;
            }

            UILabel uiLabel = obj.GetComponent<UILabel>();
            if (uiLabel == null)
            {
                continue;
            }

            uiLabel.text = Localization.Get(labelNameToKey[key]);
        }
    }
    #endregion
    #region Instantiate Private Function
    
    /// <summary>
    /// Generate from Resources
    /// </summary>
    static GameObject _Instantiate(UnityEngine.Object obj, Transform trs, string name)
	{
		// If obj is not a GameObject the cast yields null and the name access below throws.
		GameObject ret = UnityEngine.Object.Instantiate(obj) as GameObject;
		
		if( string.IsNullOrEmpty( name ) )
		{
			// Unity appends "(Clone)" to copies, so "Icon(Clone)" becomes "Icon"; a non-empty name
			// replaces it entirely.
			ret.name = ret.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			ret.name = name;
		}
		
		if (trs != null)
		{
			// Assigning parent keeps the world pose and rewrites local values, so the prefab's
			// local pose is saved first and reapplied relative to trs.
			Vector3    lp		= ret.transform.localPosition;
			Quaternion lr		= ret.transform.localRotation;
			Vector3    ls		= ret.transform.localScale;
			ret.transform.parent			= trs;
			ret.transform.localPosition		= lp;
			ret.transform.localRotation		= lr;
			ret.transform.localScale		= ls;
			
			// NGUITools.SetLayer gives the copy and its children the parent's layer.
			NGUITools.SetLayer(ret, trs.gameObject.layer);
		}
		
		return ret;
	}
	
	/// <summary>
	/// Generate from Resources（入れ換え用）
	/// </summary>
	static GameObject _InstantiateReplacement(UnityEngine.Object obj, Transform trs, string name, bool destroy)
	{
		GameObject ret = UnityEngine.Object.Instantiate(obj) as GameObject;

		if( string.IsNullOrEmpty( name ) )
		{
			ret.name = ret.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			ret.name = name;
		}

		if (trs != null)
		{
			// The copy takes trs's own local pose and parent, becoming its sibling in the same
			// spot; with destroy false both objects remain.
			Vector3    lp		= trs.localPosition;
			Quaternion lr		= trs.localRotation;
			Vector3    ls		= trs.localScale;
			ret.transform.parent			= trs.parent;
			ret.transform.localPosition		= lp;
			ret.transform.localRotation		= lr;
			ret.transform.localScale		= ls;
			
			NGUITools.SetLayer(ret, trs.gameObject.layer);

			if (destroy)
			{
				// Destroy is deferred to the end of the frame, so trs still exists when this
				// method returns.
				GameObject.Destroy(trs.gameObject);
			}
		}

		return ret;
	}
	
	/// <summary>
	/// Generate from Resources（位置参照用）
	/// </summary>
	static GameObject _InstantiateRefPosition(UnityEngine.Object obj, Transform trs, string name)
	{
		GameObject ret = UnityEngine.Object.Instantiate(obj) as GameObject;
		
		if( string.IsNullOrEmpty( name ) )
		{
			ret.name = ret.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			ret.name = name;
		}
		
		if (trs != null)
		{
			// The local position is zeroed so the copy sits at trs's origin, while the prefab's
			// rotation and scale are kept.
			Quaternion lr		= ret.transform.localRotation;
			Vector3    ls		= ret.transform.localScale;
			ret.transform.parent			= trs;
			ret.transform.localPosition		= Vector3.zero;
			ret.transform.localRotation		= lr;
			ret.transform.localScale		= ls;
			
			NGUITools.SetLayer(ret, trs.gameObject.layer);
		}
		
		return ret;
	}

	/// <summary>
	/// Generate from Resources（位置非参照用）
	/// </summary>
	static GameObject _InstantiateNonRefPosition(UnityEngine.Object obj, Transform trs, string name)
	{
		GameObject ret = UnityEngine.Object.Instantiate(obj) as GameObject;
		
		if( string.IsNullOrEmpty( name ) )
		{
			ret.name = ret.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			ret.name = name;
		}
		
		if (trs != null)
		{
			// Position is not restored, so the local position becomes whatever keeps the copy's
			// world position after parenting; rotation and scale revert to the prefab's.
			Quaternion lr		= ret.transform.localRotation;
			Vector3    ls		= ret.transform.localScale;
			ret.transform.parent			= trs;
			ret.transform.localRotation		= lr;
			ret.transform.localScale		= ls;
			
			NGUITools.SetLayer(ret, trs.gameObject.layer);
		}
		
		return ret;
	}

	/// <summary>
	/// Generate from Resources（Transform初期化用）
	/// </summary>
	static GameObject _InstantiateRefTransform(UnityEngine.Object obj, Transform trs, string name)
	{
		GameObject ret = UnityEngine.Object.Instantiate(obj) as GameObject;
		
		if( string.IsNullOrEmpty( name ) )
		{
			ret.name = ret.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			ret.name = name;
		}
		
		if (trs != null)
		{
			// The prefab's pose is discarded: zero position, identity rotation and unit scale
			// relative to trs.
			ret.transform.parent			= trs;
			ret.transform.localPosition		= Vector3.zero;
			ret.transform.localRotation		= Quaternion.identity;
			ret.transform.localScale		= Vector3.one;
			
			NGUITools.SetLayer(ret, trs.gameObject.layer);
		}
		
		return ret;
	}
	
	#endregion
}
