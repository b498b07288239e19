// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (plain; see README): an int kept XOR-encrypted in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		// The key GetEncrypted/Decrypt share; each instance keeps its own random key in memory.
		private const int CryptoKey = 0x2B3D5F;

		private int _key;
		private int _hidden;

		private ObscuredInt(int value)
		{
			_key = Random.Shared.Next(1, int.MaxValue);
			_hidden = value ^ _key;
		}

		// A default instance (key 0, hidden 0) reads as 0.
		private int Value { get { return _hidden ^ _key; } }

		public int GetEncrypted()
		{
			return Value ^ CryptoKey;
		}

		public static int Decrypt(int value)
		{
			return value ^ CryptoKey;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.Value;
		}
	}
}
