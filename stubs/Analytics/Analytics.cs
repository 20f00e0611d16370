// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are only noted in a public list.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		NotInitialized,
		AnalyticsDisabled,
		TooManyItems,
		SizeLimitReached,
		TooManyRequests,
		InvalidData,
		UnsupportedPlatform
	}

	public static class Analytics
	{
		public class NotedEvent
		{
			public string Name;
			public Dictionary<string, object> Data;

			public override string ToString()
			{
				List<string> parts = new List<string>();
				foreach (KeyValuePair<string, object> kv in Data)
					parts.Add(kv.Key + "=" + kv.Value);
				return Name + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : "");
			}
		}

		/// <summary>Every event sent, oldest first.</summary>
		public static readonly List<NotedEvent> Events = new List<NotedEvent>();

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, null);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add(new NotedEvent
			{
				Name = customEventName,
				Data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)
			});
			// This stub always returns Ok and sends nothing, whereas Unity's CustomEvent can
			// return other results, such as when analytics is disabled.
			return AnalyticsResult.Ok;
		}
	}
}
