// Stand-in for Unity's UnityEngine.Analytics.Analytics: prints each event it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent (string _name, IDictionary<string, object> _data)
		{
			Debug.Log ("[Analytics] " + _name + " {" + string.Join (", ", _data.Select (kv => kv.Key + "=" + kv.Value)) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
