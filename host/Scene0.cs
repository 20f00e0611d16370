// Scene 0, boot: the objects kept for the whole run, as the scene file would hold them.
using UnityEngine;

namespace Host
{
	public static class Scene0
	{
		public static void Build()
		{
			GameObject manager = Kept("Manager");
			manager.AddComponent<CargarBBDD>();
			manager.AddComponent<Manager>();
			manager.AddComponent<Google_Play_Games_Manager>();

			GameObject plugins = Kept("PluginsManager");
			plugins.AddComponent<PluginsManager>().fbManager = plugins.AddComponent<FacebookManager>();

			Kept("StoreSoccerKit").AddComponent<SoccerHeroesStoreKit>();
			Kept("DailyManager").AddComponent<DailyManager>();
			Kept("VideoManagerinGame").AddComponent<VideoManager>();
			Kept("Header").AddComponent<Header>().headerPrefab = HeaderPrefab.Build();
			Kept("GUILogicaGeneral").AddComponent<GUILogicaGeneral>();
			Kept("NotificationManagerSH").AddComponent<NotificationManagerSH>();
			Kept("AudioMusic").AddComponent<AudioSource>().loop = true;
			Kept("AudioFx").AddComponent<AudioSource>();
		}

		/// <summary>A root object that stays when the next scene loads.</summary>
		static GameObject Kept(string name)
		{
			var go = new GameObject(name);
			go.AddComponent<DontDestroyOnLoad>();
			return go;
		}
	}
}
