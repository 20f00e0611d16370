// The scenes of the build, by build index: each builder makes what the scene file would hold
// (see README).
using Stubs;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(0, Scene0.Build);
			Engine.RegisterScene(1, Scene1.Build);
			Engine.RegisterScene(2, Scene2.Build);
			Engine.RegisterScene(3, Scene3.Build);
			Engine.RegisterScene(5, Scene3.Build);
			Engine.RegisterScene(4, Scene2.Build);
			// The end of an online return leg: nothing in the game's code belongs to this scene.
			Engine.RegisterScene(6, () => new UnityEngine.GameObject("UI Root"));
		}
	}
}
