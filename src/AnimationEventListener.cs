/*
 * Forwards animation events to C# delegates that other code subscribes to. Unity calls the private
 * OnTrigger methods by name when an event fires and passes the event's parameter. Each method
 * passes the cached Animation and the value to the matching public delegate. It does nothing when
 * no handler is assigned.
 */
using UnityEngine;

/// <summary>
/// アニメーションイベントを簡単に拾えるようにするコンポーネント
/// （例）
/// OnTriggerVoid() -> onTriggerVoid.Invoke()
/// 引数にアニメーションを渡すので Animation は GetComponent を呼ぶだけ
/// </summary>
[RequireComponent(typeof(Animation))]
public class AnimationEventListener : MonoBehaviour
{
	/// <summary>
	/// Every delegate takes the Animation first, so subscribers never have to look it up
	/// themselves.
	/// </summary>
	public delegate void VoidDelegate(Animation anim);
	public delegate void BoolDelegate(Animation anim, bool val);
	public delegate void IntDelegate(Animation anim, int val);
	public delegate void FloatDelegate(Animation anim, float val);
	public delegate void StringDelegate(Animation anim, string val);
	public delegate void ObjectDelegate(Animation anim, Object val);

	public VoidDelegate onTriggerVoid;
	public BoolDelegate onTriggerBool;
	public IntDelegate onTriggerInt;
	public FloatDelegate onTriggerFloat;
	public StringDelegate onTriggerString;
	public ObjectDelegate onTriggerObject;

	/// <summary>
	/// Cached in Awake; RequireComponent makes sure an Animation exists on this object to be found.
	/// </summary>
	private Animation anim;

	private void Awake()
	{
		anim = GetComponent<Animation>();
	}

	/// <summary>
	/// The animation event's function name must match this method name exactly, or Unity won't
	/// reach it.
	/// </summary>
	private void OnTriggerVoid()
	{
		if (onTriggerVoid != null) onTriggerVoid(anim);
	}

	private void OnTriggerBool(bool val)
	{
		if (onTriggerBool != null) onTriggerBool(anim, val);
	}

	private void OnTriggerInt(int val)
	{
		if (onTriggerInt != null) onTriggerInt(anim, val);
	}

	private void OnTriggerFloat(float val)
	{
		if (onTriggerFloat != null) onTriggerFloat(anim, val);
	}

	private void OnTriggerString(string val)
	{
		if (onTriggerString != null) onTriggerString(anim, val);
	}

	private void OnTriggerObject(Object val)
	{
		if (onTriggerObject != null) onTriggerObject(anim, val);
	}
}
