/*
 * Shows a release-notice window listing parts. Open instantiates the panel under its own group,
 * fills it, registers a close handler that clears the group, and then opens the window. Init sorts
 * the parts by id and places one parts prefab at each icon locator, up to the number of locators.
 * When the parts outnumber the locators, a hint shows the total count.
 */
using System;
using UnityEngine;

public class ReleaseNoticeParts : ReleaseNoticeCommon
{
    private const string Group = "release_notice_parts";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/ReleaseNotice/panel_mission_notice_parts.prefab";
    [SerializeField]
    private GameObject partsPrefab;
    [SerializeField]
    private Transform[] iconLocator;
    public static void Open(SSvPartsBaseData[] partsBaseDatas)
    {
        GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
        ReleaseNoticeParts notice = obj.GetComponent<ReleaseNoticeParts>();
        notice.Init(partsBaseDatas);
        notice.winBase.ClosedDelegate = delegate(WindowBase winBase)
        {
            UIManager.ClearGroup(Group);
        };
        notice.winBase.Open(SECommonDef.WINDOW_OPEN, true);
    }

    private void Init(SSvPartsBaseData[] partsBaseDatas)
    {
        title.text = Localization.Get("RELEASE_NOTICE_PARTS_TITLE");
        message.text = Localization.Get("RELEASE_NOTICE_PARTS_MESSAGE");
        // The hint is set only when some parts cannot get a slot; for example, 5 parts and 3
        // locators show the hint formatted with 5.
        if (partsBaseDatas.Length > iconLocator.Length)
        {
            hint.text = string.Format(Localization.Get("RELEASE_NOTICE_PARTS_OTHER_HINT"), partsBaseDatas.Length);
        }
        // Sorts the caller's array in place in ascending id order, so the visible slots get the
        // lowest ids.
        Array.Sort(partsBaseDatas, delegate(SSvPartsBaseData x, SSvPartsBaseData y)
        {
            return (x.id >= y.id) ? 1 : -1;
        });
        // The loop runs to the smaller of the two lengths, so extra parts are dropped and extra
        // locators stay empty.
        for (int i = 0; i < Mathf.Min(partsBaseDatas.Length, iconLocator.Length); ++i)
        {
            GameObject back = SystemFunction.InstantiateRefTransform(partsPrefab, iconLocator[i], null);
            EquipPartsContainerView containerView = back.GetComponent<EquipPartsContainerView>();
            // A prefab instance without an EquipPartsContainerView is still created under its
            // locator but gets no data.
            if (containerView != null)
            {
                containerView.SetData(partsBaseDatas[i], (SSvCard)null, EquipPartsContainerView.PartsIconStatus.NONE, true);
            }
        }
    }
}
