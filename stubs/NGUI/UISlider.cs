// Stand-in for NGUI's UISlider: a progress bar that the player sets (here only from code, as
// there is no drag).
public class UISlider : UIProgressBar
{
}
