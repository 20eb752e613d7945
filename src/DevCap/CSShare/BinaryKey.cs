/*
 * Names the form field that carries the captured PNG in every upload.
 */
namespace DevCap.CSShare
{
    public class BinaryKey
    {
        public const string Image = "Capture";
    }
}
