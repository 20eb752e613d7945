/*
 * Creates item chips on the field map. Create instantiates the item prefab under the manager's
 * item transform, and Init records the item type and sets up a single 1x1 chip at the item atlas
 * depth. The chip is then drawn from the item atlas, with GetSpriteName looking the sprite up by
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldMapItem : FieldMapChipBase
{

    protected const string ItemPrefab = "Assets/Design/FieldMap/Map/Prefab/field_map_item.prefab";

    private FieldItemData.ItemType itemType;

    /// <summary>
    /// Only Treasure has a sprite name here; any other ItemType makes the lookup in GetSpriteName
    /// throw KeyNotFoundException.
    /// </summary>
    private Dictionary<FieldItemData.ItemType, string> ItemName = new Dictionary<FieldItemData.ItemType, string>
    {
        { FieldItemData.ItemType.Treasure, "multi_treasure_1" },
    };

    protected override void Awake()
    {
    }

    protected override void Start()
    {
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {

    }

    /// <summary>
    /// アイテム生成処理
    /// </summary>
    public static FieldMapItem Create(FieldItemData.ItemType itemType)
    {
        // フィールドチップ生成
        GameObject objectCreate = Instantiate(ResourceLoader.Load(ItemPrefab)) as GameObject;
        // A failed load or cast returns null before Init runs, so callers must check the result.
        if (objectCreate == null)
        {
            return null;
        }

        objectCreate.transform.parent = FieldMapManager.Inst.ItemTrans;
        FieldMapItem target = objectCreate.GetComponent<FieldMapItem>() as FieldMapItem;

        target.Init(itemType);

        return target;
    }

    public void Init(FieldItemData.ItemType itemType)
    {
        this.itemType = itemType;
        InitBase(1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.ITEM]);
        SetCreateEnd();
    }

    protected override UIAtlas GetAtlas()
    {
        return FieldMapResource.Inst.GetAtlas(FieldMapResource.ATLAS_TYPE.ITEM, 0);
    }

    protected override string GetSpriteName(int x, int y)
    {
        return ItemName[itemType];
    }
}
