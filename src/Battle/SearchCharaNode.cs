/*
 * Second level of the character index, with one SearchMoveNode per movement kind plus a combined
 * node; any other tag, TagMove.All included, returns the combined node.
 */
namespace Battle
{
	public class SearchCharaNode
	{
		private SearchMoveNode Chara = new SearchMoveNode();
		private SearchMoveNode Ship = new SearchMoveNode();
		private SearchMoveNode MapChip = new SearchMoveNode();
		private SearchMoveNode All = new SearchMoveNode();

		public SearchMoveNode this[TagMove move]
		{
			get
			{
				switch ( move )
				{
				case TagMove.Chara: return Chara;
				case TagMove.Ship: return Ship;
				case TagMove.MapChip: return MapChip;
				}
				return All;
			}
		}
	}
}
