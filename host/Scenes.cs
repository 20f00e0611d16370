// The scenes of the build, by build index: each builder makes what the scene file would hold
// (see README). A build index with no builder yet loads an empty scene that says so.
using Stubs;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(0, Scene0.Build);
		}
	}
}
