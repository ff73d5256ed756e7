/*
 * Keeps one shared MainGameConfigs: three flags, false at start, and three diamond amounts, 50,
 * 500 and 1500.
 */
using Evvezo.Utils;

public class MainGameManager : SingletonMono<MainGameManager>
{
    public MainGameConfigs mainGameConfigs = new MainGameConfigs();
}

public class MainGameConfigs
{
    public bool IsBuyDiamond, IsShowContentBuyBall, IsShowContentBuySong;
    public int DIAMOND_VIDEO_REWARD = 50, DIAMOND_VIDEO_IAP_500 = 500, DIAMOND_VIDEO_IAP_1500 = 1500;
}
