/*
 * Collects, through write-only designer properties, what encrypting a file needs: the file to
 * read, where to write, a password, the provider name and type, and whether to save. The setters
 * have empty bodies, so the component holds no state between assignments.
 */
namespace Dratalin
{
    using System.ComponentModel;
    using Microsoft.CompactFramework.Design;

    /// <summary>
    /// DesktopCompatible(true) lets this Compact Framework component appear in the desktop Windows
    /// Forms designer.
    /// </summary>
    [DesktopCompatible(true)]
    public class EncryptFile : Component
    {
        [Description("The name of the file to be encrypted")]
        public string FileName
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
