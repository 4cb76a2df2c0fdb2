/*
 * Describes hashing of a text string through four write-only designer properties: input text,
 * password, provider name and provider type. Unlike the encryption components it has no
 * destination file or save flag, and its empty setters store nothing.
 */
namespace Dratalin
{
    using System.ComponentModel;
    using Microsoft.CompactFramework.Design;

    [DesktopCompatible(true)]
    public class CreateStringHash : Component
    {
        [Description("The input string to be encrypted")]
        public string Input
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
