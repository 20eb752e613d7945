/*
 * Holds where and how a tutorial highlight is drawn on a named button: an offset, mask depths, an
 * optional cursor parent and a cursor direction.
 */
using UnityEngine;

namespace Tutorial{
	public class ButtonOverrideParam
	{
		public string ButtomName;
		public float OffsetX;
		public float OffsetY;
		public int MaskPanelDepth;//UI表示物下限
		public int MaskSpriteDepth;//カーソルデプス値
		public string CursorParentName;
		public CursorDir CursorDirType;

		/// <summary>
		/// Defaults are panel depth 10, sprite depth 100, no cursor parent and CursorDir.Default,
		/// so only the name and offset are required.
		/// </summary>
		public ButtonOverrideParam(
			string buttomName, float offsetX, float offsetY, 
			int maskPanelDepth=10, int maskSpriteDepth=100, 
			string cursorParentName="", CursorDir cursorDir=CursorDir.Default
		){
			this.ButtomName	 = buttomName;
			this.OffsetX	 = offsetX;
			this.OffsetY	 = offsetY;
			this.MaskPanelDepth  = maskPanelDepth;
			this.MaskSpriteDepth = maskSpriteDepth;
			this.CursorParentName= cursorParentName;
			this.CursorDirType	 = cursorDir;
		}
	}
}
