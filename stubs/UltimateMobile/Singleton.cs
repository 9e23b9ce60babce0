// Stand-in for Ultimate Mobile's SA.Common.Pattern.Singleton<T>: one component on a hidden object, made on first use.
using UnityEngine;
using UnityEngine.StandIn;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _inst;

		public static T Instance { get { return Engine.Runner (ref _inst, typeof (T).Name); } }
	}
}
