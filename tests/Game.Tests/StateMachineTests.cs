/*
 * Boots the game and checks that the state machines are started and that their expressions give
 * fallback answers for an event no machine knows.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StateMachineTests : EngineTest
	{
		[Fact]
		public void TheStartStartsTheMachinesAndTheirExpressionsAnswerForAnUnknownEvent()
		{
			Boot();

			Assert.NotNull(StateMachineInitializer.Instance);
			Assert.True(StateMachineInitializer.AreStateMachinesStarted);
			// The default passed in is true, so a false result comes from the expression itself
			// and not from the fallback.
			Assert.False(new ProtoExpression("isStateMachineActiveForMe('NoSuchEvent')").EvaluateOrDefault(true));
			Assert.Equal("UNDEFINED_STATE", new ProtoExpression("getStateMachineStateName('NoSuchEvent')").EvaluateOrDefault("default"));
			Assert.True(new ProtoExpression("isStateMachineActiveForAll()").EvaluateOrDefault(true));
		}
	}
}
