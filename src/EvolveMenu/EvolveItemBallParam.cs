/*
 * Exposes an item ball's rotation root and its energy sprites as inspector-set references.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Heaven_Script = global::Heaven;

namespace EvolveMenu
{
	public class EvolveItemBallParam : MonoBehaviour
	{
		[SerializeField]
        public GameObject RotationRoot;
		[SerializeField]
		public List<UISprite> EnergyList;
	}
}
