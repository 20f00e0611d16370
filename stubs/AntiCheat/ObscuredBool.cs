// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool): a bool kept as is, no encryption.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		/// <summary>
		/// Unlike the toolkit's type, no decoy copy is kept, so ObscuredCheatingDetector never
		/// reports this value.
		/// </summary>
		bool hiddenValue;

		ObscuredBool(bool value) { hiddenValue = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.hiddenValue; }

		public bool Equals(ObscuredBool other) { return hiddenValue == other.hiddenValue; }
		public override bool Equals(object obj) { return obj is ObscuredBool o ? Equals(o) : obj is bool b && b == hiddenValue; }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public override string ToString() { return hiddenValue.ToString(); }
	}
}
