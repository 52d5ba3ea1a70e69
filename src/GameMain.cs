/*
 * Drives one game run. Awake loads saved selections and counters, and Start picks the background
 * music. Each frame after that, Update turns this object's travel along z into a score, refreshes
 * the menu coin label and the buttons driven by stored flags, and ends timed power-ups. Magnet,
 * accelerate and invincible follow one pattern: a Set method stores an end time taken from
 * Time.time, and CheckPropTime turns the effect off once that time has passed. Coins picked up
 * during a run stay in addGold until GameEnd adds them to the saved total. Shop purchases go
 * through PayGold, which refuses any spend that would leave the total below zero.
 */
using UnityEngine;
using System.Collections;


public class GameMain : MonoBehaviour
{

    public delegate void AddGoldDelegate();
    public delegate void GameEnd_Delegate();

    /// <summary>
    /// Assigned in Start, not Awake, so it is still null while other scene objects run their Awake.
    /// </summary>
    public static GameMain Instance;

    public Service service;
    public PlayerControl playerControl;
    public GUICamera guiCamera;
    public StartCamera startCamera;

    /// <summary>
    /// Static, so it is shared by every GameMain and can be read without going through Instance.
    /// </summary>
    public static int GameState;//0 开始NGUI界面；1游戏中；2死亡了继续NGui界面

    public ParticleSystem addGoldShow;
    /// <summary>
    /// Five times the distance travelled along z since Start, recomputed every frame in Update.
    /// </summary>
    public float score;
    /// <summary>
    /// Coins picked up in the current run; they are added to the saved total only in GameEnd.
    /// </summary>
    public int addGold;

    private Vector3 playerStartPoint;

    public event AddGoldDelegate AddGoldEvent;
    public event GameEnd_Delegate GameEnd_Event;

    public State curState { get; set; }

    public PlayerChange playerChange;
    public ShowObject showSkateboard;//显示滑板

    public BoxCollider remProp;//复活碰撞器
    public BoxCollider remPropAccelerate;//加速上面的红色碰撞器

    public GameObject[] magent_Object;//磁力带上的特效
    public bool isMagnet;
    public float magnetTime;

    public GameObject[] accelerate_Object;//加速上的特效
    public bool isAccelerate;
    public float accelerateTime;
    public ParticleSystem particleAccelerate;//加速粒子特效

    public bool isInvincible;
    public float invincibleTime;
    public ParticleSystem particle_Invincible;//无敌粒子特效
    public GameObject[] invincible_Object;//无敌上面的效果

    public bool isRelief;//是否以及清除了障碍物，罐头表面镜子
    public ShowBar showBar;//显示条
    /// <summary>
    /// Runs from 0 to 1. Update raises it while in game, and UseShowBar resets it to 0.
    /// </summary>
    public float showBarValue;//记录进度条值
    public int baoxiangCount;//表示箱子出现的个数

    public int maxScore;//表示当前玩家的最高记录

    public int select_Player;//当前玩家选择的人物
    public int select_Skateboard;//当前玩家选择滑板

    public ShowObject[] showObject;//需要解锁的东西[人物+滑板]

    /// <summary>
    /// magnetAddGold counts coins taken while the magnet is on; allMagnetAddGold is the stored
    /// running total, saved again in GameEnd.
    /// </summary>
    public int magnetAddGold = 0;
    public int allMagnetAddGold = 0;

    public float gameTime;

    /// <summary>
    /// Prices indexed by player number, with index 0 free. SelectPlayer negates the entry before
    /// passing it to PayGold.
    /// </summary>
    private int[] pay_Player = { 0, 1000, 65000, 11000, 15000, 6500 };
    private int[] pay_Skateborad = { 0, 100, 1500, 32000, 16000, 15000, 6500, 2100 };
    /// <summary>
    /// Running sum of every amount passed to a successful PayGold, saved each time. Purchases pass
    /// negative amounts, so this value falls as coins are spent.
    /// </summary>
    public int allPayGold;

    public bool isDele;

    void Awake()
    {
        if (isDele)
        {
        }
        // The property writes this to PlayerPrefs, so every later !Unity_Editor check in this file
        // passes and the service calls run.
        GlobelValue.Unity_Editor = false;

        // Loads the stored counters array; Start and StartOpenPrizeDraw write it back after
        // changing an entry.
        GlobelValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);


        // Loads the saved auto-open date into GlobelValue; on first launch this also seeds that
        // date and saves it.
        GlobelValue.ReadLastZhuanpanAutoOpenDate();
        // The prize draw opens by itself only when counter 3 is exactly 3 and video is enabled.
        // StartOpenPrizeDraw resets the counter to 0, so the next auto-open needs it to be 3
        // again.
        if (GlobelValue.TheRecordNumber[3] == 3 && GlobelValue.VideoAppear == 1)
        {
            StartOpenPrizeDraw();
        }
        // Runs as a coroutine, so the service queries wait 0.3 seconds instead of running inside
        // Awake.
        StartCoroutine(StartCallAndroid());

        allMagnetAddGold = PlayerPrefs.GetInt("allMagnetAddGold");

        select_Player = PlayerPrefs.GetInt("select_Player");

        if (!PlayerPrefs.HasKey("select_Skateboard"))
        {
            select_Skateboard = 0;
        }
        else
        {
            select_Skateboard = PlayerPrefs.GetInt("select_Skateboard");
        }

        // Runs in Awake so the chosen board is already shown before the first frame.
        showSkateboard.ShowIndext(select_Skateboard);

        allPayGold = PlayerPrefs.GetInt("allPayGold");
    }

    void Start()
    {
        Instance = this;
        // Awake has set Unity_Editor to false, so this call is made.
        if (!GlobelValue.Unity_Editor)
        {
            service.CallInMenu();
        }
        // Entry 2 is 0 only until the first launch reaches this point; it is then incremented and
        // saved, so only the first launch is certain to get game_bgm.
        if (GlobelValue.TheRecordNumber[2] == 0)
        {
            ZSound.zSound.PlaySound("game_bgm", true, SourceType.Bg, "Sound/");
            GlobelValue.TheRecordNumber[2]++;
            PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobelValue.TheRecordNumber);
        }
        else
        {
            // With int arguments Random.Range excludes the upper bound, so this yields 0 or 1 and
            // each track has an equal chance.
            switch (Random.Range(0, 2))
            {
                case 0:
                    ZSound.zSound.PlaySound("bg", true, SourceType.Bg, "Sound/");

                    break;

                case 1:
                    ZSound.zSound.PlaySound("game_bgm", true, SourceType.Bg, "Sound/");

                    break;
                default:

                    break;
            }
        }

        // Score and MoveDistance measure this object's own z position from the point stored here.
        playerStartPoint = transform.position;

        maxScore = PlayerPrefs.GetInt("maxScore");
    }

    void Update()
    {
        // Refreshes the menu coin label from PlayerPrefs every frame, so changes made elsewhere
        // still show up.
        UpdateGold();
        // Each flag is read from PlayerPrefs every frame, so the buttons follow any change to the
        // stored flags within one frame.
        if (GlobelValue.VideoAppear == 1)
        {
            guiCamera.Button_Video.SetActive(true);
        }
        else
        {
            guiCamera.Button_Video.SetActive(false);
        }

        if (GlobelValue.CommentAppear == 1)
        {
            guiCamera.Button_Comment.SetActive(true);
            guiCamera.panel_End_CommentBtn.SetActive(true);
        }
        else
        {
            guiCamera.Button_Comment.SetActive(false);
            guiCamera.panel_End_CommentBtn.SetActive(false);
        }

        if (GlobelValue.HongbaoAppear == 1)
        {
            guiCamera.Button_Hongbao.SetActive(true);
        }
        else
        {
            guiCamera.Button_Hongbao.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            AddGold();
        }

        // Example: 20 units along z in either direction gives a score of 100, because Mathf.Abs
        // removes the sign.
        score = Mathf.Abs(transform.position.z - playerStartPoint.z) * 5;

        guiCamera.game_Score.text = ((int)score) + "";

        CheckPropTime();

        // Game time and the bar advance only once StartGameTime or Relief has set the state to
        // ING.
        if (GameState == global::GameState.ING)
        {
            gameTime += Time.deltaTime;

            // Adding deltaTime/60 each frame fills the bar after 60 seconds of play; the second
            // check clamps the last frame's overshoot back to 1.
            if (showBarValue < 1)
            {
                showBarValue += Time.deltaTime / 60;
            }
            if (showBarValue > 1)
            {
                showBarValue = 1;
            }
            showBar.SetSlider(showBarValue);
        }

    }

    /// <summary>
    /// 返回当前主角移动的距离
    /// </summary>
    /// <returns></returns>
    public float MoveDistance()
    {
        // The same distance used for the score, without the factor of 5.
        return Mathf.Abs(transform.position.z - playerStartPoint.z);
    }

    /// <summary>
    /// 检测道具时间
    /// </summary>
    public void CheckPropTime()
    {
        // Each effect ends on the first frame where Time.time is past its stored end time. The
        // test is strict, so a duration of 0 ends the effect on the next frame.
        if (isMagnet)
        {
            if (Time.time > magnetTime)
            {
                SetMagnet(false, 0);
            }
        }

        if (isAccelerate)
        {
            if (Time.time > accelerateTime)
            {
                SetAccelerate(false, 0);
            }
        }

        if (isInvincible)
        {
            if (Time.time > invincibleTime)
            {
                SetInvincible(false, 0);
            }
        }
    }

    public void SetMagnet(bool State, float StateTime)
    {
        isMagnet = State;
        if (magent_Object != null)
        {
            // Only the effect at select_Player is toggled, and only if that index is below
            // showPlayer.Length, so the effect array needs an entry at that index. SetAccelerate
            // and SetInvincible use the same loop.
            for (int i = 0; i < playerChange.showPlayer.Length; i++)
            {
                if (i == select_Player)
                {
                    magent_Object[i].SetActive(State);
                }
            }
        }
        if (State)
        {
            ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
            // Turning the magnet off leaves magnetTime unchanged; isMagnet alone decides whether
            // CheckPropTime looks at it.
            magnetTime = Time.time + StateTime;
        }
    }

    public void SetAccelerate(bool State, float StateTime)
    {
        isAccelerate = State;
        if (accelerate_Object != null)
        {
            for (int i = 0; i < playerChange.showPlayer.Length; i++)
            {
                if (i == select_Player)
                {
                    accelerate_Object[i].SetActive(State);
                }
            }
        }
        if (State)
        {
            ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
            accelerateTime = Time.time + StateTime;

            // The boosted speed is three times the current forward velocity, so 10 becomes 30.
            playerControl.SetPropSpeed(playerControl.moveVelocity.z * 3);

            particleAccelerate.Play();

            playerControl.PlayAni("Run");
        }
        else
        {
            // Turning acceleration off passes -1 instead of a speed, then returns the player to
            // the Normal animation.
            playerControl.SetPropSpeed(-1);
            particleAccelerate.Stop();

            playerControl.PlayAni("Normal");

        }

        // This collider is enabled exactly while acceleration is on.
        remPropAccelerate.enabled = State;
    }

    public void SetInvincible(bool State, float StateTime = 0)
    {
        isInvincible = State;

        // Also set when the effect is turned off; with the default duration this is simply
        // Time.time.
        invincibleTime = Time.time + StateTime;

        if (State)
        {
            ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
        }
        if (invincible_Object != null)
        {
            for (int i = 0; i < playerChange.showPlayer.Length; i++)
            {
                if (i == select_Player)
                {
                    invincible_Object[i].SetActive(State);
                }
            }
        }

        if (State)
        {
            particle_Invincible.Play();
        }
        else
        {
            particle_Invincible.Stop();
        }
    }

    public void AddGold()
    {

        addGold++;
        guiCamera.game_Gold.text = addGold + "";

        addGoldShow.Play();

        // Coins picked up while the magnet is on also count toward both magnet totals.
        if (isMagnet)
        {
            magnetAddGold++;
            allMagnetAddGold++;

        }

        ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");

        if (AddGoldEvent != null)
        {
            AddGoldEvent();
        }
    }

    public void StartGame()
    {
        StartCoroutine("StartGameTime");
        curState = State.Game;
        if (!GlobelValue.Unity_Editor)
        {
            service.CallInGame();
        }
    }

    IEnumerator StartGameTime()
    {
        playerControl.ani.Play("Start");
        startCamera.StartGame(true);
        yield return new WaitForSeconds(0.5f);

        ZSound.zSound.PlaySound("start", false, SourceType.Fx, "Sound/");

        GameState = global::GameState.ING;

        // Skateboards 4 and 6 get SetStartSpeed(1.5f), and 3, 5 and 7 get the start acceleration
        // display; every other board gets neither.
        if (select_Skateboard == 4 || select_Skateboard == 6)
        {
            playerControl.SetStartSpeed(1.5f);
        }

        if (select_Skateboard == 3 || select_Skateboard == 5 || select_Skateboard == 7)//罐头起步加速一秒
        {
            guiCamera.StartShowAccelearte();
        }

    }

    /// <summary>
    /// Adds a signed amount to the saved coins and clamps the result at 0, so ChangeGold(-50) with
    /// 30 coins leaves 0.
    /// </summary>
    public void ChangeGold(int State)
    {
        GlobelValue.SavedCoin += State;
        if (GlobelValue.SavedCoin < 0)
        {
            GlobelValue.SavedCoin = 0;
        }
        guiCamera.menu_Gold.text = GlobelValue.SavedCoin + "";
    }

    public void UpdateGold()
    {
        guiCamera.menu_Gold.text = GlobelValue.SavedCoin + "";
    }

    /// <summary>
    /// Applies a signed change only if the balance stays at or above zero. With 1200 coins,
    /// PayGold(-1000) leaves 200 and returns true. With 500 coins the sum is -500, so nothing
    /// changes and it returns false. Positive amounts always succeed.
    /// </summary>
    public bool PayGold(int StateGold)
    {
        int _GlodNum = GlobelValue.SavedCoin;
        _GlodNum += StateGold;

        if (_GlodNum >= 0)
        {
            ChangeGold(StateGold);
            allPayGold += StateGold;
            PlayerPrefs.SetInt("allPayGold", allPayGold);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SelectPlayer(int Indext)
    {
        Debug.LogError("SelectPlayer:" + Indext);
        string _player = ZGameClass.GetPlayer(Indext);
        // "1" shows the player at once and "0" charges pay_Player first. Any other string skips
        // both branches, and the player is still selected with no charge and no display change.
        if (_player == "1")
        {
            playerChange.ChangeShowPlayer(Indext);
        }
        else if (_player == "0")
        {
            // In this branch Indext must fall within pay_Player's six entries.
            bool isPay = PayGold(-pay_Player[Indext]);
            if (isPay)
            {
                ZGameClass.SetPlayer(Indext, "1");
                playerChange.ChangeShowPlayer(Indext);
            }
            else
            {
                // When payment fails, the prompt opens with To_Pay as its callback and the current
                // selection stays unchanged.
                guiCamera.panel_Prompt.ShowPrompt(To_Pay);

                return;
            }
        }

        SetSelect_Player(Indext);

        UpdateShow();
    }

    /// <summary>
    /// Unlocks and selects the player without charging.
    /// </summary>
    public void Reward_Player(int Indext)
    {
        ZGameClass.SetPlayer(Indext, "1");
        playerChange.ChangeShowPlayer(Indext);
        SetSelect_Player(Indext);
        UpdateShow();
    }

    /// <summary>
    /// Callback for the prompt: it always closes the prompt, and a choice of 1 also opens the shop.
    /// </summary>
    void To_Pay(int State)
    {
        guiCamera.panel_Prompt.SetShow(false);
        switch (State)
        {
            case 0:

                break;
            case 1:
                guiCamera.panelShop.SetActive(true);
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Lets each unlockable item refresh its display after a selection or an unlock.
    /// </summary>
    void UpdateShow()
    {
        for (int i = 0; i < showObject.Length; i++)
        {
            showObject[i].UpdateShowState();
        }
    }

    public void SelectSkateboard(int Indext)
    {
        string _player = ZGameClass.GetSkateboard(Indext);
        // Unlike SelectPlayer, any value other than "1" means payment is taken from
        // pay_Skateborad, which has eight entries.
        if (_player == "1")
        {
            showSkateboard.ShowIndext(Indext);

        }
        else
        {
            bool _isPay = PayGold(-pay_Skateborad[Indext]);
            if (_isPay)
            {
                showSkateboard.ShowIndext(Indext);
                ZGameClass.SetSkateboard(Indext, "1");
            }
            else
            {
                guiCamera.panel_Prompt.ShowPrompt(To_Pay);

                return;
            }
        }

        SetSelect_Skateboard(Indext);

        UpdateShow();
    }

    public void Reward_Skateboard(int Indext)
    {
        showSkateboard.ShowIndext(Indext);
        ZGameClass.SetSkateboard(Indext, "1");
        SetSelect_Skateboard(Indext);
        UpdateShow();
    }

    /// <summary>
    /// Saved at once so that Awake restores the choice on the next launch.
    /// </summary>
    void SetSelect_Player(int State)
    {
        select_Player = State;
        PlayerPrefs.SetInt("select_Player", select_Player);
    }

    void SetSelect_Skateboard(int State)
    {
        select_Skateboard = State;
        PlayerPrefs.SetInt("select_Skateboard", select_Skateboard);
    }

    /// <summary>
    /// Revives the player and returns to play. ReTime then keeps isRelief set and remProp enabled
    /// for one second.
    /// </summary>
    public void Relief()
    {
        playerControl.isDie = false;
        GameState = global::GameState.ING;
        StartCoroutine("ReTime");
    }

    IEnumerator ReTime()
    {
        isRelief = true;
        remProp.enabled = true;
        yield return new WaitForSeconds(1);
        remProp.enabled = false;

        isRelief = false;
    }

    public void UseShowBar()
    {
        showBarValue = 0;
        SetAccelerate(true, 10);
    }

    /// <summary>
    /// Only sets the field; unlike SetSelect_Skateboard it neither saves the choice nor refreshes
    /// the display.
    /// </summary>
    public void SelectSkateBoard(int State)
    {
        select_Skateboard = State;
    }

    /// <summary>
    /// Adds the run's coins to the saved total, notifies listeners, then saves the magnet coin
    /// total. addGold itself is not reset here.
    /// </summary>
    public void GameEnd()
    {
        ChangeGold(addGold);
        if (GameEnd_Event != null)
        {
            GameEnd_Event();
        }
        PlayerPrefs.SetInt("allMagnetAddGold", allMagnetAddGold);
    }

    /// <summary>
    /// Stores the value as given; the caller decides whether it beats the old record.
    /// </summary>
    public void SetMaxScore(int MaxScore)
    {
        maxScore = MaxScore;
        PlayerPrefs.SetInt("maxScore", maxScore);
    }

    IEnumerator StartCallAndroid()
    {
        yield return new WaitForSeconds(0.3f);
        if (!GlobelValue.Unity_Editor)
        {
            service.CallGetNoTest();
            service.CallGetNoTest_BL();
            service.CallVideoAppeared();
            service.CallCommentAppeared();
            service.CallHongbaoAppear();
        }

    }

    /// <summary>
    /// Replaces the menu panel with the prize draw panel, stamps the auto-open date with the
    /// current time and saves it. It also resets counter 3 to 0, so the check in Awake fails until
    /// that counter is 3 again.
    /// </summary>
    void StartOpenPrizeDraw()
    {
        guiCamera.panelMenu.SetActive(false);
        guiCamera.panel_PrizeDraw.SetActive(true);
        GlobelValue.LastZhuanpanAutoOpenDate = System.DateTime.Now;
        GlobelValue.RefreshLastZhuanpanAutoOpenDate();
        GlobelValue.TheRecordNumber[3] = 0;
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobelValue.TheRecordNumber);
    }
}
