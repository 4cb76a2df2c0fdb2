/*
 * Computes an MD5 digest of a whole file through the CryptoAPI wrapper in Crypto. The properties
 * only store settings; Hash reads them when it is called, loads the file into memory and hands the
 * bytes, provider name and provider type to Crypto.CreateHash.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Dratalin
{
	public class CreateFileHash : System.ComponentModel.Component
	{
		private string m_FileName = "";
		private string m_Password = "";
		private string m_Provider = "Microsoft Base Cryptographic Provider v1.0";
		private ProviderType m_ProviderType = ProviderType.PROV_RSA_FULL;

		/// <summary>
		/// Every construction shows a blocking message box.
		/// </summary>
		public CreateFileHash()
		{
			MessageBox.Show( "Thank you for trying Dratalin Software, LLC Crypto controls" );
		}

		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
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

		public byte[] Hash()
		{
			// A missing file gives null instead of an exception, while CryptoAPI failures throw
			// SystemException from Crypto.
			if (!File.Exists( m_FileName ) )
				return null;

			// The file is only read, so it is opened for reading and its attributes stay as they are.
			byte[] data;
			using (FileStream fs = new FileStream( m_FileName, System.IO.FileMode.Open, FileAccess.Read ))
			{
				if ( fs == null )
					return null;
				data = new byte[(int)fs.Length];
				fs.Read( data, 0, (int)fs.Length );
			}

			return Crypto.CreateHash(m_Password, data, m_Provider, (uint)m_ProviderType);
		}
	}
}
