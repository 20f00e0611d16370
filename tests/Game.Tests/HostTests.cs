using Stubs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HostTests
	{
		[Fact]
		public void Start_LoadsSceneZeroAndRunsTheClock()
		{
			var run = new Run();
			Assert.Equal(0, Engine.ActiveScene);
			run.Do("wait 1");
			Assert.InRange(Time.time, 1f, 1.1f);
			Assert.Equal("quit", run.Session.Run("quit"));
			Assert.True(run.Session.Ended);
		}
	}
}
