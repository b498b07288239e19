// Stand-in for the MCSystem AES provider: hands the work to .NET's own System.Security.Cryptography.Aes.
using System.Security.Cryptography;

namespace MCSystem.Security.Cryptography
{
	public sealed class AesCryptoServiceProvider
	{
		readonly Aes _aes = Aes.Create();

		public byte[] Key { get { return _aes.Key; } set { _aes.Key = value; } }
		public byte[] IV { get { return _aes.IV; } set { _aes.IV = value; } }
		public int KeySize { get { return _aes.KeySize; } }

		public ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return _aes.CreateEncryptor(rgbKey, rgbIV);
		}

		public ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return _aes.CreateDecryptor(rgbKey, rgbIV);
		}
	}
}
