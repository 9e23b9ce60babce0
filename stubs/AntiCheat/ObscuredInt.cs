// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: a plain int, nothing encoded.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int _value;

		public static implicit operator ObscuredInt (int _v) { return new ObscuredInt { _value = _v }; }
		public static implicit operator int (ObscuredInt _o) { return _o._value; }
		public static ObscuredInt operator -- (ObscuredInt _o) { return _o._value - 1; }
		public override string ToString () { return _value.ToString (); }
	}
}
