using EngineStandIn;
using UnityEngine;
using Xunit;

public class AchievementsTests : Play {

	[Fact]
	public void unlockingShowsTheNamedPopupAndQueuesTheNext() {
		load("MenuScene");
		AchievementManager manager = AchievementManager.Instance;
		manager.addPropertyVal(AchievementManager.ACH_USE_POTIONS, 6);
		Assert.Equal(1, DataManager.Instance.getData("UsePotions"));
		Assert.True(manager.achievPanel.gameObject.activeSelf);
		Assert.Equal("Drink potions", manager.achievNameTx.text);
		Assert.Equal("UsePotions", manager.achievImg.overrideSprite.name);

		manager.addPropertyVal(AchievementManager.ACH_USE_SS, 7);
		Assert.Equal("Drink potions", manager.achievNameTx.text);
		Host.wait(1.1f);
		Assert.Equal(manager.endPos.position.y, manager.achievPanel.transform.position.y);
		Host.wait(2.6f);
		Assert.Equal("Cast soul strikes", manager.achievNameTx.text);
		Assert.Equal(1, DataManager.Instance.getData("CastSS"));
	}
}
