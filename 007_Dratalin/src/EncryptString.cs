/*
 * Encrypts a string's UTF-8 bytes with a key derived from Password and can also save the
 * ciphertext to a file. Encrypt converts Input, calls Crypto.Encrypt with the stored provider name
 * and provider type, and returns the encrypted bytes. DecryptData with the same settings, followed
 * by a UTF-8 decode, reverses it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Dratalin
{
	public class EncryptString : System.ComponentModel.Component
	{
		private string m_Input = "";
		private string m_Password = "";
		private string m_Provider = "Microsoft Base Cryptographic Provider v1.0";
		private ProviderType m_ProviderType = ProviderType.PROV_RSA_FULL;
		private string m_DestinationFile = "";
		private bool m_SaveToFile = true;

		public EncryptString()
		{
			MessageBox.Show( "Thank you for trying Dratalin Software, LLC Crypto controls" );
		}

		public string Input
		{
			get { return m_Input; }
			set { m_Input = value; }
		}

		public string DestinationFile
		{
			get { return m_DestinationFile; }
			set { m_DestinationFile = value; }
		}

		public string Password
		{
			get { return m_Password; }
			set { m_Password = value; }
		}

		public string Provider
		{
			get { return m_Provider; }
			set { m_Provider = value; }
		}
		public ProviderType ProviderType
		{
			get { return m_ProviderType; }
			set { m_ProviderType = value; }
		}

		public bool SaveToFile
		{
			get { return m_SaveToFile; }
			set { m_SaveToFile = value; }
		}

		public byte[] Encrypt()
		{
			// An empty Input returns null before any provider context is acquired.
			if (m_Input == "")
			return null;

			UTF8Encoding encoding = new UTF8Encoding();
			byte[] data = encoding.GetBytes(m_Input);
			byte[] ret = Crypto.Encrypt(m_Password, data, m_Provider, (uint)m_ProviderType);
			// The file is written only when SaveToFile is true and DestinationFile is non-empty,
			// and FileMode.Create overwrites any existing file.
			if (ret != null && m_SaveToFile == true && m_DestinationFile != "" )
			{
				FileStream fs = new FileStream( m_DestinationFile, FileMode.Create );
				if ( fs == null )
					return ret;
				fs.Write( ret, 0, ret.Length );
				fs.Close();
			}
			return ret;
		}
	}
}
