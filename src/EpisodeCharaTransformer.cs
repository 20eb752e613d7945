/*
 * Moves one character texture object from its slot toward a preset up or normal point of another
 * slot through the shared ObjectTransformer. A non-null m_obj on the transformer marks a move in
 * progress, and both public move methods refuse to start while it is set. Update runs
 * finish_check_proc every frame; onFinishInner is attached to it only during a move. On arrival,
 * onFinishInner swaps the slot contents visually, resets the transformer and calls the finish
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EpisodeCharaTransformer : MonoBehaviour
{
    public ObjectTransformer m_obj_transformer;

    /// <summary>
    /// These lists are indexed by the int value of CharaPosType, from Left 0 to MidRight 4. Each
    /// list needs an entry for every position that is moved.
    /// </summary>
    public List<Transform> m_PosUp = new List<Transform>();
    public List<Transform> m_PosNormal = new List<Transform>();
    public List<GameObject> m_CharaTexObj = new List<GameObject>();

    private bool m_is_to_up;

    private Action<EpisodeParser.CharaPosType, EpisodeParser.CharaPosType> m_switchTex_cb;
    private Action m_finish_cb;

    private EpisodeParser.CharaPosType m_from_pos = EpisodeParser.CharaPosType.Max;
    private EpisodeParser.CharaPosType m_to_pos = EpisodeParser.CharaPosType.Max;

    private Procedure finish_check_proc = new Procedure();

    void Update()
    {
        finish_check_proc.Execute();
    }

    // ポジションを左右移動させる.
    public void MoveCharaToPosHorizontal(EpisodeParser.CharaPosType from_chara, EpisodeParser.CharaPosType to_pos, Action<EpisodeParser.CharaPosType, EpisodeParser.CharaPosType> switchTex_cb, Action on_finish, float speed = 8f)
    {
        if (m_obj_transformer == null || m_obj_transformer.m_obj != null)
        {
            return;
        }
        m_switchTex_cb = switchTex_cb;
        m_finish_cb = on_finish;

        // The callbacks are stored only when no move is running, so a call that is ignored
        // leaves the running move's callbacks in place.
        MoveCharaToPos(from_chara, to_pos, IsCharaInUpPos(from_chara), speed);
    }

    // ポジションを上下に移動させる.
    public void MoveCharaToPosVertical(EpisodeParser.CharaPosType from_chara, bool is_to_up, Action on_finish, float speed = 8f)
    {
        if (m_obj_transformer == null || m_obj_transformer.m_obj != null)
        {
            return;
        }
        m_finish_cb = on_finish;

        // Passing from_chara as both ends makes from and to equal. onFinishInner then skips the
        // slot swap, and the object simply ends at its own slot's up or normal point.
        MoveCharaToPos(from_chara, from_chara, is_to_up, speed);
    }

    // 上段にいるかどうか.
    public bool IsCharaInUpPos(EpisodeParser.CharaPosType chara)
    {
        // Objects above local y 130 count as in the upper row. The index is clamped, so Max and
        // any larger value read the last object.
        return m_CharaTexObj[Mathf.Clamp((int)chara, 0, m_CharaTexObj.Count - 1)].transform.localPosition.y > 130f;
    }

    private void MoveCharaToPos(EpisodeParser.CharaPosType from_chara, EpisodeParser.CharaPosType to_pos, bool is_to_up, float speed)
    {
        if (m_obj_transformer == null)
        {
            return;
        }
        if (m_obj_transformer.m_obj != null)
        {
            return;
        }

        m_from_pos = from_chara;
        m_to_pos = to_pos;

        m_obj_transformer.m_obj = m_CharaTexObj[(int)from_chara];
        m_obj_transformer.m_trans_default = m_CharaTexObj[(int)from_chara].transform;
        // Horizontal moves keep the source's current row; vertical moves use the requested row.
        m_obj_transformer.m_trans_target = is_to_up ? m_PosUp[(int)to_pos] : m_PosNormal[(int)to_pos];
        m_obj_transformer.m_speed_x = speed;

        m_is_to_up = is_to_up;

        // 到着判定を無効化.
        finish_check_proc.Func = null;
        // The reset and start both happen while the check is detached, so onFinishInner only ever
        // sees a move that has already begun.
        m_obj_transformer.SetPosToDefault_cb();
        m_obj_transformer.TransformToTarget_cb(true);

        // 到着判定を有効化.
        finish_check_proc.Func = onFinishInner;
    }

    private void onFinishInner()
    {
        if (m_obj_transformer.IsInTargetPosition(false))
        {
            if (m_from_pos != m_to_pos)
            {
                if (m_obj_transformer.m_obj != null)
                {
                    // The destination slot's object is placed at the exact target point, and the
                    // callback (from, to) swaps the textures. The moving object is then snapped
                    // back to its own normal point, so the objects never change slots. Example:
                    // Left to Right leaves object 2 at Right's target and object 0 at Left's
                    // normal point.
                    m_CharaTexObj[(int)m_to_pos].transform.localPosition = m_is_to_up ? m_PosUp[(int)m_to_pos].transform.localPosition : m_PosNormal[(int)m_to_pos].transform.localPosition;

                    if (m_switchTex_cb != null)
                    {
                        m_switchTex_cb(m_from_pos, m_to_pos);
                        m_switchTex_cb = null;
                    }
                    m_obj_transformer.m_obj.transform.localPosition = m_PosNormal[(int)m_from_pos].localPosition;
                }
            }

            m_obj_transformer.m_trans_target = null;
            m_obj_transformer.m_trans_default = null;
            m_obj_transformer.m_obj = null;
            // Speed returns to 8, the default of both public methods.
            m_obj_transformer.m_speed_x = 8f;
            m_is_to_up = false;

            // 到着判定を無効化.
            finish_check_proc.Func = null;

            // on_finish is cleared before it is called, so it fires only once for each move.
            Action finish_cb = m_finish_cb;
            m_finish_cb = null;
            if (finish_cb != null)
            {
                finish_cb();
            }
        }
    }
}
