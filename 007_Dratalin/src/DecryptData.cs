/*
 * Decrypts an in-memory byte array and can also write the result to a file. Crypto.Decrypt works
 * on a copy of Data and derives an RC2 key from the MD5 of the password's ASCII bytes, so
 * decryption needs the same Password, Provider and ProviderType that were used to encrypt.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Dratalin
{
	public class DecryptData : System.ComponentModel.Component
	{
		private byte[] m_Data;
		private string m_Password = "";
		private string m_Provider = "Microsoft Base Cryptographic Provider v1.0";
		private ProviderType m_ProviderType = ProviderType.PROV_RSA_FULL;
		private string m_DestinationFile = "";
		private bool m_SaveToFile = true;

		public DecryptData()
		{
			MessageBox.Show( "Thank you for trying Dratalin Software, LLC Crypto controls" );
		}

		public byte[] Data
		{
			get { return m_Data; }
			set { m_Data = value; }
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

		public byte[] Decrypt()
		{
			if (m_Data == null)
				return null;

			byte[] ret = Crypto.Decrypt(m_Password, m_Data, m_Provider, (uint)m_ProviderType);
			// Writing happens only when decryption returned data, SaveToFile is true and
			// DestinationFile is set; with the defaults (true and empty) nothing is written.
			// FileMode.Create replaces any existing file.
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
