// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredString (plain; see README): a string kept XOR-encrypted in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public sealed class ObscuredString
	{
		// The key GetEncrypted/EncryptDecrypt share; each instance keeps its own random key in memory.
		private const string CryptoKey = "Duel";

		private string _key;
		private string _hidden;

		private ObscuredString(string value)
		{
			_key = Random.Shared.Next(1, 0xFFFF).ToString("X4");
			_hidden = Xor(value, _key);
		}

		private string Value { get { return Xor(_hidden, _key); } }

		private static string Xor(string value, string key)
		{
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ key[i % key.Length]);
			}
			return new string(chars);
		}

		public string GetEncrypted()
		{
			return EncryptDecrypt(Value);
		}

		public static string EncryptDecrypt(string value)
		{
			return value == null ? null : Xor(value, CryptoKey);
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return value == null ? null : value.Value;
		}
	}
}
