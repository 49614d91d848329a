/// <summary>
/// Sound cue names kept as string constants, each equal to its constant's name. The existing
/// comments sort them into groups: player actions, item pickups, UI clicks, popups and the
/// countdown, result and failure screens, the drum revive, gift packs, obstacles and monsters,
/// entrances and background music. GetItemVoice is the only array and holds fifteen pickup names,
/// item_get0 to item_get14. A caller that picks one by index must stay within 0 to 14, and a new
/// pickup sound means adding an element here.
/// </summary>
public class AudioNameDef
{
    // 跳跃
    public const string jump = "jump";
    // 落地
    public const string luodi = "luodi";
    // 掉下水
    public const string xiahua = "xiahua";
    // 切到横条
    public const string qiedao = "qiedao";
    // 受伤
    public const string hurt = "hurt";
    // 物品获取
    public static readonly string[] GetItemVoice = new string[]{"item_get0","item_get1","item_get2","item_get3","item_get4","item_get5","item_get6","item_get7","item_get8","item_get9","item_get10","item_get11","item_get12","item_get13","item_get14"};
    public const string alive = "alive";
    public const string show = "show";
    public const string attack = "attack";
    public const string item_bouns = "item_bouns";
    public const string UI_win = "UI_win";
    // UI点击
    public const string button = "button";
    public const string button2 = "button2";
    // 背景音乐
    public const string background = "background";
    // 继续模式背景音乐
    public const string Continued = "Continued";
    public const string Continued2="Continued2";
    public const string Continued3 = "Continued3";
    //UI_lose
    public const string UI_lose = "UI_lose";
    //弹窗
    public const string tanchuang = "tanchuang";
    //倒数
    public const string daoshu = "daoshu";
    //gameOpenning
    public const string gameOpenning = "gameOpenning";
    //death
    public const string death = "death";
    //出场
    public const string chuchang = "chuchang";
    //死亡动态
    public const string siwan = "siwan";
    //获得奖励
    public const string huojiang = "huojiang";

    //结算
    public const string jiesuan = "jiesuan";

    //失败
    public const string shibai = "shibai";

    //敲鼓复活
    public const string fuhuo = "fuhuo";

    //场景礼包
    public const string changjinglibao = "changjinglibao";

    //礼包弹出
    public const string libaotanchu = "libaotanchu";

    //选择动作
    public const string kaishi = "kaishi";

    //冲刺
    public const string chongci = "chongci";

    public const string huodexingxing = "huodexingxing";

    //撞击落石
    public const string luoshi = "luoshi";
    //别踩黄怪
    public const string huangguai = "huangguai";
    //别踩红怪
    public const string hongguai = "hongguai";
    //别踩绿怪
    public const string lvguai = "lvguai";
    //吼吼嗨
    public const string haolihai = "haolihai";
    //华
    public const string hua = "hua";
    //出场2
    public const string chuchang2 = "chuchang2";
    //游戏胜利
    public const string shengli = "shengli";

}
