// The scenes of this part, built in code (written in its own issue).
namespace Host
{
	public static class House
	{
		public static void Register () { }
		public static void Load () { }	}
}
