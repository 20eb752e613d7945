// Stand-in for the native store-review dialog plug-in (AppReviewDialog): on a device it shows the
// system dialog and reports the pressed button by a message to the named object and method. No
// device is here: the dialog is not there, nothing is shown and no button is ever reported.
public static class AppReviewDialog
{
	private static string callbackObjectName;
	private static string callbackMethodName;

	public static void Init(string objectName, string methodName)
	{
		callbackObjectName = objectName;
		callbackMethodName = methodName;
	}

	public static void Open(string title, string message, string okLabel, string cancelLabel, string androidUrl)
	{
	}
}
