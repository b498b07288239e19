// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (plain; see README): an int kept XOR-encrypted in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		// The key GetEncrypted/Decrypt share; each instance keeps its own random key in memory.
		private const int CryptoKey = 444444;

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

		public bool Equals(ObscuredInt other)
		{
			return Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
