/*
 * Passes text to a clipboard method on an Android Java plugin object. The object is obtained by
 * handing the current Unity activity to the plugin class's static instance method.
 */
using UnityEngine;

public class Clipboard
{
	private static AndroidJavaObject sm_AndroidPlugin = null;
	
	private static AndroidJavaObject AndroidPlugin
	{
		get
		{
			// The plugin object is built only on first access and cached for every later call.
			if( sm_AndroidPlugin == null )
			{
		        AndroidJavaClass unityPlayer        = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
                AndroidJavaObject currentActivity   = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
				AndroidJavaClass playerClass        = new AndroidJavaClass( "com.dorbetor.sgn.heaven.ClipboardInterface" );

		        sm_AndroidPlugin = playerClass.CallStatic<AndroidJavaObject>( "instance", currentActivity );
			}

			return sm_AndroidPlugin;
		}
	}

    public static void SetTextToClipboard(string str)
    {
        AndroidPlugin.Call("setTextToClipBoard", str);
    }
}
