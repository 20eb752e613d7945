/*
 * Lists the text fields sent with each report upload. DevCap.CreateWWWForm walks All and asks
 * DevCapProject.KeyToFieldValue for each key's value, and it sends null as an empty string.
 */
namespace DevCap.CSShare
{
    public class FieldKey
    {
        /// <summary>
        /// Each value is the field name the form sends, and it matches the constant's own name for
        /// every key except Token.
        /// </summary>
        public const string ProductName = "ProductName";
        public const string ClientVersion = "ClientVersion";
        public const string ServerVersion = "ServerVersion";
        public const string ClientRevision = "ClientRevision";
        public const string ServerRevision = "ServerRevision";
        public const string Account = "Account";
        public const string UserName = "UserName";
        public const string UnityVersion = "UnityVersion";
        public const string Platform = "Platform";
        public const string OS = "OS";
        public const string Device = "Device";
        public const string CPU = "CPU";
        public const string GPU = "GPU";
        public const string BaseURL = "BaseURL";
        public const string AssetBundleURL = "AssetBundleURL";
        public const string AssetBundle = "AssetBundle";
        /// <summary>
        /// Width and Height go as text fields beside the image, which is sent under
        /// BinaryKey.Image.
        /// </summary>
        public const string Width = "Width";
        public const string Height = "Height";
        public const string Memo = "Memo";
        /// <summary>
        /// Form field name the server expects for the token; it is filled from the request like
        /// every other field.
        /// </summary>
        public const string Token = "csrfmiddlewaretoken";

        /// <summary>
        /// All decides which fields are sent and in what order. A key added above is sent only once
        /// it is also listed here.
        /// </summary>
        public static readonly string[] All = {
                                                ProductName, ClientVersion, ServerVersion, ClientRevision, ServerRevision,
                                                Account, UserName, UnityVersion, Platform, OS, Device, CPU, GPU,
                                                BaseURL, AssetBundleURL, AssetBundle,
                                                Width, Height, Memo, Token
                                              };
    }
}
