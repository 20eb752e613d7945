using UnityEngine;

namespace Tutorial
{
    /// <summary>
    /// The declaration order matches the listed flow from SkipConfirm to Finish.
    /// </summary>
    public enum TutorialSubStep
    {
        SkipConfirm,
        PracticeBattle1,
        PracticeArena,
        Intermission,
        Epilogue,
        Battle1,
        QuestSelect1,
        Battle2,
        QuestSelect2,
        Battle3,
        QuestSelect3,
        MyPage,
        Mission,
        NameInput,
        Finish
    }

    /// <summary>
    /// FINISH follows AREA_8, so any value above AREA_8 means done.
    /// </summary>
    public enum TutorialStepArea
    {
        AREA_1,
        AREA_2,
        AREA_3,
        AREA_4,
        AREA_5,
        AREA_6,
        AREA_7,
        AREA_8,
        FINISH
    }

    /// <summary>
    /// Default is zero, so an unset direction is Default.
    /// </summary>
    public enum CursorDir
    {
        Default,
        Reverse,
        Left
    }
}
