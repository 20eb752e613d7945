/*
 * Eight tutorial areas in order, then FINISH; values are numbered from zero.
 */
using UnityEngine;

namespace Tutorial
{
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
}
