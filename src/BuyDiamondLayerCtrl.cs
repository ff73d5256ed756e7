/*
 * Drives a shop popup that sells diamonds, a remove-ads item, song and ball packs and a VIP pass.
 * On each enable it fills sale prices from IAPService, derives crossed-out normal prices and
 * discount badges from ConfigManager's IAP list, picks which rows are visible, and reapplies any
 * packs already recorded in the player's IapDictionary. Purchase buttons start a purchase with
 * IAPService and pass a callback that unlocks content or adds diamonds and then shows a message
 * layer. Buy50Diamond instead plays a rewarded video, whose completion reaches OnWatchVideoFinish
 * through the static AdsService event subscribed in OnEnable. Hide's tween deactivates the object,
 * which makes OnDisable save player data and drop both event subscriptions.
 */
using Evvezo.Utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyDiamondLayerCtrl : MonoBehaviour
{
    /// <summary>
    /// Root of the popup's visible body: Show scales its Y up to 1 and Hide scales it down to 0.
    /// </summary>
    [SerializeField] public Transform content;
    /// <summary>
    /// The diamond icon is moved from diamondPosBegin to diamondPosEnd by EffectFlyDiamond and
    /// stays hidden between flights.
    /// </summary>
    [SerializeField] private Transform iconDiamond, diamondPosBegin, diamondPosEnd;
    /// <summary>
    /// Current diamond count; it is refreshed by localization updates, by each diamond purchase and
    /// by the rolling text tween after a video reward.
    /// </summary>
    [SerializeField] private Text lbDiamond;
    [SerializeField] private Button btnBuyVip;
    [SerializeField] private GameObject bannerVipPass;
    [SerializeField] private Text priceVipPassText, txtDiscountVip;

    [SerializeField] private Text txtDiscount50;
    [SerializeField] private Button btn50Diamond;
    [SerializeField] private Text content50DiamondText;

    [SerializeField] private Text txtDiscount500;
    [SerializeField] private Button btn500Diamond;
    /// <summary>
    /// Each pack has a pair of price labels: the sale text holds the store's local price and the
    /// normal text holds the price derived from the config discount.
    /// </summary>
    [SerializeField] private Text price500NormalText, price500SaleText;
    [SerializeField] private Text content500DiamondText;

    [SerializeField] private Text txtDiscount1500;
    [SerializeField] private Button btn1500Diamond;
    [SerializeField] private Text price1500NormalText, price1500SaleText;
    [SerializeField] private Text content1500DiamondText;

    [SerializeField] private Text priceAllSongsText, priceAllSongSaleText;
    [SerializeField] private Button btnBuyAllSongs;
    [SerializeField] private Text titleAllSongsText;
    [SerializeField] private Text contentAllSongText;

    [SerializeField] private Button btnBuyAllBalls;
    [SerializeField] private Text priceAllBallsText, priceAllBallSaleText;
    [SerializeField] private Text titleAllBallsText;
    [SerializeField] private Text contentAllBallsText;

    //Ads
    [SerializeField] private Text priceremoveAdsText;
    [SerializeField] private Text removeAdsText;
    /// <summary>
    /// Swapped by the remove-ads state: iconPriceAds shows while the item can still be bought, and
    /// iconRemovedAds replaces it once isPremiumGame is set.
    /// </summary>
    [SerializeField] private GameObject iconRemovedAds, iconPriceAds;

    /// <summary>
    /// Fills prices, sets row visibility and hooks events each time the popup becomes active;
    /// OnDisable undoes both subscriptions, so they stay paired per enable.
    /// </summary>
    private void OnEnable()
    {
        // Only z changes, to -3; x and y keep whatever layout position the object already has.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
            gameObject.transform.localPosition.y, -3);
        // AdsService.callbackRewardedVideo is reached through the type, so any rewarded video that
        // finishes while this popup is enabled triggers the diamond flight.
        AdsService.callbackRewardedVideo += OnWatchVideoFinish;
        // Each lookup passes a product id and a second price string to GetLocalPriceString; the
        // returned strings go straight into the sale labels below.
        string removeAds = IAPService.Instance.GetLocalPriceString("galaxyrun.removeads", "¥6.00");
        string price500diamond = IAPService.Instance.GetLocalPriceString("galaxyrun.500diamonds", "¥8.00");
        string price1500Diamond = IAPService.Instance.GetLocalPriceString("galaxyrun.1500diamonds", "¥15.00");
        string priceAllSongs = IAPService.Instance.GetLocalPriceString("galaxyrun.collectionpack", "¥12.00");
        string priceAllBalls = IAPService.Instance.GetLocalPriceString("galaxyrun.decotionpack", "¥39.00");
        string priceVipPass = IAPService.Instance.GetLocalPriceString("galaxyrun.vippass", "¥6.00");
        priceremoveAdsText.text = removeAds;
        price500SaleText.text = price500diamond;
        price1500SaleText.text = price1500Diamond;
        priceAllSongSaleText.text = priceAllSongs;
        priceAllBallSaleText.text = priceAllBalls;
        priceVipPassText.text = priceVipPass;

        // Walks every config entry and matches product ids with string.Compare, which is
        // case-sensitive; entries matching none of the ids are ignored, and if an id appears twice
        // the later entry overwrites the earlier labels.
        for (int i = 0; i < Singleton<ConfigManager>.Instance.configIAPData.iapDataList.Count; i++)
        {
            Debug.LogError(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID);
            Debug.LogError(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].Discount);
            if (string.Compare(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID,
                    "galaxyrun.500diamonds") == 0)
            {
                // Reverses the discount to get the pre-sale price: price * 100 / (100 - Discount),
                // formatted to two decimals. For example, a local price of 8 with Discount 20
                // gives 8 * 100 / 80 = 10, shown as "¥10.00". Discount is read as percent off and
                // gives a positive result only below 100.
                price500NormalText.text = "¥" +
                                          (IAPService.Instance.GetLocalPriceInt(
                                              Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i]
                                                  .productID, 8f) * 100f /
                                           (100 - Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i]
                                               .Discount)).ToString("f2");
                // The badge shows the raw discount with a percent sign, for example "20%".
                txtDiscount500.text =
                    $"{Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].Discount.ToString()}%";
            }

            if (string.Compare(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID,
                    "galaxyrun.1500diamonds") == 0)
            {
                // Same derivation as the 500 pack, with 15 as the second argument to
                // GetLocalPriceInt.
                price1500NormalText.text = "¥" +
                                           (IAPService.Instance.GetLocalPriceInt(
                                               Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i]
                                                   .productID, 15f) * 100f /
                                            (100 - Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i]
                                                .Discount)).ToString("f2");
                txtDiscount1500.text =
                    $"{Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].Discount.ToString()}%";
            }

            // Only the normal price is derived for the collection pack; no discount badge is
            // written for it here.
            if (string.Compare(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID,
                    "galaxyrun.collectionpack") == 0)
                priceAllSongsText.text = "¥" +
                                         (IAPService.Instance.GetLocalPriceInt(
                                             Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i]
                                                 .productID, 12f) * 100f /
                                          (100 - Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i]
                                              .Discount)).ToString("f2");
            // For the decotionpack entry the normal price is a fixed text and the config Discount
            // is not used.
            if (string.Compare(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID,
                    "galaxyrun.decotionpack") == 0)
                priceAllBallsText.text = "¥158";
            // The remove-ads entry's discount is written to txtDiscount50, the badge field
            // declared with the 50-diamond row.
            if (string.Compare(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID,
                    "galaxyrun.removeads") == 0)
                txtDiscount50.text =
                    $"{Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].Discount.ToString()}%";
            if (string.Compare(Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].productID,
                    "galaxyrun.vippass") == 0)
                txtDiscountVip.text =
                    $"{Singleton<ConfigManager>.Instance.configIAPData.iapDataList[i].Discount.ToString()}%";
        }

        // GameObject.Find returns only active objects, so a null result covers both an absent
        // object and one already hidden.
        GameObject itemIapAds = GameObject.Find("ItemIapAds");
        if (itemIapAds != null) itemIapAds.SetActive(false);
        // If ads are removed according to AdUtils, the ItemIap50 row is hidden. Otherwise, when
        // the saved data marks the game premium, the remove-ads row switches to its bought icon
        // and drops the price.
        if (AdUtils.getIsRemoveAd())
        {
            GameObject itemIap50 = GameObject.Find("ItemIap50");
            if (itemIap50 != null) itemIap50.SetActive(false);
        }
        else if (Singleton<PlayerDataService>.Instance.GetPlayerData().isPremiumGame)
        {
            iconPriceAds.SetActive(false);
            iconRemovedAds.SetActive(true);
            priceremoveAdsText.gameObject.SetActive(false);
        }

        // These two are hidden on every enable, before CheckIapBuyed runs; nothing in this class
        // turns them back on.
        bannerVipPass.gameObject.SetActive(false);
        btnBuyAllSongs.gameObject.SetActive(false);
        // When this config flag is true, both diamond pack buttons and both content pack buttons
        // are hidden.
        if (SingletonMono<MainGameManager>.Instance.mainGameConfigs.IsBuyDiamond)
        {
            btn500Diamond.gameObject.SetActive(false);
            btn1500Diamond.gameObject.SetActive(false);

            btnBuyAllSongs.gameObject.SetActive(false);
            btnBuyAllBalls.gameObject.SetActive(false);

        }
        
        // These flags only switch the description texts on; a false flag leaves them in whatever
        // state the scene gave them.
        if (SingletonMono<MainGameManager>.Instance.mainGameConfigs.IsShowContentBuyBall)
        {
            contentAllBallsText.gameObject.SetActive(true);
        }
        if (SingletonMono<MainGameManager>.Instance.mainGameConfigs.IsShowContentBuySong)
        {
            contentAllSongText.gameObject.SetActive(true);
        }
        
        // Runs after the visibility choices above, so owned packs end up hidden regardless of
        // those flags.
        CheckIapBuyed();

        SingletonMono<CyraraLocalization>.Instance.OnUpdateLocalization += OnUpdateLocalization;
        // Called once right after subscribing, so texts and fonts are filled on first display and
        // not only on a later language change.
        OnUpdateLocalization();

        AdUtils.loadInterstitialAd();
    }

    /// <summary>
    /// Reapplies the current font and localized strings to every text on the popup; it runs on
    /// enable and whenever CyraraLocalization raises OnUpdateLocalization.
    /// </summary>
    private void OnUpdateLocalization()
    {
        // Fonts are set before the texts, so a language change swaps the glyph set and the wording
        // together.
        content50DiamondText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        content500DiamondText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        content1500DiamondText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        titleAllSongsText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        contentAllSongText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        titleAllBallsText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        contentAllBallsText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        removeAdsText.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        lbDiamond.font = SingletonMono<CyraraLocalization>.Instance.currentFont;
        
        // The same localized string is used for all three diamond rows, formatted with each row's
        // diamond amount from mainGameConfigs and then uppercased.
        content50DiamondText.text = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(408),
            SingletonMono<MainGameManager>.Instance.mainGameConfigs.DIAMOND_VIDEO_REWARD).ToUpper();
        content500DiamondText.text = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(408),
            SingletonMono<MainGameManager>.Instance.mainGameConfigs.DIAMOND_VIDEO_IAP_500).ToUpper();
        content1500DiamondText.text = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(408),
            SingletonMono<MainGameManager>.Instance.mainGameConfigs.DIAMOND_VIDEO_IAP_1500).ToUpper();
        titleAllSongsText.text = $"{SingletonMono<CyraraLocalization>.Instance.GetString(413)}".ToUpper();
        contentAllSongText.text = $"{SingletonMono<CyraraLocalization>.Instance.GetString(410)}".ToUpper();
        titleAllBallsText.text = $"{SingletonMono<CyraraLocalization>.Instance.GetString(411)}".ToUpper();
        contentAllBallsText.text = $"{SingletonMono<CyraraLocalization>.Instance.GetString(412)}".ToUpper();
        removeAdsText.text = $"{SingletonMono<CyraraLocalization>.Instance.GetString(401)}".ToUpper();
        // Also resyncs the diamond label, so a language change shows the stored count even in the
        // middle of a rolling-text tween.
        lbDiamond.text = Singleton<PlayerDataService>.Instance.GetPlayerData().diamond.ToString();
    }

    /// <summary>
    /// Saving here persists changes made while the popup was open that their handlers did not save,
    /// such as isPremiumGame from OnBuyResult and the diamonds added by the purchase and reward
    /// paths.
    /// </summary>
    private void OnDisable()
    {
        Singleton<PlayerDataService>.Instance.SavePlayerData();
        AdsService.callbackRewardedVideo -= OnWatchVideoFinish;
        SingletonMono<CyraraLocalization>.Instance.OnUpdateLocalization -= OnUpdateLocalization;
    }

    /// <summary>
    /// Reapplies packs already marked in IapDictionary: unlocks content, hides the matching
    /// buttons, sets the IapPurchase flags and saves. It runs on every enable, so the unlock calls
    /// and saves repeat each time the popup opens.
    /// </summary>
    private void CheckIapBuyed()
    {
        // ContainsKey is checked before the indexer, so a product the player never bought is
        // skipped and does not throw KeyNotFoundException.
        if (Singleton<PlayerDataService>.Instance.GetPlayerData().IapDictionary.ContainsKey("galaxyrun.collectionpack") &&
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapDictionary["galaxyrun.collectionpack"])
        {
            Singleton<PlayerDataService>.Instance.UnlockSongs();
            btnBuyAllSongs.gameObject.SetActive(false);
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuySongs = true;
            Singleton<PlayerDataService>.Instance.SavePlayerData();
        }

        if (Singleton<PlayerDataService>.Instance.GetPlayerData().IapDictionary.ContainsKey("galaxyrun.decotionpack") &&
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapDictionary["galaxyrun.decotionpack"])
        {
            Singleton<PlayerDataService>.Instance.UnlockBalls();
            Singleton<PlayerDataService>.Instance.UnlockRoads();
            btnBuyAllBalls.gameObject.SetActive(false);
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuyBalls = true;
            Singleton<PlayerDataService>.Instance.SavePlayerData();
        }

        // The VIP pass grants everything the two packs above grant, so it sets all three
        // IapPurchase flags, even when the pack entries themselves are absent.
        if (Singleton<PlayerDataService>.Instance.GetPlayerData().IapDictionary.ContainsKey("galaxyrun.vippass") &&
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapDictionary["galaxyrun.vippass"])
        {
            Singleton<PlayerDataService>.Instance.UnlockBalls();
            Singleton<PlayerDataService>.Instance.UnlockRoads();
            Singleton<PlayerDataService>.Instance.UnlockSongs();
            bannerVipPass.gameObject.SetActive(false);
            btnBuyAllBalls.gameObject.SetActive(false);
            btnBuyAllSongs.gameObject.SetActive(false);
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsVipPass = true;
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuyBalls = true;
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuySongs = true;
            Singleton<PlayerDataService>.Instance.SavePlayerData();
        }
    }

    /// <summary>
    /// The reward type argument is ignored; every rewarded-video completion leads to the same
    /// diamond flight and DIAMOND_VIDEO_REWARD amount.
    /// </summary>
    private void OnWatchVideoFinish(TypeReward obj = TypeReward.Ruby)
    {
        EffectFlyDiamond();
    }

   

    #region Animation

    public void Show()
    {
        SoundPalette.Instance.PlaySoundEffect(SoundPalette.SOUND_EFFECT.POPUP_OPEN);
        // Kills a Hide still running, so its OnComplete can't deactivate the popup opened here.
        content.DOKill();
        this.gameObject.SetActive(true);
        // The 0.15 s delay lets the object activate before the 0.7 s scale-up begins.
        content.DOScaleY(1, 0.7f).SetEase(Ease.OutQuart).SetDelay(0.15f).Play();
    }

    public void Hide()
    {
        SoundPalette.Instance.PlaySoundEffect(SoundPalette.SOUND_EFFECT.POPUP_CLOSE);
        // Deactivation waits for the 0.5 s shrink to finish; it then triggers OnDisable, which
        // saves data and unsubscribes.
        content.DOScaleY(0, 0.5f).SetEase(Ease.OutQuart).OnComplete((() => { this.gameObject.SetActive(false); }))
            .Play();
    }
    #endregion


    #region BUTTON_EVENT

    public void OnWatchVideoReward()
    {
        Debug.Log("OnWatchVideoReward");
        // Diamonds are not granted here; they come later through the callbackRewardedVideo
        // subscription and EffectFlyDiamond.
        AdsService.Instance.ShowRewardedVideoAds(TypeReward.Ruby);
    }

    public void OnRemoveAds()
    {
        IAPService.Instance.BuyItemWithProductID(IAP_ITEM.REMOVE_ADS, OnBuyResult);
    }

    /// <summary>
    /// On success the remove-ads row shows its bought state; on failure the message layer shows
    /// localized string 813, the text every failed purchase in this class shows.
    /// </summary>
    private void OnBuyResult(bool isComplete)
    {
        if (isComplete)
        {
            // The flag is not saved in this method; it is written to disk by the SavePlayerData
            // call in OnDisable.
            Singleton<PlayerDataService>.Instance.GetPlayerData().isPremiumGame = true;
            iconPriceAds.SetActive(false);
            iconRemovedAds.SetActive(true);
            priceremoveAdsText.gameObject.SetActive(false);
        }
        else
        {
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(813));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
    }

    public void Buy50Diamond()
    {
        // This row is bought with a rewarded video, not with IAPService.
        OnWatchVideoReward();
    }

    public void BuyAllIap()
    {
        Debug.Log("BUY ITEM ALL ");
        IAPService.Instance.BuyItemWithProductID(IAP_ITEM.VIP_PASS, OnCompleteAllIap);
    }

    /// <summary>
    /// Mirrors the VIP branch of CheckIapBuyed, then shows localized string 814, the success text
    /// every purchase callback here shows.
    /// </summary>
    private void OnCompleteAllIap(bool isSuccess)
    {
        if (isSuccess)
        {
            Singleton<PlayerDataService>.Instance.UnlockBalls();
            Singleton<PlayerDataService>.Instance.UnlockRoads();
            Singleton<PlayerDataService>.Instance.UnlockSongs();
            bannerVipPass.gameObject.SetActive(false);
            btnBuyAllBalls.gameObject.SetActive(false);
            btnBuyAllSongs.gameObject.SetActive(false);
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsVipPass = true;
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuyBalls = true;
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuySongs = true;
            Singleton<PlayerDataService>.Instance.SavePlayerData();
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(814));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);

            // UpdateIap is given the same product id that CheckIapBuyed looks up in IapDictionary
            // on later opens.
            Singleton<PlayerDataService>.Instance.UpdateIap("galaxyrun.vippass");
        }
        else
        {
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(813));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
    }

    public void Buy500Diamond()
    {
        Debug.Log("BUY ITEM 500 ");
        IAPService.Instance.BuyItemWithProductID(IAP_ITEM.DIAMONDS_500, OnComplete500Diamond);
    }

    private void OnComplete500Diamond(bool isSuccess)
    {
        if (isSuccess)
        {
            // The amount added comes from mainGameConfigs, which also supplies the number shown in
            // this row's localized text.
            Singleton<PlayerDataService>.Instance.AddDiamond(
                SingletonMono<MainGameManager>.Instance.mainGameConfigs.DIAMOND_VIDEO_IAP_500);
            // The label is set at once, with no rolling tween as in the video reward path.
            lbDiamond.text = Singleton<PlayerDataService>.Instance.GetPlayerData().diamond.ToString();
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(814));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
        else
        {
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(813));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
    }

    public void Buy1500Diamond()
    {
        Debug.Log("BUY ITEM 1500 ");
        IAPService.Instance.BuyItemWithProductID(IAP_ITEM.DIAMOND_1500, OnComplete1500Diamond);
    }

    private void OnComplete1500Diamond(bool isSuccess)
    {
        if (isSuccess)
        {
            // Same as the 500 pack, using DIAMOND_VIDEO_IAP_1500.
            Singleton<PlayerDataService>.Instance.AddDiamond(
                SingletonMono<MainGameManager>.Instance.mainGameConfigs.DIAMOND_VIDEO_IAP_1500);
            lbDiamond.text = Singleton<PlayerDataService>.Instance.GetPlayerData().diamond.ToString();
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(814));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
        else
        {
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(813));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
    }

    public void BuyAllSongs()
    {
        Debug.Log("BUY ITEM all song");
        IAPService.Instance.BuyItemWithProductID(IAP_ITEM.COLLECTION_PACK, OnCompleteAllSongs);
    }

    private void OnCompleteAllSongs(bool isSuccess)
    {
        if (isSuccess)
        {
            // Unlocks and saves before calling UpdateIap with the collection pack id, the id
            // CheckIapBuyed looks up.
            Singleton<PlayerDataService>.Instance.UnlockSongs();
            btnBuyAllSongs.gameObject.SetActive(false);
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuySongs = true;
            Singleton<PlayerDataService>.Instance.SavePlayerData();
            Singleton<PlayerDataService>.Instance.UpdateIap("galaxyrun.collectionpack");

            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(814));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
        else
        {
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(813));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
    }

    public void BuyAllBalls()
    {
        Debug.Log("BUY ITEM all ball ");
        IAPService.Instance.BuyItemWithProductID(IAP_ITEM.DECOTION_PACK, OnCompleteAllBalls);
    }

    private void OnCompleteAllBalls(bool isSuccess)
    {
        if (isSuccess)
        {
            // The decotionpack unlocks roads along with balls, as in CheckIapBuyed.
            Singleton<PlayerDataService>.Instance.UnlockBalls();
            Singleton<PlayerDataService>.Instance.UnlockRoads();
            btnBuyAllBalls.gameObject.SetActive(false);
            Singleton<PlayerDataService>.Instance.GetPlayerData().IapPurchase.IsBuyBalls = true;
            Singleton<PlayerDataService>.Instance.SavePlayerData();
            Singleton<PlayerDataService>.Instance.UpdateIap("galaxyrun.decotionpack");
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(814));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
        else
        {
            string message = string.Format(SingletonMono<CyraraLocalization>.Instance.GetString(813));
            HUDSceneCtrl.Instance.ShowMessageLayer(message);
        }
    }

    #endregion

    /// <summary>
    /// Plays a 0.4 s flight of the diamond icon and grants the reward only when the flight
    /// completes, so the count and label change after the animation.
    /// </summary>
    private void EffectFlyDiamond()
    {
        iconDiamond.gameObject.SetActive(true);
        // Resetting to the start point first means a second reward replays the whole flight
        // instead of starting from where the last one stopped.
        iconDiamond.transform.position = diamondPosBegin.transform.position;
        iconDiamond.DOMove(diamondPosEnd.transform.position, 0.4f).OnComplete((() =>
        {
            Singleton<PlayerDataService>.Instance.AddDiamond(
                SingletonMono<MainGameManager>.Instance.mainGameConfigs.DIAMOND_VIDEO_REWARD);
            OnDiamondChange();
            iconDiamond.gameObject.SetActive(false);
        })).Play();
    }

    private void OnDiamondChange()
    {
        // Reads the total after AddDiamond has run, so the tween rolls to the new value.
        float toVal = Singleton<PlayerDataService>.Instance.GetPlayerData().diamond;
        SingletonMono<AnalycticService>.Instance.LogEvent("RV_Diamond");
        // The numeral scramble runs for 1 s after a 0.5 s delay; the completion then writes the
        // stored count again, so the label matches saved data even if the count changed during the
        // tween.
        lbDiamond.DOText(toVal.ToString(), 1, false, ScrambleMode.Numerals).SetDelay(0.5f).OnComplete((() =>
        {
            lbDiamond.text = Singleton<PlayerDataService>.Instance.GetPlayerData().diamond.ToString();
        })).Play();
    }
}
