// Stand-in for Ultimate Mobile's SA.Common.Pattern.Singleton<T>: one component on a hidden object, made on first use.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _inst;

		public static T Instance {
			get {
				if (_inst == null) {
					GameObject go = new GameObject (typeof (T).Name);
					Object.DontDestroyOnLoad (go);
					_inst = go.AddComponent<T> ();
				}
				return _inst;
			}
		}
	}
}
