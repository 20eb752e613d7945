/*
 * Maps each event sound type to a common sound-effect value. Ok and Decide share BUTTON_OK, and
 * Cancel and Close share WINDOW_CLOSE.
 */
namespace EventSound
{
	public static class EventSoundTypeExtensions
	{
		public static SECommonDef ToCommonSEDef( this EventSoundType self )
		{
			switch( self )
			{
			case EventSoundType.None:			return SECommonDef.NONE;
			case EventSoundType.Ok:				return SECommonDef.BUTTON_OK;
			case EventSoundType.Cancel:			return SECommonDef.WINDOW_CLOSE;
			case EventSoundType.Decide:			return SECommonDef.BUTTON_OK;
			case EventSoundType.Open:			return SECommonDef.WINDOW_OPEN;
			case EventSoundType.Close:			return SECommonDef.WINDOW_CLOSE;
			case EventSoundType.Tap:			return SECommonDef.BUTTON_TAP;
			case EventSoundType.Select:			return SECommonDef.SELECT;
			case EventSoundType.MemoryCount:	return SECommonDef.MEMORY_COUNT;
			}
			// Types without a case fall back to BUTTON_OK, not NONE.
			return SECommonDef.BUTTON_OK;
		}
	}
}
