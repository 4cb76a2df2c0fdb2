/*
 * Builds a Crypto page with a text box, a password box, a button and a result label. One handler
 * copies the text and password into the encrypt, decrypt and hash objects, encrypts, hands the
 * cipher bytes to the decryptor, and shows the cipher as hex, the decrypted bytes as UTF-8 text
 * and the hash as hex. The handler also runs once at the end, so the label is filled before any
 * click.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dratalin;

namespace Example
{
    partial class MainForm
    {
        /// <summary>007: encrypts the text with the password, decrypts it back and hashes it.</summary>
        partial void AddCrypto()
        {
            var encrypt = new EncryptString { SaveToFile = false };
            var decrypt = new DecryptData { SaveToFile = false };
            var hash = new CreateStringHash();

            var page = new Panel { Size = new Size(460, 120) };
            var input = new TextBox { Text = "Pump 2 running", Bounds = new Rectangle(0, 0, 220, 20) };
            var password = new TextBox { Text = "operator", Bounds = new Rectangle(230, 0, 120, 20) };
            var run = new Button { Text = "Encrypt", Bounds = new Rectangle(360, 0, 90, 22) };
            var result = new Label { Bounds = new Rectangle(0, 30, 460, 90) };
            EventHandler go = (s, e) =>
            {
                encrypt.Input = hash.Input = input.Text;
                encrypt.Password = decrypt.Password = password.Text;
                byte[] cipher = encrypt.Encrypt();
                decrypt.Data = cipher;
                byte[] plain = decrypt.Decrypt();
                // A null result from any step shows as an empty entry instead of stopping the
                // handler, because BitConverter.ToString and GetString would throw on null.
                result.Text = "Encrypted: " + BitConverter.ToString(cipher ?? new byte[0])
                    + "\nDecrypted: " + (plain == null ? "" : Encoding.UTF8.GetString(plain))
                    + "\nMD5: " + BitConverter.ToString(hash.Hash() ?? new byte[0]);
            };
            run.Click += go;
            page.Controls.AddRange(new Control[] { input, password, run, result });
            Show("Crypto", page);
            go(run, EventArgs.Empty);
        }
    }
}
