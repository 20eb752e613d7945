/*
 * Last level of the index, holding the character sets for each status filter; Remove clears a
 * character from all four sets.
 */
namespace Battle
{
	public class SearchMoveNode
	{
		private SearchResult Alive = new SearchResult();
		private SearchResult Active = new SearchResult();
		private SearchResult AliveActive = new SearchResult();
		private SearchResult All = new SearchResult();

		public SearchResult this[TagStatus status]
		{
			get
			{
				switch ( status )
				{
				case TagStatus.Alive: return Alive;
				case TagStatus.Active: return Active;
				case TagStatus.AliveActive: return AliveActive;
				}
				return All;
			}
		}

		public void Remove( CharaBehavior chara )
		{
			Active.Remove( chara );
			Alive.Remove( chara );
			AliveActive.Remove( chara );
			All.Remove( chara );
		}

		public void Update( CharaBehavior chara )
		{
			// Active follows isActive and Alive follows IsAlive independently, and AliveActive
			// needs both, so a dead but active character ends up only in Active. The All set is
			// left alone here; CharaLibrary.Add fills it and Remove empties it.
			if ( chara.IsAlive() )
			{
				if ( chara._charaParamInfo.isActive )
				{
					Active.Add( chara );
					Alive.Add( chara );
					AliveActive.Add( chara );
				}
				else
				{
					Active.Remove( chara );
					Alive.Add( chara );
					AliveActive.Remove( chara );
				}
			}
			else
			{
				if ( chara._charaParamInfo.isActive )
				{
					Active.Add( chara );
					Alive.Remove( chara );
					AliveActive.Remove( chara );
				}
				else
				{
					Active.Remove( chara );
					Alive.Remove( chara );
					AliveActive.Remove( chara );
				}
			}

		}
	}
}
