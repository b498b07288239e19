// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredFloat (plain; see README): a float's bits kept XOR-encrypted in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredFloat
	{
		private const int CryptoKey = 0x1C4E6A;

		private int _key;
		private int _hidden;

		private ObscuredFloat(float value)
		{
			_key = Random.Shared.Next(1, int.MaxValue);
			_hidden = BitConverter.SingleToInt32Bits(value) ^ _key;
		}

		// A default instance (key 0, hidden 0) reads as 0.
		private float Value { get { return BitConverter.Int32BitsToSingle(_hidden ^ _key); } }

		public int GetEncrypted()
		{
			return BitConverter.SingleToInt32Bits(Value) ^ CryptoKey;
		}

		public static float Decrypt(int value)
		{
			return BitConverter.Int32BitsToSingle(value ^ CryptoKey);
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.Value;
		}
	}
}
