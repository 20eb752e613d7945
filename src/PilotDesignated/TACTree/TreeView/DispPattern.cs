/*
 * Pairs one tree layout's root object with its ordered skill slot displays.
 */
using System;
using UnityEngine;

namespace PilotDesignated.TACTree.TreeView
{
    [Serializable]
    public class DispPattern
    {
        public GameObject parent;
        public DispContaints[] dispContaintsList;
    }
}
