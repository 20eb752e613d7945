/*
 * Waits a set time: each Update subtracts DeltaTime and returns true once the remaining time is
 * zero or less.
 */
namespace Battle.Tutorial.Internal
{
	public class BTSTimerWait : BTSBase
	{
		private float waitTime;

		public BTSTimerWait(float waitTime, bool isPlayable = false)
		{
			this.waitTime = waitTime;
			this.isPlayable = isPlayable;
		}

		public override void Prepare()
		{
		}

		public override bool Update()
		{
			waitTime -= DeltaTime;
			return waitTime <= 0f;
		}
	}
}
