/*
 * Holds two strings as an unordered pair. Both CompareTo overloads accept either order, so Equals
 * and the summed GetHashCode treat (x, y) and (y, x) as the same key.
 */
using UnityEngine;

public class BombPair {
	public string a;
	public string b;
	public BombPair(string pa, string pb) {
		a = pa; b = pb;
	}
	public override bool Equals (object obj)
	{
		BombPair pair = obj as BombPair;
		return pair != null && CompareTo (pair);
	}
	public override int GetHashCode ()
	{
		return a.GetHashCode () + b.GetHashCode ();
	}
	public bool CompareTo(BombPair pair) {
		bool c = false;
		c = c || (pair.a == this.a && pair.b == this.b);
		c = c || (pair.a == this.b && pair.b == this.a);
		return c;
	}
	public bool CompareTo(string pa, string pb) {
		bool c = false;
		c = c || ( pa == this.a && pb == this.b);
		c = c || ( pa == this.b && pb == this.a);
		return c;
	}
}
