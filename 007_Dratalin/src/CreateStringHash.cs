/*
 * Computes an MD5 digest of a string's UTF-8 bytes through Crypto.CreateHash, using the provider
 * name and type held in the properties at the moment Hash is called.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Dratalin
{
	public class CreateStringHash : System.ComponentModel.Component
	{
		private string m_Input = "";
		private string m_Password = "";
		private string m_Provider = "Microsoft Base Cryptographic Provider v1.0";
		private ProviderType m_ProviderType = ProviderType.PROV_RSA_FULL;

		public CreateStringHash()
		{
			MessageBox.Show( "Thank you for trying Dratalin Software, LLC Crypto controls" );
		}

		public string Input
		{
			get { return m_Input; }
			set { m_Input = value; }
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
			// An empty Input returns null without acquiring a provider context; any other text,
			// for example "abc", becomes its three UTF-8 bytes and yields a 16-byte MD5 digest.
			if (m_Input == "")
				return null;

			UTF8Encoding encoding = new UTF8Encoding();
			byte[] data = encoding.GetBytes(m_Input);
			return Crypto.CreateHash(m_Password, data, m_Provider, (uint)m_ProviderType);
		}
	}
}
