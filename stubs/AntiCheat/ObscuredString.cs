// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredString): a string kept as is, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly string hiddenValue;

		ObscuredString(string value) { hiddenValue = value; }

		/// <summary>A null string gives a null ObscuredString, and back.</summary>
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.hiddenValue; }

		public bool Equals(ObscuredString other) { return !ReferenceEquals(other, null) && hiddenValue == other.hiddenValue; }
		public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : obj is string s && s == hiddenValue; }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public override string ToString() { return hiddenValue; }
	}
}
