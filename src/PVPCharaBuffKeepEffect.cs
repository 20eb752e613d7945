/*
 * Keeps persistent buff effects for one character, with at most one effect object per keep-effect
 * type. Effects are spawned at the "root/mot_pelvis" bone under the given body transform. They are
 * removed through EffectManager.Release. The constructor measures the vertical gap between the
 * root and the pelvis, and every spawn passes that gap along.
 */
using System.Collections.Generic;
using UnityEngine;
using Stage;
using Battle;
using Battle.Effect;
public class PVPCharaBuffKeepEffect
{
    private CharaBehavior cb;
    Transform cha_body;

    /// <summary>
    /// Pairs a keep-effect type with the object that was spawned for it.
    /// </summary>
    protected class KeepEffectData
    {
        public CharaStatus.KeepEffectType keepType;
        public GameObject keepObj;
    }
    protected List<KeepEffectData> keepDatas = new List<KeepEffectData>();

    /// <summary>
    /// エフェクト再生のベースとなるエリア転送用のオフセットポジション
    /// （エフェクトが斜め立っているようなモデルがエフェクトの位置計算に影響しないように）
    /// </summary>
    float effectOffsetPos = 0f;


    public const string BUFF_COMMON_PATH = "Assets/Design/Prefabs/Effects/BuffCommon/";

    public PVPCharaBuffKeepEffect(CharaBehavior cb, Transform _bone_root_parent)
    {
        this.cb = cb;
        cha_body = _bone_root_parent;
        effectOffsetPos = 0f;
        //モデルが斜めになっていてもエフェクトの位置はエリアの方を信用する。
        Transform besisTrans = cha_body.Find("root");
        Transform bondTrans = cha_body.Find("root/mot_pelvis");

        // The offset is set only when both transforms exist; otherwise it stays 0. For example, a
        // root at y 0 and a pelvis at y 0.8 give an offset of -0.8.
        if (bondTrans != null && besisTrans)
        {
            effectOffsetPos = besisTrans.position.y - bondTrans.position.y;
        }
    }

    public void AddKeepData(CharaStatus.KeepEffectType type)
    {
        // Adding a type that is already present does nothing, so no second effect is spawned.
        KeepEffectData keepData = keepDatas.Find(t => (t.keepType == type));
        if (keepData == null)
        {
            keepData = new KeepEffectData();
            keepData.keepType = type;

            string prefabpath = CharaStatus.typeKeepEffectName[type];

            keepData.keepObj = ExecBuffEffect(prefabpath, true);
            // If the spawn failed, nothing is recorded. A later call for the same type will try
            // again.
            if (keepData.keepObj == null)
            {
                return;
            }
            keepDatas.Add(keepData);
        }
    }

    public void RemoveKeepData(CharaStatus.KeepEffectType type)
    {
        KeepEffectData keepData = keepDatas.Find(t => (t.keepType == type));
        if (keepData != null)
        {
            GameObject obj = keepData.keepObj;
            // The entry is removed from the list before its object is released.
            keepDatas.Remove(keepData);
            EffectManager.Release(obj);
        }
    }

    public void RemoveAllKeepData()
    {
        foreach (var keepData in keepDatas)
        {
            EffectManager.Release(keepData.keepObj);
        }
        // The list is cleared only after every object has been released.
        keepDatas.Clear();
    }

    public void SetActiveKeepData(bool active)
    {
        foreach (var keepData in keepDatas)
        {
            keepData.keepObj.SetActive(active);
        }
    }

    /// <summary>
    /// バフエフェクト再生
    /// </summary>
    /// <param name="effectPrefabPath"></param>
    public GameObject ExecBuffEffect(string effectPrefabPath, bool isKeep = false)
    {
        // Without the pelvis bone, no effect is spawned and null is returned.
        Transform tr = cha_body.Find("root/mot_pelvis");
        if (tr == null)
        {
            return null;
        }
        Vector3 effectPosition = tr.localPosition;
        // Callers pass the prefab name without its extension. For example, "X" loads
        // "…/BuffCommon/X.prefab".
        GameObject instance = EffectParamManager.InstantiateAndExec(BUFF_COMMON_PATH + effectPrefabPath + ".prefab", effectPosition, tr, cb, isKeep, effectOffsetPos);

        return instance;
    }
}
