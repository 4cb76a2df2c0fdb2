/*
 * Exposes to the Windows Forms designer the settings for encrypting a string: input text,
 * password, provider name and type, a destination file, and a flag for saving there. Each property
 * is write-only and has an empty setter body, so assignments compile and run but nothing is stored
 * or read back.
 */
namespace Dratalin
{
    using System.ComponentModel;
    using Microsoft.CompactFramework.Design;

    /// <summary>
    /// Lets the desktop designer host this component.
    /// </summary>
    [DesktopCompatible(true)]
    public class EncryptString : Component
    {
        [Description("The input string to be encrypted")]
        public string Input
        {
            set
            {
            }
        }
        [Description("The name of the file to save the encrypted data to")]
        public string DestinationFile
        {
            set
            {
            }
        }
        [Description("The password to use in the encryption")]
        public string Password
        {
            set
            {
            }
        }
        [Description("The provider to use in the encryption")]
        public string Provider
        {
            set
            {
            }
        }
        [Description("The provider type to use in the encryption")]
        public ProviderType ProviderType
        {
            set
            {
            }
        }
        [Description("If true, the encrypted data will be saved to the Destination File")]
        public bool SaveToFile
        {
            set
            {
            }
        }
    }
}
