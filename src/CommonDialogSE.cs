/*
 * Sound effects a dialog plays on open, close and each button.
 */
using UnityEngine;

public class CommonDialogSE {
	public SECommonDef open;
	public SECommonDef close;
	public SECommonDef left;
	public SECommonDef right;
	public SECommonDef center;
}
