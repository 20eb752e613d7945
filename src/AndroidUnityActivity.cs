/*
 * Asks the Android side to set up in-app billing by calling the static Java method
 * AndroidIap_Setup on the named class.
 */
using UnityEngine;

public class AndroidUnityActivity
{
	private const string UNITY_CLASS_ANDROID_ACTIVITY_FOR_IAP_HEAVEN_APP = "com.lib.IAP15.AndroidUnityActivity";

	private const string METHOD_NAME_IAP_SETUP = "AndroidIap_Setup";

	public static void IabSetup()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.lib.IAP15.AndroidUnityActivity"))
		{
			androidJavaClass.CallStatic("AndroidIap_Setup");
		}
	}
}
