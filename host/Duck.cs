// The scenes of this part, built in code (written in its own issue).
namespace Host
{
	public static class Duck
	{
		public static void RegisterGame () { }
		public static void Register () { }
		public static void Load () { }
	}
}
