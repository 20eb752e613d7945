/*
 * Shows a treasure chest at a chip in one of three looks and removes it after its disappear
 * animation. Create instantiates the chest hidden under the item parent and places it at item
 * depth. PlayAppearAnim shows it and plays the emerge clip. PlayDisappearAnim sets checkEnd, and
 * once the animation stops, Update destroys the object.
 */
using UnityEngine;

using Multi;

using System;

public class FieldMapTreasure : MonoBehaviour
{
	private const string PrefabPath = "Assets/Design/FieldMap/Map/Prefab/Treasure/field_treasure.prefab";
	
	[SerializeField]
	private Animation anim = null;
	[SerializeField]
	private GameObject bronz = null;
	[SerializeField]
	private GameObject sliver = null;
	[SerializeField]
	private GameObject gold = null;

	void Awake() {}
	void Start() {}

	void Update()
	{
		// Nothing happens until PlayDisappearAnim has set checkEnd.
		if(!checkEnd)
			return;

		if(anim.isPlaying)
			return;

		// Cleared first, so destruction is requested only once.
		checkEnd = false;
		UnityEngine.Object.Destroy(gameObject);
	}
	void OnDestroy(){}
	
	bool checkEnd = false;

	//--------------------------------------------------------------
	// 生成
	//--------------------------------------------------------------
	public static FieldMapTreasure Create(int type,int x , int y)
	{
		// プレハブから生成
		var obj = GameObject.Instantiate(ResourceLoader.Load(PrefabPath)) as GameObject;
		if (obj == null)
			return null;
		
		// オブジェクトの基礎設定
		obj.transform.parent    = FieldMapManager.Inst.ItemTrans;
		//--
		var fieldObj = obj.GetComponent<FieldMapTreasure>();
		fieldObj.Init(type);
		fieldObj.SetPos(x, y);

		return fieldObj;
	}

	public void PlayAppearAnim()
	{
		gameObject.SetActive(true);
		anim.Play("field_treasure_emerge");
	}

	public void PlayDisappearAnim()
	{
		gameObject.SetActive(true);
		anim.Play("field_treasure_disappear");
		checkEnd = true;
	}

	void Init(int type)
	{
		checkEnd = false;
		//----

		bronz.SetActive(type == 1);
		// Type 1, 2 and 3 show bronz, sliver and gold; any other type, including 0, leaves all
		// three hidden.
		sliver.SetActive(type == 2);
		gold.SetActive(type == 3);

		// Stays hidden until PlayAppearAnim or PlayDisappearAnim activates it.
		gameObject.SetActive(false);
	}
	void SetPos(int x, int y)
	{
		// x and y come from the chip, and z is replaced with the item depth.
		Vector3 pos = FieldMapChip.ChipPosToWorldPos(x, y);
		//--
		pos.z = FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.ITEM];
		//--
		transform.position = pos;
	}

}
