/*
 * Tests ProtoExpression, the expression language used by the game data. It covers operator
 * precedence, short-circuit logic, registered functions that read a context, the fallback of
 * EvaluateOrDefault, and conversion of results to the caller's type. Two tests also boot the
 * engine to check an expression held in a shipped setting and one held in an item's
 * visibleExpression.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProtoExpressionTests : EngineTest
	{
		[Fact]
		public void ToggleActiveByExpressionFollowsTheShippedSettingsExpression()
		{
			Boot();
			var banner = new GameObject("HarvestBanner");
			var toggle = banner.AddComponent<ToggleActiveByExpression>();
			toggle.GameSettingsExpressionName = "HarvestBannerVisible";
			var hidden = new GameObject("HarvestBannerHidden");
			var negated = hidden.AddComponent<ToggleActiveByExpression>();
			negated.GameSettingsExpressionName = "HarvestBannerVisible";
			negated.NegateExpression = true;

			// After one frame, both toggles have read HarvestBannerVisible, which is always true,
			// so the negated toggle hides its object.
			EngineLoop.RunFrames(1);

			Assert.True(banner.activeSelf);
			Assert.False(hidden.activeSelf);
		}

		[Fact]
		public void AnItemsVisibleExpressionReadsItsOwnMembers()
		{
			Boot();
			var wheat = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>("wheat");

			Assert.True(wheat.visibleExpression.EvaluateOrDefault(false, new ProtoExpressionAutoEvalContext(wheat)));
			// The expression reads the item's own fields through @. With sellPrice 2, 2 * 10 = 20
			// >= 20 is true; with sellPrice 1, the product is 10 and the result is false.
			wheat.sellPrice = 1;
			Assert.False(wheat.visibleExpression.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(wheat)));
		}

		/// <summary>
		/// Integer operands keep integer results, so 7 / 2 gives the long 3. A fractional operand
		/// gives a double, and + with a string concatenates.
		/// </summary>
		[Theory]
		[InlineData("1 + 2 * 3", 7L)]
		[InlineData("(1 + 2) * 3", 9L)]
		[InlineData("7 / 2", 3L)]
		[InlineData("-2 - -3", 1L)]
		[InlineData("10 % 4 + 0.5", 2.5)]
		[InlineData("2 > 1 ? 'yes' : 'no'", "yes")]
		[InlineData("'a' + 1", "a1")]
		[InlineData("!(1 >= 2) && (3 != 3 || 'x' == 'x')", true)]
		public void OperatorsFollowTheirPrecedence(string text, object expected)
		{
			Assert.Equal(expected, new ProtoExpression(text).Evaluate());
		}

		[Fact]
		public void AndAndOrDoNotEvaluateWhatCantChangeTheResult()
		{
			int calls = 0;
			// The function counts its calls, so a count of 0 shows that neither right-hand side
			// ran.
			ProtoExpression.RegisterFunction("countCall", string.Empty, (context, args) => { calls++; return true; });

			Assert.False(new ProtoExpression("false && countCall()").EvaluateOrDefault(true));
			Assert.True(new ProtoExpression("true || countCall()").EvaluateOrDefault(false));
			Assert.Equal(0, calls);
		}

		[Fact]
		public void RegisteredFunctionsGetTheirArgumentsAndTheContext()
		{
			ProtoExpression.RegisterFunction("scaled", "base, factor", (context, args) =>
			{
				ProtoExpression.CheckArgCount("scaled", args, "base", "factor");
				object bonus;
				context.TryGetVariable("bonus", out bonus);
				return Convert.ToInt64(args[0]) * Convert.ToInt64(args[1]) + Convert.ToInt64(bonus);
			});
			var context = new ProtoExpressionEvalContext(false, new Dictionary<string, object> { { "bonus", 4 } });

			// scaled(5, 2 * 3) gives 5 * 6 plus the context's bonus of 4, which is 34. With one
			// argument, CheckArgCount throws ArgumentException; Evaluate passes it on, and
			// EvaluateOrDefault turns it into the default.
			Assert.Equal(34, new ProtoExpression("scaled(5, 2 * 3)").EvaluateOrDefault(0, context));
			Assert.Throws<ArgumentException>(() => new ProtoExpression("scaled(5)").Evaluate(context));
			Assert.Equal(-1, new ProtoExpression("scaled(5)").EvaluateOrDefault(-1, context));
		}

		[Theory]
		[InlineData(null)]
		[InlineData("")]
		[InlineData("noSuchFunction(1)")]
		[InlineData("unknownVariable + 1")]
		[InlineData("1 +")]
		[InlineData("'unterminated")]
		[InlineData("'text' * 2")]
		public void EvaluateOrDefaultGivesTheDefaultForWhatCantBeEvaluated(string text)
		{
			Assert.Equal(42, new ProtoExpression(text).EvaluateOrDefault(42));
			// The default also comes back when the expression reference itself is null.
			Assert.Equal(42, ((ProtoExpression)null).EvaluateOrDefault(42));
		}

		[Fact]
		public void ResultsAreConvertedToTheCallersType()
		{
			Assert.Equal(3, new ProtoExpression("7 / 2").EvaluateOrDefault(0));
			Assert.Equal(3.5f, new ProtoExpression("7.0 / 2").EvaluateOrDefault(0f));
			// 1767225600 + 7 * 86400 = 1767225600 + 604800 = 1767830400, returned as a long.
			Assert.Equal(1767830400L, new ProtoExpression("1767225600 + 7 * 86400").EvaluateOrDefault(0L));
			Assert.Equal("12", new ProtoExpression("12").EvaluateOrDefault(string.Empty));
			// The number 1 converts to true.
			Assert.True(new ProtoExpression("1").EvaluateOrDefault(false));
		}
	}
}
