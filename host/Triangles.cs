// The scenes of this part, built in code (written in its own issue).
namespace Host
{
	public static class Triangles
	{
		public static void Register () { }
	}
}
