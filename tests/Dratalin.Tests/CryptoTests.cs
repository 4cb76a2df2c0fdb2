/*
 * Tests the crypto components. EncryptString output goes back through DecryptData, and EncryptFile
 * output through DecryptFile, and each must give back the input. The tests also check the
 * SystemException messages for a wrong password, cut data and a refused provider, the null results
 * for empty or missing input, and that the hash components match MD5 computed with
 * System.Security.Cryptography. Every component is built inside TrialNotice.Dismiss.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Dratalin.Tests
{
    public class CryptoTests
    {
        /// <summary>
        /// Sets SaveToFile to false so the cipher bytes come back from Encrypt without writing a
        /// file.
        /// </summary>
        static byte[] EncryptText(string text, string password)
        {
            var encrypt = TrialNotice.Dismiss(() => new EncryptString());
            encrypt.Input = text;
            encrypt.Password = password;
            encrypt.SaveToFile = false;
            return encrypt.Encrypt();
        }

        static DecryptData Decrypter(byte[] data, string password)
        {
            var decrypt = TrialNotice.Dismiss(() => new DecryptData());
            decrypt.Data = data;
            decrypt.Password = password;
            decrypt.SaveToFile = false;
            return decrypt;
        }

        [Fact]
        public void EncryptStringThenDecryptDataGivesTheInputBack()
        {
            byte[] cipher = EncryptText("Tank 3 level 72%", "operator");
            Assert.NotEqual(Encoding.ASCII.GetBytes("Tank 3 level 72%"), cipher);
            // The 16 ASCII bytes of the input must come back as whole 8-byte blocks.
            Assert.Equal(0, cipher.Length % 8);
            Assert.Equal("Tank 3 level 72%", Encoding.ASCII.GetString(Decrypter(cipher, "operator").Decrypt()));
        }

        [Fact]
        public void TextOutsideAsciiComesBackWhole()
        {
            byte[] cipher = EncryptText("Kühlwasser 5 °C", "operator");
            // The text is decoded as UTF-8, so ü and ° must survive the round trip rather than be
            // lost as they would be to ASCII.
            Assert.Equal("Kühlwasser 5 °C", Encoding.UTF8.GetString(Decrypter(cipher, "operator").Decrypt()));
        }

        [Fact]
        public void WithNoDestinationFileTheResultIsStillReturned()
        {
            var encrypt = TrialNotice.Dismiss(() => new EncryptString());
            encrypt.Input = "Mixer 2 on";
            encrypt.Password = "operator";
            // Neither SaveToFile nor a destination file is set, yet Encrypt must still return the
            // bytes.
            byte[] cipher = encrypt.Encrypt();
            Assert.NotNull(cipher);
            var decrypt = TrialNotice.Dismiss(() => new DecryptData());
            decrypt.Data = cipher;
            decrypt.Password = "operator";
            Assert.Equal("Mixer 2 on", Encoding.ASCII.GetString(decrypt.Decrypt()));
        }

        [Fact]
        public void EncryptFileThenDecryptFileGivesTheFileBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                byte[] original = new byte[1000];
                // A fixed seed makes the 1000 bytes the same on every run.
                new Random(7).NextBytes(original);
                File.WriteAllBytes(Path.Combine(dir, "recipe.bin"), original);

                var encrypt = TrialNotice.Dismiss(() => new EncryptFile());
                encrypt.FileName = Path.Combine(dir, "recipe.bin");
                encrypt.DestinationFile = Path.Combine(dir, "recipe.enc");
                encrypt.Password = "line 4";
                encrypt.Encrypt();

                var decrypt = TrialNotice.Dismiss(() => new DecryptFile());
                decrypt.FileName = encrypt.DestinationFile;
                decrypt.DestinationFile = Path.Combine(dir, "recipe.out");
                decrypt.Password = "line 4";
                decrypt.Decrypt();

                // The encrypted file must differ from the plain bytes, and the decrypted file must
                // match them exactly.
                Assert.NotEqual(original, File.ReadAllBytes(encrypt.DestinationFile));
                Assert.Equal(original, File.ReadAllBytes(decrypt.DestinationFile));
            }
            finally
            {
                // This runs even when an assert fails, and removes the directory together with all
                // three files.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AWrongPasswordOrBrokenDataFailsInCryptDecrypt()
        {
            byte[] cipher = EncryptText("Valve 12 open", "operator");
            // The wrong password must fail inside CryptDecrypt, and the message must carry the
            // last error code.
            var wrong = Assert.Throws<SystemException>(() => Decrypter(cipher, "intruder").Decrypt());
            Assert.StartsWith("CryptDecrypt failed.", wrong.Message);
            Assert.Contains("Last error - 0x80090005", wrong.Message);

            // Three bytes are not a whole 8-byte block and must give a different error code.
            var cut = Assert.Throws<SystemException>(() => Decrypter(new byte[] { 1, 2, 3 }, "operator").Decrypt());
            Assert.Contains("Last error - 0x80090004", cut.Message);
        }

        [Fact]
        public void EmptyInputsAndMissingFilesGiveNull()
        {
            // Empty text, null data, a hash with no input and a file that does not exist each give
            // null rather than throwing.
            Assert.Null(EncryptText("", "operator"));
            Assert.Null(Decrypter(null, "operator").Decrypt());
            var hash = TrialNotice.Dismiss(() => new CreateStringHash());
            Assert.Null(hash.Hash());
            var encrypt = TrialNotice.Dismiss(() => new EncryptFile());
            encrypt.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".none");
            Assert.Null(encrypt.Encrypt());
        }

        [Fact]
        public void AProviderOtherThanTheBaseOneIsRefused()
        {
            var encrypt = TrialNotice.Dismiss(() => new EncryptString());
            encrypt.Input = "Pump 1";
            encrypt.SaveToFile = false;
            // A DSS provider type is refused at CryptAcquireContext, and so is an RSA full type
            // paired with an unknown provider name.
            encrypt.ProviderType = ProviderType.PROV_DSS;
            Assert.StartsWith("CryptAcquireContext failed.", Assert.Throws<SystemException>(() => encrypt.Encrypt()).Message);
            encrypt.ProviderType = ProviderType.PROV_RSA_FULL;
            encrypt.Provider = "Some Other Provider";
            Assert.StartsWith("CryptAcquireContext failed.", Assert.Throws<SystemException>(() => encrypt.Encrypt()).Message);
        }

        [Fact]
        public void CreateStringHashGivesTheMd5OfTheInput()
        {
            var hash = TrialNotice.Dismiss(() => new CreateStringHash());
            hash.Input = "Boiler pressure 4.2 bar";
            // For ASCII input the hash equals the MD5 of the ASCII bytes.
            Assert.Equal(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(hash.Input)), hash.Hash());
            hash.Input = "Zone ä";
            byte[] first = hash.Hash();
            hash.Input = "Zone ö";
            // Encoding.ASCII would turn both ä and ö into '?', so distinct hashes show that these
            // characters are hashed without that loss.
            Assert.NotEqual(first, hash.Hash());
        }

        [Fact]
        public void CreateFileHashGivesTheMd5OfTheFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                byte[] data = new byte[5000];
                new Random(3).NextBytes(data);
                File.WriteAllBytes(file, data);
                File.SetAttributes(file, FileAttributes.ReadOnly);
                var hash = TrialNotice.Dismiss(() => new CreateFileHash());
                hash.FileName = file;
                Assert.Equal(MD5.Create().ComputeHash(data), hash.Hash());
                Assert.True(File.GetAttributes(file).HasFlag(FileAttributes.ReadOnly));
            }
            finally
            {
                // The read-only flag is cleared first because File.Delete throws on a read-only
                // file.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }
    }
}
