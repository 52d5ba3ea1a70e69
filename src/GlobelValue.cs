/*
 * Static store for settings and counters. Each value sits in PlayerPrefs under a fixed key, so it
 * lasts between launches and is read again on every access. Some getters write a default when the
 * key is missing, while others only return one. The two dates are cached in static fields and
 * stored as strings in the invariant culture by their Read and Refresh methods. Int flags use 0
 * and 1, and the bool properties store 1 for true.
 */
using UnityEngine;

public class GlobelValue : MonoBehaviour
{

    /// <summary>
    /// PlayerPrefs key names; the properties below look up their values under these strings.
    /// </summary>
    public static string LastReward = "LastReward";
    public static string Coin = "Coin";
    public static string item1 = "item1";
    public static string item2 = "item2";
    public static string item3 = "item3";
    public static string sevenDayValue = "sevenDayValue";
    public static string videoAppear = "videoAppear";
    public static string commentAppear = "commentAppear";
    public static string hongbaoAppear = "hongbaoAppear";

    public static string getNoTest_BL = "getNoTest_BL";

    /// <summary>
    /// 上一轮的打折
    /// </summary>
    public static string SavedLastReward
    {
        // A missing key is written as "0" first, so from then on the key exists.
        get {
            if (!PlayerPrefs.HasKey(GlobelValue.LastReward)) { PlayerPrefs.SetString("LastReward", "0"); }
            return PlayerPrefs.GetString("LastReward", "0"); }
        set { PlayerPrefs.SetString("LastReward", value); }
    }

    /// <summary>
    /// Cached copy of the date. Only ReadLastZhuanpanAutoOpenDate and
    /// RefreshLastZhuanpanAutoOpenDate move it to and from PlayerPrefs, so callers that change it
    /// must call Refresh to keep the change.
    /// </summary>
    public static System.DateTime LastZhuanpanAutoOpenDate;//最后一次自动开启转盘的日期
    /// <summary>
    /// 读取最后一次开启转盘日期
    /// </summary>
    public static void ReadLastZhuanpanAutoOpenDate()
    {
        string LastDate = PlayerPrefs.GetString("LastZhuanpanAutoOpenDate");
        // GetString returns an empty string for a missing key, so the first run seeds the date to
        // one day before now and saves it at once.
        if (LastDate == "")//没打开过
        {
            LastZhuanpanAutoOpenDate = System.DateTime.Now.AddDays(-1);
            RefreshLastZhuanpanAutoOpenDate();
        }
        else
        {
            try
            {
                // Written and read in the invariant culture, so a change of device locale reads the
                // same date; the catch leaves the field unchanged.
                LastZhuanpanAutoOpenDate = System.DateTime.Parse(LastDate, System.Globalization.CultureInfo.InvariantCulture);
                Debug.Log("读取上次自动开启转盘时间：" + LastZhuanpanAutoOpenDate);
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// 写入最后一次开启转盘日期
    /// </summary>
    public static void RefreshLastZhuanpanAutoOpenDate()
    {
        Debug.Log("保存自动开启转盘时间：" + LastZhuanpanAutoOpenDate);
        PlayerPrefs.SetString("LastZhuanpanAutoOpenDate", LastZhuanpanAutoOpenDate.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Follows the same read, seed and save pattern as the auto-open date, under its own key.
    /// </summary>
    public static System.DateTime LastChoujiangTime;//最后一次抽奖的日期
    /// <summary>
    /// 读取最后一次抽奖日期
    /// </summary>
    public static void ReadLastChoujiangTime()
    {
        string LastDate = PlayerPrefs.GetString("LastChoujiangTime");
        if (LastDate == "")//没打开过
        {
            LastChoujiangTime = System.DateTime.Now.AddDays(-1);
            RefreshLastChoujiangTime();
        }
        else
        {
            try
            {
                // A stored string that fails to parse leaves the field unchanged, as with the
                // auto-open date.
                LastChoujiangTime = System.DateTime.Parse(LastDate, System.Globalization.CultureInfo.InvariantCulture);
                Debug.Log("读取上次抽奖时间：" + LastChoujiangTime);
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// 写入最后一次抽奖日期
    /// </summary>
    public static void RefreshLastChoujiangTime()
    {
        Debug.Log("保存抽奖时间：" + LastChoujiangTime);
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    public static bool unity_editor;
    /// <summary>
    /// 值为0：表示play/dubug
    /// 值为1：表示打包的时候的值
    /// </summary>
    public static bool Unity_Editor
    {
        // A stored 1 reads as true; any other value, including the default 0 for a missing key,
        // reads as false.
        get { return PlayerPrefs.GetInt("unity_editor", 0) == 1 ? true : false; }
        set { PlayerPrefs.SetInt("unity_editor", value ? 1 : 0); }
    }

    /// <summary>
    /// 保存的金币数
    /// </summary>
    public static int SavedCoin
    {
        get
        {
            // Writes 0 when the key is missing, so a fresh install reports 0 coins. The setter
            // stores any value, including a negative one; ChangeGold in GameMain clamps before it
            // sets this.
            if (!PlayerPrefs.HasKey(GlobelValue.Coin))
            {
                PlayerPrefs.SetInt(GlobelValue.Coin, 0);
            }
            return PlayerPrefs.GetInt(GlobelValue.Coin, 0);
        }
        set { PlayerPrefs.SetInt(GlobelValue.Coin, value); }
    }


    public static bool tutorial;
    /// <summary>
    /// 光头像的次数
    /// </summary>
    public static int[] TheRecordNumber;//0表示跑酷地图游戏次数，1表示自行车地图游戏次数，2表示是否播放过背景音乐 ; 3 轮盘视频开启抽奖功能
    /// <summary>
    /// 道具1
    /// </summary>
    public static int Item1
    {
        // A missing key reads as 1 and is not written; Item2 and Item3 behave the same way.
        get { return PlayerPrefs.GetInt(GlobelValue.item1, 1); }
        set { PlayerPrefs.SetInt(GlobelValue.item1, value); }
    }
    /// <summary>
    /// 道具2
    /// </summary>
    public static int Item2
    {
        get { return PlayerPrefs.GetInt(GlobelValue.item2, 1); }
        set { PlayerPrefs.SetInt(GlobelValue.item2, value); }
    }
    /// <summary>
    /// 道具3
    /// </summary>
    public static int Item3
    {
        get { return PlayerPrefs.GetInt(GlobelValue.item3, 1); }
        set { PlayerPrefs.SetInt(GlobelValue.item3, value); }
    }

    /// <summary>
    /// 保存众包其他发来打折消息
    /// </summary>
    public static int SevenDayValue
    {
        // A missing key reads as 0 and is not written.
        get { return PlayerPrefs.GetInt(GlobelValue.sevenDayValue, 0); }
        set { PlayerPrefs.SetInt(GlobelValue.sevenDayValue, value); }
    }

    public static bool getNoTest;

    /// <summary>
    /// 视频是否出现  0不出现；1出现；
    /// </summary>
    public static int VideoAppear
    {
        // Writes 0 for a missing key before reading, as CommentAppear and HongbaoAppear also do,
        // so each flag starts hidden.
        get { if (!PlayerPrefs.HasKey(GlobelValue.videoAppear)) { PlayerPrefs.SetInt(GlobelValue.videoAppear, 0); }
            return PlayerPrefs.GetInt(GlobelValue.videoAppear, 0); }
        set { PlayerPrefs.SetInt(GlobelValue.videoAppear, value); }
    }

    /// <summary>
    /// 评论是否出现  0不出现；1出现；
    /// </summary>
    public static int CommentAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(GlobelValue.commentAppear)) { PlayerPrefs.SetInt(GlobelValue.commentAppear, 0); }
            return PlayerPrefs.GetInt(GlobelValue.commentAppear, 0);
        }
        set { PlayerPrefs.SetInt(GlobelValue.commentAppear, value); }
    }

    /// <summary>
    /// 红包是否出现  0不出现；1出现；
    /// </summary>
    public static int HongbaoAppear
    {
        get
        {
            if (!PlayerPrefs.HasKey(GlobelValue.hongbaoAppear)) { PlayerPrefs.SetInt(GlobelValue.hongbaoAppear, 0); }
            return PlayerPrefs.GetInt(GlobelValue.hongbaoAppear, 0);
        }
        set { PlayerPrefs.SetInt(GlobelValue.hongbaoAppear, value); }
    }

    public static bool GetNoTest
    {
        // Stored the same way as Unity_Editor: only 1 reads as true.
        get { return PlayerPrefs.GetInt("getNoTest", 0) == 1 ? true : false; }
        set { PlayerPrefs.SetInt("getNoTest", value ? 1 : 0); }
    }

    public static int GetNoTest_BL
    {
        // A missing key reads as 100 and is not written.
        get { return PlayerPrefs.GetInt(getNoTest_BL, 100); }
        set { PlayerPrefs.SetInt(getNoTest_BL, value); }
    }
}
