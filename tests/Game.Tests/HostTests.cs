using Stubs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HostTests
	{
		[Fact]
		public void Start_KeepsSceneZeroAndGoesToTheMenu()
		{
			var run = new Run();
			Assert.Equal(1, Engine.ActiveScene);
			Assert.NotNull(GameObject.Find("Manager").GetComponent<Google_Play_Games_Manager>());
			Assert.True(CargarBBDD.Instance.dbAbierta);
			run.Do("wait 1");
			Assert.InRange(Time.time, 1f, 1.2f);
			Assert.Equal("quit", run.Session.Run("quit"));
		}
	}
}
