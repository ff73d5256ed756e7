/*
 * Tests what Show, Hide and language changes leave on the popup's labels, rows and content scale.
 * The store stub gives back default prices, and the DOTween stub finishes every tween at once.
 * Each test starts from PopupTest's unpaid store, ads not removed and a new player, and changes
 * configs or player data before Show where the case needs it.
 */
using Evvezo.Utils;
using Xunit;

/// <summary>
/// Opening and closing the popup, and following language changes.
/// </summary>
public class PopupTests : PopupTest
{
    [Fact]
    public void Show_FillsPricesDiscountsAndDiamondRows()
    {
        scene.popup.Show();

        // The store stub returns the caller's default price, so these are those defaults. The
        // discounts agree with them: ¥10.00 down to ¥8.00 is 20% off, and ¥20.00 down to ¥15.00 is
        // 25% off.
        Assert.Equal("¥8.00", scene.Text("price500SaleText"));
        Assert.Equal("¥15.00", scene.Text("price1500SaleText"));
        Assert.Equal("¥6.00", scene.Text("priceremoveAdsText"));
        Assert.Equal("¥10.00", scene.Text("price500NormalText"));
        Assert.Equal("¥20.00", scene.Text("price1500NormalText"));
        Assert.Equal("20%", scene.Text("txtDiscount500"));
        Assert.Equal("25%", scene.Text("txtDiscount1500"));
        Assert.Equal("¥158", scene.Text("priceAllBallsText"));
        Assert.Equal("50 DIAMONDS", scene.Text("content50DiamondText"));
        Assert.Equal("1500 DIAMONDS", scene.Text("content1500DiamondText"));
        Assert.Equal("0", scene.Text("lbDiamond"));
        // The opening scale tween has already reached its end value of 1.
        Assert.Equal(1, scene.popup.content.localScale.y);
        Assert.False(scene.Active("ItemIapAds"));
        Assert.False(scene.Active("bannerVipPass"));
        Assert.False(scene.Active("btnBuyAllSongs"));
        Assert.True(scene.Active("btn500Diamond"));
        Assert.True(scene.Active("priceremoveAdsText"));
        Assert.True(scene.Active("ItemIap50"));
    }

    [Fact]
    public void Show_HidesTheRowsThatTheConfigsAndThePlayerRuleOut()
    {
        SingletonMono<MainGameManager>.Instance.mainGameConfigs.IsBuyDiamond = true;
        Player.isPremiumGame = true;
        scene.popup.Show();

        Assert.False(scene.Active("btn500Diamond"));
        Assert.False(scene.Active("btn1500Diamond"));
        Assert.False(scene.Active("btnBuyAllBalls"));
        Assert.False(scene.Active("iconPriceAds"));
        Assert.False(scene.Active("priceremoveAdsText"));
        Assert.True(scene.Active("iconRemovedAds"));
        Assert.True(scene.Active("ItemIap50"));
    }

    [Fact]
    public void Show_WithAdsRemoved_HidesThe50RowInsteadOfTheIcon()
    {
        // Unlike the previous test, with ads removed the premium player keeps the price text, and
        // the 50-diamond row is hidden instead.
        AdUtils.isRemoveAd = true;
        Player.isPremiumGame = true;
        scene.popup.Show();

        Assert.False(scene.Active("ItemIap50"));
        Assert.True(scene.Active("priceremoveAdsText"));
    }

    [Fact]
    public void Hide_SavesThePlayerAndStopsTakingVideoRewards()
    {
        scene.popup.Show();
        // The diamonds are changed after Show, so only Hide's save can put 70 into the file that
        // is read at the end.
        Player.diamond = 70;
        scene.popup.Hide();
        // A rewarded video after Hide is expected to add nothing, leaving 70.
        AdsService.Instance.ShowRewardedVideoAds(TypeReward.Ruby);

        Assert.False(scene.popup.gameObject.activeSelf);
        Assert.Equal(0, scene.popup.content.localScale.y);
        Assert.Equal(70, Player.diamond);
        Assert.Equal(70, new PlayerDataService().GetPlayerData().diamond);
    }

    [Fact]
    public void LanguageChange_SwitchesTextsAndFontsOnlyWhileOpen()
    {
        scene.popup.Show();
        SingletonMono<CyraraLocalization>.Instance.ChangeLanguage("zh");

        Assert.Equal("500 钻石", scene.Text("content500DiamondText"));
        Assert.Equal("移除广告", scene.Text("removeAdsText"));
        Assert.Equal("NotoSansCJK", ((UnityEngine.UI.Text) scene.refs["titleAllSongsText"]).font.name);

        // Switching back after Hide is expected to leave the Chinese text, so the closed popup no
        // longer follows language changes.
        scene.popup.Hide();
        SingletonMono<CyraraLocalization>.Instance.ChangeLanguage("en");

        Assert.Equal("500 钻石", scene.Text("content500DiamondText"));
    }
}
