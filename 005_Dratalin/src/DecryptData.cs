/*
 * Sets up decryption of a raw byte array through write-only properties for the data, a destination
 * file, a password, the provider name and type, and a save flag. The setter bodies are empty, so
 * nothing assigned is kept.
 */
namespace Dratalin
{
    using System.ComponentModel;
    using Microsoft.CompactFramework.Design;

    [DesktopCompatible(true)]
    public class DecryptData : Component
    {
        [Description("The byte array of data to be decrypted")]
        [Browsable(false)]
        public byte[] Data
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
