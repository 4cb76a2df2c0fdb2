/*
 * Gives the designer the settings for decrypting a file: the source file name, a destination file,
 * a password, the provider name and type, and a save flag. Like the other components here, every
 * property has only an empty setter, so code can set values but never retrieve them.
 */
namespace Dratalin
{
    using System.ComponentModel;
    using Microsoft.CompactFramework.Design;

    /// <summary>
    /// Marks the component for use in the desktop designer.
    /// </summary>
    [DesktopCompatible(true)]
    public class DecryptFile : Component
    {
        [Description("The name of the file to be decrypted")]
        public string FileName
        {
            set
            {
            }
        }
        [Description("The name of the file to save the decrypted data to")]
        public string DestinationFile
        {
            set
            {
            }
        }
        [Description("The password to use in the decryption")]
        public string Password
        {
            set
            {
            }
        }
        [Description("The provider to use in the decryption")]
        public string Provider
        {
            set
            {
            }
        }
        [Description("The provider type to use in the decryption")]
        public ProviderType ProviderType
        {
            set
            {
            }
        }
        [Description("If true, the decrypted data will be saved to the Destination File")]
        public bool SaveToFile
        {
            set
            {
            }
        }
    }
}
