/*
 * Describes a file-hashing component with four write-only designer properties: file name,
 * password, provider name and provider type. It has no destination file or save flag, and its
 * empty setters keep none of the values.
 */
namespace Dratalin
{
    using System.ComponentModel;
    using Microsoft.CompactFramework.Design;

    [DesktopCompatible(true)]
    public class CreateFileHash : Component
    {
        [Description("The name of the file to be encrypted")]
        public string FileName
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
    }
}
