namespace Battle
{
	namespace Sound
	{
		/// <summary>
		/// Mind sound effect ids. No id is named anywhere in the game; SEMindDefExtensions maps every
		/// value to an empty name.
		/// </summary>
		public enum SEMindDef
		{
		}
	}
}
