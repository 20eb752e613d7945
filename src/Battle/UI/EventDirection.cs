/*
 * Shows a one-shot event-direction panel and reports completion through onEnd. If the type has no
 * prefab, or the instantiated panel has no AnimationController, onEnd runs at once and no
 * animation or sound plays. Otherwise the panel goes into the "event_direction" UI group, a sound
 * effect plays and the animation starts. The PlayAnim callback ends the sequence: Fever and
 * GreatFever first show an OK dialog with a message built from feverRate, while other types finish
 * straight away; both paths call onEnd and then clear the group.
 */
using Battle.UI.Internal;
using System;
using UnityEngine;

namespace Battle.UI
{
    public class EventDirection
    {
        /// <summary>
        /// Every panel created here shares this group, so one ClearGroup call removes the whole
        /// direction.
        /// </summary>
        private const string UIGroupName = "event_direction";

        public static void CreateFeverDirectionAndPlay(EventDirectionType eventDirectionType, float feverRate, Action onEnd)
        {
            if(!eventDirectionType.HasPrefab())
            {
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }

            var gameObject = UIManager.InstantiatePanel(eventDirectionType.ToPrefabPath(), UIGroupName);
            var animationController = gameObject.GetComponentInChildren<AnimationController>();

            if (animationController == null)
            {
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }

            SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATER_1, false);
            // Both branches in this callback call onEnd before ClearGroup, so the caller's handler
            // runs while the panel still exists.
            animationController.PlayAnim(0, -1, null, (GameObject go) =>
            {
                // Only the two fever types wait on a dialog; feverRate is used only to build that
                // dialog's message.
                if (eventDirectionType == EventDirectionType.Fever || eventDirectionType == EventDirectionType.GreatFever)
                {
                    CommonDialog.ShowOKDialog(
                        Localization.Get("BATTLE_EVENT_DIRECTION_FEVER_TITLE"),
                        eventDirectionType.ToFeverMessage(feverRate),
                        Localization.Get("BATTLE_EVENT_DIRECTION_DIALOG_OK"),
                        null, () =>
                        {
                            if (onEnd != null)
                            {
                                onEnd();
                            }
                            UIManager.ClearGroup(UIGroupName);
                        }, null, false);
                }
                else
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                    UIManager.ClearGroup(UIGroupName);
                }
            });
        }
    }
}
