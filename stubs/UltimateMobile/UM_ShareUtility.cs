// Stand-in for Ultimate Mobile's UM_ShareUtility: prints what would be shared.
using UnityEngine;

public static class UM_ShareUtility
{
	static string Image (Texture2D _texture)
	{
		return _texture != null ? _texture.width + "x" + _texture.height + " image" : "no image";
	}

	/// <summary>
	/// This only logs and opens nothing, where Ultimate Mobile shows the platform's share dialog.
	/// </summary>
	public static void ShareMedia (string _caption, string _message, Texture2D _texture)
	{
		Debug.Log ("[Share] " + _caption + " / " + _message + " / " + Image (_texture));
	}

	public static void TwitterShare (string _status, Texture2D _texture)
	{
		Debug.Log ("[Share Twitter] " + _status + " / " + Image (_texture));
	}

	public static void FacebookShare (string _message, Texture2D _texture)
	{
		Debug.Log ("[Share Facebook] " + _message + " / " + Image (_texture));
	}
}
