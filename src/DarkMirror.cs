using System.IO;
using System.Text;
using System.Security.Cryptography;
using MCSystem.Security.Cryptography;

/// <summary>
/// DarkMirror AES-256 encryption tool for the coinslot client. Handles XML images to/from their binary form.
/// </summary>
public class DarkMirror
{
	private MCSystem.Security.Cryptography.AesCryptoServiceProvider _aesCryptoServiceProvider = new MCSystem.Security.Cryptography.AesCryptoServiceProvider();
	
	
	public DarkMirror(string keyString, string saltString, string initialisationVectorString)
	{
		
		// The AES key is derived from the password and salt with PBKDF2. The same three strings
		// must be used to read data written earlier.
		var keyDerivationFunction = new Rfc2898DeriveBytes(keyString, ASCIIEncoding.ASCII.GetBytes(saltString));
		// KeySize is in bits, so dividing by 8 gives the key length in bytes, for example 256 / 8
		// = 32.
		_aesCryptoServiceProvider.Key = keyDerivationFunction.GetBytes(_aesCryptoServiceProvider.KeySize / 8);
		// The IV must encode to exactly the cipher block size, 16 ASCII bytes for AES.
		_aesCryptoServiceProvider.IV  = ASCIIEncoding.ASCII.GetBytes(initialisationVectorString);
	}

	
	/// <summary>
	/// This encrypts the text and returns the ciphertext with padding included.
	/// </summary>
	public byte[] Reflect(string image)
	{
		var encryptor = _aesCryptoServiceProvider.CreateEncryptor(_aesCryptoServiceProvider.Key, _aesCryptoServiceProvider.IV);

		MemoryStream msMemoryStreamForEncryption = new MemoryStream();
		
		CryptoStream csCryptoStreamForEncryption = new CryptoStream(msMemoryStreamForEncryption, encryptor, CryptoStreamMode.Write);

		StreamWriter swStreamWriter = new StreamWriter(csCryptoStreamForEncryption);
		
		// Encrypt
		swStreamWriter.Write(image);

		// Closing the writer also flushes the final padded block through the CryptoStream. Reading
		// the buffer before this would lose the tail.
		swStreamWriter.Close();

		///Return encrypted image bytes
		return msMemoryStreamForEncryption.ToArray();
	}


	public string Deflect( byte[] image )
	{
		///Create decryptor
		ICryptoTransform decryptor =  _aesCryptoServiceProvider.CreateDecryptor (_aesCryptoServiceProvider.Key, _aesCryptoServiceProvider.IV);
	
		///Create memory stream from coinslot image
		MemoryStream msMemoryStreamForDecryption = new MemoryStream(image);
	
		///Create crypto stream from decryptor and stream
		CryptoStream csCryptoStreamForDecryption = new CryptoStream (msMemoryStreamForDecryption, decryptor, CryptoStreamMode.Read);

		///Read from crypto stream
		StreamReader sStreamReader =  new StreamReader (csCryptoStreamForDecryption);
		
		// A wrong key, IV or damaged data throws a CryptographicException here.
		string returnImage = sStreamReader.ReadToEnd ();

		sStreamReader.Close();
		
		///Return XML image
		return returnImage;
	}
}
