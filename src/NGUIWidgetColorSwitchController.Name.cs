/// <summary>
/// Colour indices passed to SetAllColor (an index into each NGUIWidgetColorSwitch's colours).
/// </summary>
public partial class NGUIWidgetColorSwitchController
{
  /// <summary>
  /// The code fixes no numbers; they are numbered in order.
  /// </summary>
  public enum Name
  {
    White = 0,
    Orange,
  }
}
