using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class CalculatorTests : SceneTest {
	[Fact]
	public void StartsOnHomeWithKeysFiveAcrossScaledToTheContainer() {
		Assert.Equal("panel: home\nhistory: \noutput: 0\nbuttons: Flat", scene.Screen());
		Transform eighth = scene.home.m_buttons[7].transform;
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), eighth.localScale);
		Assert.Equal(new Vector3(100, -50, 0), eighth.localPosition);
	}

	[Fact]
	public void EachPanelShowsAloneAndHidesTheOthersButtons() {
		Type("Settings");
		Assert.Equal("panel: settings\nstyle: Flat\nbuttons: Flat", scene.Screen());
		Assert.Equal("Number1 is hidden", scene.Click("Number1"));
		Type("Back Help");
		Assert.Equal("panel: help\nbuttons: Flat", scene.Screen());
		Type("Back");
		Assert.StartsWith("panel: home\n", scene.Screen());
	}

	[Fact]
	public void NumbersDropALeadingZeroAndStopAtTwelveCharacters() {
		Assert.Equal("7", Type("Number0 Number7"));
		Assert.Equal("0.5", Type("ClearAC Number0 Number. Number5"));
		Assert.Equal("0.5123456789", Type("Number1 Number2 Number3 Number4 Number5 Number6 Number7 Number8 Number9 Number0"));
		Assert.Equal("1.5", Type("ClearAC Number1 Number. Number. Number5"));
	}

	[Fact]
	public void NumbersReadAndShowWithAPointInACommaLocale() {
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Assert.Equal("1.5", Type("Number0 Number. Number5 Operator+ Number1 Symbol="));
		} finally {
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void OperatorsChainAndEqualsCompletes() {
		Assert.Equal("5", Type("Number2 Operator+ Number3 Operator*"));
		Assert.Equal("20", Type("Number4 Operator-"));
		Type("Operator/");
		Assert.Equal(" 2 + 3 * 4 /", scene.history.text);
		Assert.Equal("2.5", Type("Number8 Symbol="));
		Assert.Equal("", scene.history.text);
		Assert.Equal("-6.5", Type("Operator- Number9 Symbol="));
	}

	[Fact]
	public void ClearKeysAndDelete() {
		Assert.Equal("12", Type("Number1 Number2 Number3 ClearDel"));
		Assert.Equal("-1", Type("Symbol+- ClearDel"));
		Assert.Equal("0", Type("ClearDel"));
		Assert.Equal("5", Type("Number5 Operator+ ClearDel"));
		Assert.Equal("0", Type("Number6 ClearC"));
		Assert.Equal(" 5 +", scene.history.text);
		Assert.Equal("0", Type("ClearAC"));
		Assert.Equal("", scene.history.text);
	}

	[Fact]
	public void SignTogglesExceptOnZero() {
		Assert.Equal("0", Type("Symbol+-"));
		Assert.Equal("-5", Type("Number5 Symbol+-"));
		Assert.Equal("5", Type("Symbol+-"));
	}

	[Fact]
	public void SquareRootAndReciprocalWrapTheHistoryAndCompleteAPendingOperator() {
		Assert.Equal("81", Type("Number3 Square Square"));
		Assert.Equal("0.1111111111111111", Type("SquareSqrt Special1/x"));
		Assert.Equal(" rec(sqrt(sq(sq(3))))", scene.history.text);
		Assert.Equal("18", Type("ClearAC Number2 Operator+ Number4 Square"));
		Assert.Equal("4", Type("ClearAC Number2 Operator+ Number4 SquareSqrt"));
		Assert.Equal("0.5", Type("ClearAC Number2 Operator* Number4 Special1/x"));
		Assert.Equal(" 2 * rec(4)", scene.history.text);
		Assert.Equal("0.5", Type("Symbol="));
		Assert.Equal("7", Type("ClearAC Number3 Square Number7"));
		Assert.Equal("7", Type("ClearAC Number2 Special1/x Number7"));
	}

	[Fact]
	public void PercentTakesTheLeftOperandOnlyAfterATypedNumberAndAnOperator() {
		Assert.Equal("30", Type("Number2 Number0 Number0 Operator+ Number1 Number5 Special%"));
		Assert.Equal(" 200 + 30", scene.history.text);
		Assert.Equal("230", Type("Symbol="));
		Assert.Equal("207", Type("Number2 Number0 Number0 Operator+ Number1 Number5 Special% Number7 Symbol="));
		Assert.Equal("5", Type("ClearAC Number5 Special%"));
		Assert.Equal("5", Type("Operator+ Special%"));
		Assert.Equal("5", Type("ClearAC Number0 Operator+ Number5 Special%"));
	}

	[Fact]
	public void MemoryShowsItsLabelWhileNonzero() {
		Type("Number5 MemoryS ClearC Number3 Memory+");
		Assert.Equal("M = 8", scene.memory.text);
		Assert.Equal(120, scene.outputContainer.height);
		Assert.Equal("5", Type("Memory- ClearC MemoryR"));
		Assert.EndsWith("memory: M = 5\nbuttons: Flat", scene.Screen());
		Type("MemoryC");
		Assert.False(scene.memory.gameObject.activeSelf);
		Assert.Equal(100, scene.outputContainer.height);
	}

	[Fact]
	public void StyleButtonTogglesEveryKeysTexture() {
		Type("Settings Style");
		Assert.Equal("panel: settings\nstyle: 3D\nbuttons: 3D", scene.Screen());
		Assert.All(scene.home.m_buttons, b => Assert.Same(scene.fancy, b.GetComponent<UITexture>().mainTexture));
		Type("Style");
		Assert.All(scene.home.m_buttons, b => Assert.Same(scene.flat, b.GetComponent<UITexture>().mainTexture));
	}
}
