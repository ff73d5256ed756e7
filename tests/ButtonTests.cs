/*
 * Tests the popup's buttons through Scene.Press on an opened popup. The stubs settle each outcome
 * at once: a rewarded video pays out, a purchase succeeds only when IAPService.isPaid is set, and
 * tweens end immediately. The tests then check the singleton's player data, the labels and rows,
 * and the HUD message.
 */
using System;
using System.IO;
using Evvezo.Utils;
using Xunit;

/// <summary>
/// The popup's buttons and restoring bought bundles on open.
/// </summary>
public class ButtonTests : PopupTest
{
    [Fact]
    public void Buy50Diamond_RewardedVideoFliesTheRewardInAndLogsIt()
    {
        // Console output is captured so that the analytics stub's log line can be searched; the
        // finally block restores it even if Press throws.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            scene.popup.Show();
            scene.Press("Buy50Diamond");
        }
        finally
        {
            Console.SetOut(console);
        }

        // The video adds 50 diamonds, and lbDiamond already reads "50" because the DOTween stub
        // ends the text tween at once.
        Assert.Equal(50, Player.diamond);
        Assert.Equal("50", scene.Text("lbDiamond"));
        Assert.False(scene.Active("iconDiamond"));
        Assert.Contains("analytics event: RV_Diamond", output.ToString());
    }

    [Theory]
    [InlineData("Buy500Diamond", true, 500, "Purchase successful")]
    [InlineData("Buy1500Diamond", true, 1500, "Purchase successful")]
    [InlineData("Buy500Diamond", false, 0, "Purchase failed")]
    [InlineData("Buy1500Diamond", false, 0, "Purchase failed")]
    public void DiamondPacks_AddDiamondsOnlyWhenPaid(string button, bool paid, int diamonds, string message)
    {
        // This is set before pressing because the store stub answers with this flag. For example,
        // Buy500Diamond when paid gives 500 and "500", and when unpaid leaves 0, "0" and "Purchase
        // failed".
        IAPService.Instance.isPaid = paid;
        scene.popup.Show();
        scene.Press(button);

        Assert.Equal(diamonds, Player.diamond);
        Assert.Equal(diamonds.ToString(), scene.Text("lbDiamond"));
        Assert.Equal(message, scene.HudMessage);
    }

    [Theory]
    [InlineData("BuyAllSongs", "galaxyrun.collectionpack", true, false, false)]
    [InlineData("BuyAllBalls", "galaxyrun.decotionpack", false, true, false)]
    [InlineData("BuyAllIap", "galaxyrun.vippass", true, true, true)]
    public void Bundles_UnlockRecordAndSaveWhenPaid(string button, string productID, bool songs, bool balls, bool vip)
    {
        IAPService.Instance.isPaid = true;
        scene.popup.Show();
        scene.Press(button);

        AssertUnlocked(Player, songs, balls, vip);
        // A new service reads the file, so this passes only if the purchase was saved and not just
        // held in memory.
        AssertUnlocked(new PlayerDataService().GetPlayerData(), songs, balls, vip);
        Assert.True(Player.IapDictionary[productID]);
        Assert.Equal(!balls, scene.Active("btnBuyAllBalls"));
        Assert.Equal("Purchase successful", scene.HudMessage);
    }

    [Theory]
    [InlineData("BuyAllSongs")]
    [InlineData("BuyAllBalls")]
    [InlineData("BuyAllIap")]
    public void Bundles_ChangeNothingWhenUnpaid(string button)
    {
        scene.popup.Show();
        scene.Press(button);

        AssertUnlocked(Player, false, false, false);
        Assert.Empty(Player.IapDictionary);
        Assert.True(scene.Active("btnBuyAllBalls"));
        // Each test has a new, empty save folder, so a missing file means nothing was saved.
        Assert.False(File.Exists(Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerData.json")));
        Assert.Equal("Purchase failed", scene.HudMessage);
    }

    [Fact]
    public void OnRemoveAds_MakesThePlayerPremiumOnlyWhenPaid()
    {
        scene.popup.Show();
        scene.Press("OnRemoveAds");
        Assert.False(Player.isPremiumGame);
        Assert.True(scene.Active("priceremoveAdsText"));
        Assert.Equal("Purchase failed", scene.HudMessage);

        // The same open popup is pressed again once the store pays, so an earlier failure must not
        // block this purchase.
        IAPService.Instance.isPaid = true;
        scene.Press("OnRemoveAds");
        Assert.True(Player.isPremiumGame);
        Assert.False(scene.Active("priceremoveAdsText"));
        Assert.False(scene.Active("iconPriceAds"));
        Assert.True(scene.Active("iconRemovedAds"));
    }

    [Theory]
    [InlineData("galaxyrun.collectionpack", true, false, false)]
    [InlineData("galaxyrun.decotionpack", false, true, false)]
    [InlineData("galaxyrun.vippass", true, true, true)]
    public void Reopening_RestoresBundlesRecordedInTheSave(string productID, bool songs, bool balls, bool vip)
    {
        // A separate service stands for an earlier session: it saves only the product ID, with
        // every unlock flag false, so any unlocks seen after Show must come from that record.
        var earlierSession = new PlayerDataService();
        earlierSession.UpdateIap(productID);
        earlierSession.SavePlayerData();
        scene.popup.Show();

        AssertUnlocked(Player, songs, balls, vip);
        Assert.Equal(!balls, scene.Active("btnBuyAllBalls"));
    }

    /// <summary>
    /// Each bundle sets both its unlock flag and its IapPurchase flag, and buying balls unlocks
    /// roads too; for the VIP pass all six are true.
    /// </summary>
    private static void AssertUnlocked(PlayerData player, bool songs, bool balls, bool vip)
    {
        Assert.Equal(songs, player.IsUnlockSongs);
        Assert.Equal(songs, player.IapPurchase.IsBuySongs);
        Assert.Equal(balls, player.IsUnlockBalls);
        Assert.Equal(balls, player.IsUnlockRoads);
        Assert.Equal(balls, player.IapPurchase.IsBuyBalls);
        Assert.Equal(vip, player.IapPurchase.IsVipPass);
    }
}
