/*
 * An empty MonoBehaviour in Battle.Effect with no fields or logic.
 */
using UnityEngine;

namespace Battle.Effect
{
	public class DebugBattleEffectInfo : MonoBehaviour
	{
	}
}
