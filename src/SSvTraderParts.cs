using UnityEngine;
using Ionic.Zip;

public class SSvTraderParts
{
	public int	id;			// Item ID
	public int	num;		// Quantity
	public int	ma;			// PMaterial 1 Quantity
	public int	mb;			// Material 2 quantity
	public int	mc;			// Material 3 quantity
	public int	md;			// Material 4 quantity
}
