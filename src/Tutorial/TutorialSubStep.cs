/*
 * Tutorial sub-steps numbered from SkipConfirm (0) to Finish (14).
 */
using UnityEngine;

namespace Tutorial
{
    public enum TutorialSubStep
    {
        SkipConfirm,
        PracticeBattle1,
        PracticeArena,
        Intermission,
        Epilogue,
        /// <summary>
        /// Battle and QuestSelect alternate for rounds 1 to 3, taking values 5 through 10.
        /// </summary>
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
}
