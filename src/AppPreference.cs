using UnityEngine;

/// <summary>
/// Hands settings to the native plugins before they start: the custom URL scheme that the Atom
/// plugin parses (scheme, preference key, delimiter) and the store's public key for the billing
/// plugin. Each setter calls the native preference class's static method of the same name.
/// </summary>
public class AppPreference
{
	private const string PLUGIN_CLASS = "com.dorbetor.lanvania.dev.plugin.application.AppPreference";

	public static void AtomDefinition_setCustomScheme(string value)
	{
		Set("AtomDefinition_setCustomScheme", value);
	}

	public static void AtomDefinition_setPrefsKeyCustomScheme(string value)
	{
		Set("AtomDefinition_setPrefsKeyCustomScheme", value);
	}

	public static void AtomDefinition_setCustomSchemeDelimiter(string value)
	{
		Set("AtomDefinition_setCustomSchemeDelimiter", value);
	}

	public static void IAPDefinition_setBase64encodedpublickey(string value)
	{
		Set("IAPDefinition_setBase64encodedpublickey", value);
	}

	private static void Set(string methodName, string value)
	{
		using (AndroidJavaClass pluginClass = new AndroidJavaClass(PLUGIN_CLASS))
		{
			pluginClass.CallStatic(methodName, value);
		}
	}
}
