using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void MenuShowsSavedCoins()
	{
		Start(() => PlayerPrefs.SetInt("Coin", 1234));
		Do("wait 1");
		Assert.Equal("1234", Label("menu_Gold"));
		Assert.Contains("panelMenu", Host.Screen());
		Assert.Empty(Exceptions);
	}
}
