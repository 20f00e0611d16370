// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's builders (see
// Stubs.Engine); a load requested by the game happens at the end of the frame.
using System;
using Stubs;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get { return "Scene" + buildIndex; } }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveScene }; }

		internal static void RaiseLoaded(int index)
		{
			Action<Scene, LoadSceneMode> h = sceneLoaded;
			if (h == null) return;
			foreach (Action<Scene, LoadSceneMode> a in h.GetInvocationList())
			{
				try { a(new Scene { buildIndex = index }, LoadSceneMode.Single); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void Reset() { sceneLoaded = null; }
	}
}
