/// <summary>
/// Holds one campaign entry: icon path type and id, title and effect text, a time value and a
/// transition id. The constructor sets all six values, and they are exposed only through read-only
/// properties, so an instance cannot change after creation.
/// </summary>
public class CampaignData
{
	private TextureUtil.Path iconPathType;

	private int iconId;

	private string titleStr;

	private string effectStr;

	private long time;

	private int transId;

	public TextureUtil.Path IconPathType
	{
		get
		{
			return this.iconPathType;
		}
	}

	public int IconId
	{
		get
		{
			return this.iconId;
		}
	}

	public string TitleStr
	{
		get
		{
			return this.titleStr;
		}
	}

	public string EffectStr
	{
		get
		{
			return this.effectStr;
		}
	}

	public long Time
	{
		get
		{
			return this.time;
		}
	}

	public int TransId
	{
		get
		{
			return this.transId;
		}
	}

	public CampaignData(TextureUtil.Path iconPathType_, int iconId_, string titleStr_, string effectStr_, long time_, int transId_)
	{
		this.iconPathType = iconPathType_;
		this.iconId = iconId_;
		this.titleStr = titleStr_;
		this.effectStr = effectStr_;
		this.time = time_;
		this.transId = transId_;
	}
}
