using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Dratalin
{
	/// <summary>
	/// Provides basic encryption/decryption services.
	///
	/// This static class uses the algorithm supplied by the Microsoft CryptoAPI
	/// which is a common mechanism to exchange encrypted data between unmanaged
	/// C/C++ applications and managed applications such as C#.
	/// </summary>
	internal class Crypto
	{
		private Crypto()
		{
		}

		/// <summary>
		/// Encrypts a blob of binary data.
		/// </summary>
		/// <param name="passphrase">The passphrase used to generate the crypto key.</param>
		/// <param name="data">Data to encrypt.</param>
		/// <param name="provider">Cryptographic provider name, set to null for the default provider.</param>
		/// <param name="type">The provider type to use.</param>
		/// <returns>Returns encrypted data.</returns>
		static public byte[] Encrypt(string passphrase, byte[] data, string provider, uint type)
		{
			byte[] encryptedData = null;

			IntPtr hProv   = IntPtr.Zero;
			IntPtr hCryptKey = IntPtr.Zero;

			try
			{
				if (!CryptoApi.CryptAcquireContext(ref hProv, null, provider, type, CryptoApi.CRYPT_VERIFYCONTEXT))
					Failed("CryptAcquireContext");
				
				// creates a crypto key based on a given
				// provider handle (hProv) and a passphrase.
				hCryptKey = GetCryptoKey(hProv, passphrase);

				uint iByteCount	= (uint)data.Length;
				uint iBufSize 	= (uint)data.Length;

				// Get encryption buffer data length
				if (!CryptoApi.CryptEncrypt(hCryptKey, IntPtr.Zero, 
									   true, 
									   0, 
									   null,
									   ref iByteCount,	// dwDataLen returns encrypted result length.
									   iBufSize		    // dwBufLen size of pbData to store enrcypted flagged as an input param
									  ))
					Failed("CryptEncrypt");

				// Allocate array from dwDataLen after call to
				// CryptEncrypt
				encryptedData = new byte[iByteCount];

				System.Buffer.BlockCopy(data, 0, encryptedData, 0, data.Length);

				iByteCount	= (uint)data.Length;			// Size of plain text
				iBufSize	= (uint)encryptedData.Length;	// Size of result

				// Encrypt 'encryptedData' in place.
				if (!CryptoApi.CryptEncrypt(hCryptKey, IntPtr.Zero, true, 0, encryptedData, ref iByteCount, iBufSize))
					Failed("CryptEncrypt");
			}
			finally
			{
				if (hCryptKey != IntPtr.Zero)
					CryptoApi.CryptDestroyKey(hCryptKey);

				if (hProv != IntPtr.Zero)
					CryptoApi.CryptReleaseContext(hProv, 0);
			}
			return encryptedData;
		}

		/// <summary>
		/// Decrypts a blob of encrypted binary data into it's plain text format.
		/// </summary>
		/// <param name="passphrase">The passphrase used to generate the crypto key.</param>
		/// <param name="data">Encrypted data.</param>
		/// <param name="provider">Cryptographic provider name, set to null for the default provider.</param>
		/// <param name="type">The provider type to use.</param>
		/// <returns>Returns unencrypted data.</returns>
		static public byte[] Decrypt(string passphrase, byte[] data, string provider, uint type)
		{
			byte[] encryptedData = data.Clone() as byte[];
			byte[] decryptedData = null;

			IntPtr hProv = IntPtr.Zero;
			IntPtr hCryptKey = IntPtr.Zero;

			try
			{
				if (!CryptoApi.CryptAcquireContext(ref hProv, null, provider, type, CryptoApi.CRYPT_VERIFYCONTEXT))
					Failed("CryptAcquireContext");

				hCryptKey = GetCryptoKey(hProv, passphrase);

				uint iEncSize = (uint)encryptedData.Length;

				if (!CryptoApi.CryptDecrypt(hCryptKey, IntPtr.Zero, true, 0, encryptedData, ref iEncSize))
					Failed("CryptDecrypt");

				decryptedData = new byte[iEncSize];
				System.Buffer.BlockCopy(encryptedData, 0, decryptedData, 0, (int)iEncSize);
			}
			finally
			{
				if (hCryptKey != IntPtr.Zero)
					CryptoApi.CryptDestroyKey(hCryptKey);

				if (hProv != IntPtr.Zero)
					CryptoApi.CryptReleaseContext(hProv, 0);
			}

			return decryptedData;
		}

		// Create a crypto key based on a supplied hProv and a passphrase.
		static private IntPtr GetCryptoKey(IntPtr hProv, string passphrase)
		{
			IntPtr hHash	= IntPtr.Zero;
			IntPtr hcryptKey = IntPtr.Zero;

			try
			{
				if (!CryptoApi.CryptCreateHash(hProv, CryptoApi.CALG_MD5, IntPtr.Zero, 0, ref hHash))
					Failed("CryptCreateHash"); 

				byte[] buffer = Encoding.ASCII.GetBytes(passphrase);

				if (!CryptoApi.CryptHashData(hHash, buffer, (uint)buffer.Length, 0))
					Failed("CryptHashData");

				if (!CryptoApi.CryptDeriveKey(hProv, CryptoApi.CALG_RC2, hHash, CryptoApi.CRYPT_EXPORTABLE, ref hcryptKey))
					Failed("CryptDeriveKey");

			}
			finally
			{
				if (hHash != IntPtr.Zero)
					CryptoApi.CryptDestroyHash(hHash);
			}
			return hcryptKey;
		}

		static public byte[] CreateHash(string passphrase, byte[] data, string provider, uint type)
		{
			byte[]	hashValue	= null;
			IntPtr	hProv   = IntPtr.Zero;

			try
			{
				if (!CryptoApi.CryptAcquireContext(ref hProv, null, provider, type, CryptoApi.CRYPT_VERIFYCONTEXT))
					Failed("CryptAcquireContext");
				
				hashValue = CreateHash(hProv, data);
			}
			finally
			{
				if (hProv != IntPtr.Zero)
					CryptoApi.CryptReleaseContext(hProv, 0);
			}

			return hashValue;
		}

		static private byte[] CreateHash(IntPtr hProv, byte[] data)
		{
			IntPtr	hHash	= IntPtr.Zero;
			byte[]	hashValue = null;

			try
			{
				if (!CryptoApi.CryptCreateHash(hProv, CryptoApi.CALG_MD5, IntPtr.Zero, 0, ref hHash))
					Failed("CryptCreateHash");

				if (!CryptoApi.CryptHashData(hHash, data, (uint)data.Length, 0))
					Failed("CryptHashData");

				uint	dataSize = 0;
				uint	iSize	 = 4;
				byte[]	hashSizeBuffer	 = new byte[4];

				// Retrieve the length of the actual hash.
				if (!CryptoApi.CryptGetHashParam(hHash, CryptoApi.HP_HASHSIZE, hashSizeBuffer, ref iSize, 0))
					Failed("CryptGetHashParam");

				hashValue = new byte[hashSizeBuffer[0]];
				dataSize = hashSizeBuffer[0];

				// Retrieve the actual hash.
				if (!CryptoApi.CryptGetHashParam(hHash, CryptoApi.HP_HASHVAL, hashValue, ref dataSize, 0))
					Failed("CryptGetHashParam");
			}
			finally
			{
				if (hHash != IntPtr.Zero)
					CryptoApi.CryptDestroyHash(hHash);
			}

			return hashValue;
		}

		static private void Failed(string command)
		{
			uint iError = CryptoApi.GetLastError();
			StringBuilder sb = new StringBuilder(2048);

			try
			{
				// Retrieve system formatted message.
				IntPtr lpBuffer = IntPtr.Zero;

				uint dw = CryptoApi.FormatMessage(	CryptoApi.FORMAT_MESSAGE_IGNORE_INSERTS | 
													CryptoApi.FORMAT_MESSAGE_FROM_SYSTEM |
													CryptoApi.FORMAT_MESSAGE_ALLOCATE_BUFFER, 
													IntPtr.Zero, 
													iError, 
													0, 
													ref lpBuffer, 
													0,
													IntPtr.Zero
													);
				if (dw == 0)
				{
					// No system message for this error: the failure is still thrown below.
					Marshal.GetLastWin32Error();
					sb.Append("N/A.");
				}
				else
				{
					// Get string pointer to passed to StringBuilder.
					sb.Append(Marshal.PtrToStringUni(lpBuffer));
					lpBuffer = CryptoApi.LocalFree(lpBuffer);
				}
			}
			catch(Exception)
			{
				sb.Append("N/A.");
			}

			throw new System.SystemException(string.Format("{0} failed.\r\nLast error - 0x{1:x}.\r\nError message - {2}", command, iError, sb.ToString()));
		}

		/// <summary>
		/// Provides all of the raw unmanaged low-level access and structures from the Microsoft CryptoAPI
		/// set which is publicly documented on Microsoft's CryptoAPI reference site.
		/// </summary>
		internal class CryptoApi
		{
			#region Container constants

			public const string	MS_DEF_PROV					= "Microsoft Base Cryptographic Provider v1.0";

			public const uint PROV_RSA_FULL			= 1;
			#endregion

			#region Dynamic-Link Libraries to load
			// Windows CE core library holding the CryptoAPI functions.
			private const string CryptDll = "coredll.dll";

			// Windows CE core library holding the kernel functions.
			private const string KernelDll = "coredll.dll";
			#endregion

			#region Imported functions
			// Acquires a handle to a particular 
			// key container within a particular 
			// cryptographic service provider (CSP). 
			//
			// BOOL WINAPI CryptAcquireContext(
			// __out HCRYPTPROV* phProv,					// Address where the handle of the selected CSP is returned.
			// __in_opt LPCTSTR pszContainer,				// Null-terminated character string that identifies the key container.
			// __in_opt LPCTSTR pszProvider,				// Null-terminated character string that identifies the CSP to use.
			// __in DWORD dwProvType,						// Type of CSP to acquire.
			// __in DWORD dwFlags );						// Flag values.

			[DllImport(CryptDll, EntryPoint = "CryptAcquireContext")]
			public static extern bool CryptAcquireContext(
				ref IntPtr phProv, 
				string pszContainer, 
				string pszProvider, 
				uint dwProvType, 
				uint dwFlags);

			// We need to release the context once we are done with it.	
			//
			// BOOL WINAPI CryptReleaseContext(
			// __in HCRYPTPROV hProv,						// Handle of a CSP.
			// __in DWORD dwFlags );						// Flag values.

			[DllImport(CryptDll, EntryPoint = "CryptReleaseContext")]
			public static extern bool CryptReleaseContext(
				IntPtr hProv, 
				uint dwFlags);

			[DllImport(CryptDll, EntryPoint = "CryptDeriveKey")]
			public static extern bool CryptDeriveKey(
				IntPtr hProv, 
				uint Algid, 
				IntPtr hBaseData, 
				uint dwFlags, 
				ref IntPtr phKey);

			[DllImport(CryptDll, EntryPoint = "CryptCreateHash")]
			public static extern bool CryptCreateHash(
				IntPtr hProv, 
				uint Algid, 
				IntPtr hKey, 
				uint dwFlags, 
				ref IntPtr phHash);

			// BOOL WINAPI CryptHashData(
			//  __in HCRYPTHASH hHash,						// Handle to CryptCreateHash - handle shouldn't be IntPtr.Zero
			//  __in BYTE *pbData,							// pbData to hash
			//  __in DWORD dwDataLen,						// Size of pbData
			//  __in DWORD dwFlags							// Flags - usually 0
			// );

			[DllImport(CryptDll, EntryPoint = "CryptHashData")]
			public static extern bool CryptHashData(
				IntPtr hHash, 
				byte[] pbData, 
				uint dwDataLen, 
				uint dwFlags);

			// BOOL WINAPI CryptEncrypt(
			// __in HCRYPTKEY hKey,							// Handle to the encryption key - handle shouldn't be IntPtr.Zero
			// __in HCRYPTHASH hHash,						// Handle to the hash object - if you are not hashing pbData set to IntPtr.Zero
			// __in BOOL Final,								// If all plaintext is being encrypted this argument should be TRUE
			// __in DWORD dwFlags,							// Flags - usually 0
			// __inout BYTE *pbData,						// pbData to encrypt
			// __inout DWORD *pdwDataLen,					// Size of pbdata
			// __in DWORD dwBufLen							// Size of pbData to store encrypted information.
			// ); 

			[DllImport(CryptDll, EntryPoint = "CryptEncrypt")]
			public static extern bool CryptEncrypt(
				IntPtr hKey, 
				IntPtr hHash,
				bool Final, 
				uint dwFlags, 
				byte[] pbData, 
				ref uint pdwDataLen, 
				uint dwBufLen);

			[DllImport(CryptDll, EntryPoint = "CryptDecrypt")]
			public static extern bool CryptDecrypt(
				IntPtr hKey, 
				IntPtr hHash, 
				bool Final, 
				uint dwFlags, 
				byte[] pbData, 
				ref uint pdwDataLen);

			[DllImport(CryptDll, EntryPoint = "CryptGetHashParam")]
			public static extern bool CryptGetHashParam(
				IntPtr hHash, 
				uint dwParam, 
				byte[] pbData, 
				ref uint pdwDataLen, 
				uint dwFlags);

			[DllImport(CryptDll, EntryPoint = "CryptDestroyHash")]
			public static extern bool CryptDestroyHash(IntPtr hHash);

			[DllImport(CryptDll, EntryPoint = "CryptDestroyKey")]
			public static extern bool CryptDestroyKey(IntPtr hKey);		

			[DllImport(KernelDll, EntryPoint = "GetLastError")]
			public static extern uint GetLastError();
	
			[DllImport(KernelDll, EntryPoint = "FormatMessage", SetLastError=true)]
			public static extern uint FormatMessage(
				uint dwFlags, 
				IntPtr lpSource, 
				uint dwMessageId, 
				uint dwLanguageId, 
				ref IntPtr lpBuffer, 
				uint nSize, 
				IntPtr pArguments);

			[DllImport(KernelDll, EntryPoint = "LocalFree", SetLastError=true)]
			public static extern IntPtr LocalFree(IntPtr hMem);

			#endregion

			#region CryptoApi CALG_TYPES

			// CALG_MD5 is defined as (ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5)
			// ALG_CLASS_HASH	= 4 << 13		== 0x8000
			// ALG_TYPE_ANY		= 0 << 9		== 0x0000
			// ALG_SID_MD5		= 3				== 0x0003
			// CALG_MD5			= (0x8000  | 0x0000 | 0x0003) == 0x8003 == 32771

			private const uint ALG_CLASS_HASH = 4 << 13;
			private const uint ALG_TYPE_ANY = 0 << 9;
			private const uint ALG_CLASS_DATA_ENCRYPT = 3 << 13;
			private const uint ALG_TYPE_STREAM = 1 << 11;
			private const uint ALG_TYPE_BLOCK = 3 << 9;
			private const uint ALG_SID_DES = 1;
			private const uint ALG_SID_RC4 = ALG_SID_DES;

			private const uint ALG_SID_RC2 = 2;
			private const uint ALG_SID_MD5 = 3;

			//MD5
			public static readonly uint CALG_MD5 = (ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5);
			//DES
			public static readonly uint CALG_DES = (ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_DES);
			//RC2
			public static readonly uint CALG_RC2 = (ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_RC2);
			//RC4
			public static readonly uint CALG_RC4 = (ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_STREAM | ALG_SID_RC4);

			#endregion

			#region CryptAcquireContext

			//  CRYPT_VERIFYCONTEXT				= 0xF0000000
			//  CRYPT_NEWKEYSET					= 0x00000008
			//  CRYPT_DELETEKEYSET				= 0x00000010
			//  CRYPT_MACHINE_KEYSET			= 0x00000020
			//  CRYPT_SILENT					= 0x00000040
			//  CRYPT_DEFAULT_CONTAINER_OPTIONAL= 0x00000080

			public const uint CRYPT_VERIFYCONTEXT	= 0xF0000000;
			public const uint CRYPT_EXPORTABLE		= 0x00000001;

			// End of CryptAcquireContext

			// Begin CryptGetHashParam
			// Handle is to a hash object. dwParam could be one of the following constants.

			//	HP_ALGID = 0x0001
			//	HP_HASHSIZE = 0x0004
			//	HP_HASHVAL = 0x0002

			public const uint HP_HASHVAL	= 0x0002;
			public const uint HP_HASHSIZE	= 0x0004;

			// End of CryptGetHashParam
			#endregion

			#region FormatMessage constants

			public const uint FORMAT_MESSAGE_ALLOCATE_BUFFER	= 0x00000100;
			public const uint FORMAT_MESSAGE_IGNORE_INSERTS		= 0x00000200;
			public const uint FORMAT_MESSAGE_FROM_SYSTEM		= 0x00001000;

			#endregion
		}
	}
}
