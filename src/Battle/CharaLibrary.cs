/*
 * Keeps every battle character filed in a three-level index, by side, by movement kind and by
 * status, so lookups return ready-made SearchResult sets. Each character goes into four move
 * nodes: its exact side and move, its side under any move, any side under its move, and the
 * all-all node. Add fills only the All status set of those nodes. Update then sorts the character
 * into the other status sets. Remove takes it out of every status set of the same four nodes.
 */
using Battle.Extensions;
using BattleData;

namespace Battle
{

	public class CharaLibrary
	{
		private SearchCharaNode Player = new SearchCharaNode();
		private SearchCharaNode Enemy = new SearchCharaNode();
		private SearchCharaNode All = new SearchCharaNode();

		public SearchResult AllChara
		{
			get
			{
				return this[TagChara.All][TagMove.All][TagStatus.All];
			}
		}

		public SearchCharaNode this[TagChara chara]
		{
			get
			{
				switch ( chara )
				{
				case TagChara.Player: return Player;
				case TagChara.Enemy: return Enemy;
				}
				// Any tag other than Player or Enemy, TagChara.All included, resolves to the
				// shared All node.
				return All;
			}
		}

		public void Add( CharaBehavior chara )
		{
			var cTag = chara._charaParamInfo.type.ToCharaTag();
			var mTag = chara._battleParamInfo.moveType.ToMoveTag();

			this[cTag][mTag][TagStatus.All].Add( chara );

			this[cTag][TagMove.All][TagStatus.All].Add( chara );
			this[TagChara.All][mTag][TagStatus.All].Add( chara );

			this[TagChara.All][TagMove.All][TagStatus.All].Add( chara );
		}

		public void Remove( CharaBehavior chara )
		{
			var cTag = chara._charaParamInfo.type.ToCharaTag();
			var mTag = chara._battleParamInfo.moveType.ToMoveTag();

			this[cTag][mTag].Remove( chara );

			this[cTag][TagMove.All].Remove( chara );
			this[TagChara.All][mTag].Remove( chara );

			this[TagChara.All][TagMove.All].Remove( chara );
		}

		public void Update( CharaBehavior chara )
		{
			// Update changes set membership, so the assert rejects calls while any SearchResult is
			// being walked read-only; its message points callers to SafeForEach.
			BattleDataLog.Assert( SearchResult.IsAnyInstanceLocked == false, "ReadonlyForEach中にSetActiveなどが呼ばれました。\nSafeForEachを代わりに使用してください。", chara );
			// ここでparamの状態を見て自身の所属先を適切に変える

			var cTag = chara._charaParamInfo.type.ToCharaTag();
			var mTag = chara._battleParamInfo.moveType.ToMoveTag();

			this[cTag][mTag].Update( chara );

			this[cTag][TagMove.All].Update( chara );
			this[TagChara.All][mTag].Update( chara );


			this[TagChara.All][TagMove.All].Update( chara );
		}
	}
}
