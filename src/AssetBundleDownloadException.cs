/*
 * Exception for asset bundle download failures, carrying an error code and a retry flag.
 */
using System;

public class AssetBundleDownloadException: Exception
{
	public enum ERRORCODE
	{
		UNKNOWN = 0,
		FILEIO,
	}

	public ERRORCODE errorCode;
	public bool retry;

	public	AssetBundleDownloadException(string msg, ERRORCODE code) : base (msg)
	{
		this.errorCode = code;
	}
}
