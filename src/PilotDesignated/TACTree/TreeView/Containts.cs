/*
 * Holds a settable DispContaints reference for a slot object; TreeView.Manager reads it for
 * connected prerequisite slots and for the parent of a clicked equip button.
 */
using UnityEngine;

namespace PilotDesignated.TACTree.TreeView
{
    public class Containts : MonoBehaviour
    {
        //--------------------------------------------------------------
        //  <summary>
        //      中身表示を返す/格納.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        public DispContaints DispContaints { get; set; }

        private void Start()
        {
        }
    }
}
