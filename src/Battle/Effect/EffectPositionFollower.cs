/*
 * A component that, each frame, moves its own transform to a target transform's position plus an
 * offset. It caches its own transform on first use.
 */
using UnityEngine;

namespace Battle.Effect
{
	public class EffectPositionFollower : MonoBehaviour
	{
		private Transform cachedTransform;
		private Transform myTransform
		{
			get
			{
				if( cachedTransform == null )
				{
					cachedTransform = transform;
				}
				
				return cachedTransform;
			}
		}



		private Transform targetTransform;
        public Transform Target
		{
            set
            {
                targetTransform = value;
                // A null target disables the component, so Unity stops calling Update until a
                // non-null target is set again.
                enabled         = targetTransform != null;
            }
        }



		private Vector3 offsetVec = new Vector3();
        public Vector3 Offset
        {
            set
            {
                offsetVec = value;
            }
        }



		void Update()
		{
            if (targetTransform != null)
            {
                myTransform.position = targetTransform.position + offsetVec;
            }
		}
	}
}
