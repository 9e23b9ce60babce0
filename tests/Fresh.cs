// Test helper: each test starts with its own empty save folder and a reset engine; tests run one at a time.
using System;
using System.IO;
using System.Reflection;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	public abstract class Fresh : IDisposable
	{
		protected readonly string SaveDir = Path.Combine (Path.GetTempPath (), "house-test-" + Guid.NewGuid ().ToString ("N"));
		protected readonly Host.Shell shell = new Host.Shell ();

		protected Fresh ()
		{
			Directory.CreateDirectory (SaveDir);
			Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", SaveDir);
			Engine.Reset ();
			typeof (Data.SavedData).GetField ("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		}

		// the text shown at that path
		protected static string Label (string _path) { return Host.Shell.Find<UnityEngine.UI.Text> (_path).text; }

		public void Dispose () { try { Directory.Delete (SaveDir, true); } catch (IOException) { } }
	}
}
