// Stand-in for the Fyber ads plug-in's banners (com.fyber.unity.banner): banner calls are only noted in Fyber.Calls.
using com.fyber.unity.plugin;

namespace com.fyber.unity.banner
{
	public class BannerAd
	{
		public string PlacementId { get; internal set; }
		public bool IsShown { get; private set; }

		/// <summary>
		/// This stub only records the call and sets IsShown, whereas the Fyber plug-in displays a
		/// banner.
		/// </summary>
		public void DisplayAtTop()
		{
			IsShown = true;
			Note("DisplayAtTop");
		}

		public void DisplayAtBottom()
		{
			IsShown = true;
			Note("DisplayAtBottom");
		}

		public void Hide()
		{
			IsShown = false;
			Note("Hide");
		}

		public void Destroy()
		{
			IsShown = false;
			Note("Destroy");
		}

		void Note(string what)
		{
			Fyber.Calls.Add("Banner " + what);
		}
	}

	public class BannerRequester
	{
		string placementId;

		public static BannerRequester Create()
		{
			return new BannerRequester();
		}

		public BannerRequester WithPlacementId(string id)
		{
			placementId = id;
			return this;
		}

		public BannerAd Request()
		{
			Fyber.Calls.Add("Request BANNER");
			return new BannerAd { PlacementId = placementId };
		}
	}
}
