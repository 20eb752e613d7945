/// <summary>
/// Chooses which pilot image a unit shows, with later sources overriding earlier ones: the unit
/// base data's img_p, then the pilot chip base image when p_chip_bid is positive, then the
/// inventory chip's own image when its disp_type is nonzero. The nested model classes copy a unit
/// and its chip, so the same choice can be made on a copy whose chip can be swapped.
/// </summary>
public class PilotChangePilotCustomModelData
{
	/// <summary>
	/// Example: with p_chip_bid 0 the result is img_p. With a positive p_chip_bid and a chip whose
	/// disp_type is 0, the result is the chip base image. With disp_type nonzero, the result is
	/// chip.image.
	/// </summary>
	public static string GetPilotMImageForSkin(SSvUnit _unit_data)
	{
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(_unit_data.bid, true);
		string result = unitBaseData.img_p;
		if (_unit_data.p_chip_bid > 0)
		{
			SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(_unit_data.p_chip_bid, true);
			result = pilotChipBaseData.image;
			if (_unit_data.chip != null && _unit_data.chip.disp_type != 0)
			{
				result = _unit_data.chip.image;
			}
		}
		return result;
	}

	/// <summary>
	/// Cards have no chip, so only img_p is used. The result is null when no unit base data is
	/// found.
	/// </summary>
	public static string GetPilotMImageForSkin(SSvCard _card_data)
	{
		string result = null;
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(_card_data.bid, true);
		if (unitBaseData != null)
		{
			result = unitBaseData.img_p;
		}
		return result;
	}

	/// <summary>
	/// Returns the chip's own image only when a chip is equipped and its disp_type is nonzero;
	/// otherwise it returns null. A non-null result therefore means the chip image overrides the
	/// default.
	/// </summary>
	public static string IsHaveGetPilotMImageSkin(SSvUnit _unit_data)
	{
		string result = null;
		if (_unit_data != null && _unit_data.p_chip_bid > 0)
		{
			result = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(_unit_data.chip);
		}
		return result;
	}

	public static string IsHaveGetPilotMImageSkin(SSvInventoryPilotChip _chip)
	{
		string result = null;
		if (_chip != null && _chip.disp_type != 0)
		{
			result = _chip.image;
		}
		return result;
	}

	/// <summary>
	/// Returns 1 for no unit or no equipped chip, 0 for an equipped chip showing its base image,
	/// and otherwise the chip's disp_type.
	/// </summary>
	public static int GetPilotMImageTypeForSkin(SSvUnit _unit_data)
	{
		int result = 1;
		if (_unit_data != null && _unit_data.p_chip_bid > 0)
		{
			result = 0;
			if (_unit_data.chip != null && _unit_data.chip.disp_type != 0)
			{
				result = (int)_unit_data.chip.disp_type;
			}
		}
		return result;
	}

	/// <summary>
	/// Same priority as the SSvUnit overload, but read from a snapshot. Here chip is not
	/// null-checked; the SSvUnitModelData constructor always assigns one.
	/// </summary>
	public static string GetPilotMImageForSkinBySSvUnitModelData(PilotChangePilotCustomModelData.SSvUnitModelData _unit_data)
	{
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(_unit_data.bid, true);
		string result = unitBaseData.img_p;
		if (_unit_data.p_chip_bid > 0)
		{
			SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(_unit_data.p_chip_bid, true);
			result = pilotChipBaseData.image;
			if (_unit_data.chip.disp_type != 0)
			{
				result = _unit_data.chip.image;
			}
		}
		return result;
	}

	public class SSvInventoryPilotChipModelData
	{
		/// <summary>
		/// A null source leaves the defaults: disp_type 0 and both strings null. A disp_type of 0
		/// makes the image resolvers ignore this chip's image.
		/// </summary>
		public SSvInventoryPilotChipModelData(SSvInventoryPilotChip data)
		{
			if (data == null)
			{
				return;
			}
			this.disp_type = data.disp_type;
			if (data.image != null)
			{
				this.image = (data.image.Clone() as string);
			}
			if (data.live2d != null)
			{
				this.live2d = (data.live2d.Clone() as string);
			}
		}

		public SSvInventoryPilotChipModelData(byte _disp_type, string _image, string _live2d)
		{
			this.disp_type = _disp_type;
			if (_image != null)
			{
				this.image = (_image.Clone() as string);
			}
			if (_live2d != null)
			{
				this.live2d = (_live2d.Clone() as string);
			}
		}

		public byte disp_type;

		public string image;

		public string live2d;
	}

	/// <summary>
	/// Copies the unit's IDs and wraps its chip in a new model. Later edits to these fields do not
	/// reach the source SSvUnit. unit_data itself must not be null.
	/// </summary>
	public class SSvUnitModelData
	{
		public SSvUnitModelData(SSvUnit unit_data)
		{
			this.uid = unit_data.uid;
			this.bid = unit_data.bid;
			this.p_chip_uid = unit_data.p_chip_uid;
			this.p_chip_bid = unit_data.p_chip_bid;
			this.chip = new PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData(unit_data.chip);
		}

		/// <summary>
		/// Replaces the snapshot's chip, which changes what GetPilotMImageForSkinBySSvUnitModelData
		/// returns for this unit.
		/// </summary>
		public void UpdateChipData(PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData disp)
		{
			this.chip = disp;
		}

		public long uid;

		public int bid;

		public long p_chip_uid;

		public int p_chip_bid;

		public PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData chip;
	}
}
