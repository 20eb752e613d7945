/// <summary>
/// Marks a folder so that the device does not back it up (downloaded assets can be fetched
/// again). That is a device feature, and no device is here, so the call does nothing.
/// </summary>
public static class FileBackupAttributes
{
	public static void AddSkipBackupAttribute(string path)
	{
	}
}
