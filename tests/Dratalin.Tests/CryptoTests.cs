using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Dratalin.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void EncryptStringThenDecryptDataGivesTheInputBack()
        {
            var encrypt = TrialNotice.Dismiss(() => new EncryptString());
            encrypt.Input = "Tank 3 level 72%";
            encrypt.Password = "operator";
            encrypt.SaveToFile = false;
            byte[] cipher = encrypt.Encrypt();

            var decrypt = TrialNotice.Dismiss(() => new DecryptData());
            decrypt.Data = cipher;
            decrypt.Password = "operator";
            decrypt.SaveToFile = false;
            Assert.Equal("Tank 3 level 72%", Encoding.ASCII.GetString(decrypt.Decrypt()));
        }
    }
}
