namespace Battle.UI
{
	/// <summary>
	/// A UI part that a UIPartsBuffer keeps and hands out again.
	/// </summary>
	public interface IBufferable
	{
		/// <summary>
		/// Called when the part is taken from the buffer for a new use.
		/// </summary>
		void OnTakeInstance();

		/// <summary>
		/// True while the part is free to be taken.
		/// </summary>
		bool CanUse();

		/// <summary>
		/// Called when the part is given back to the buffer.
		/// </summary>
		void OnReleaseInstance();
	}
}
