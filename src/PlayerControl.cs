/*
 * Drives a three-lane runner character: each frame it turns mouse or touch swipes into lane
 * changes, jumps and slides, then moves a CharacterController forward at a slowly rising speed
 * while steering x toward the lane marker chosen in toObject. Update always polls input first, but
 * gravity, movement and the idle animation run only while GameMain.GameState is ING. Prop hits
 * lead into Die or RandomDie, which check GameMain's relief and invincible flags, set the state to
 * FAIL and schedule the death panel. In the tutorial record, death starts a coroutine instead,
 * which rewinds the death animation and puts the player back at a nearby tutorial section start.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {

    public delegate void JumperDelegate();

    public delegate void DownDelegate();

    public delegate void ControlDelegate(Control_Direction Direction);

    public CharacterController controller;


    public Panel_Tutorial panel_tutorial;

    ///// <summary>
    ///// 当前移动速度 
    ///// </summary>
    public Vector3 moveVelocity = new Vector3(0, 0, 0);

    /// <summary>
    /// Lane markers; the x of toObject[toIndext] is the x the player steers toward, and Left/Right
    /// keep the index within 0..2.
    /// </summary>
    public GameObject[] toObject;

    /// <summary>
    /// True once the start point of the current press is recorded; cleared on release and after a
    /// swipe is recognised.
    /// </summary>
    public bool haveTouch = false;

    public Vector3 startPoint;

    /// <summary>
    /// JumperEvent fires only on a grounded jump; DownEvent fires on every down swipe accepted
    /// while ING; ControlEvent fires for left and right swipes before the game-state check.
    /// </summary>
    public event JumperDelegate JumperEvent;

    public event DownDelegate DownEvent;

    public event ControlDelegate ControlEvent;

    public float jumpVelocity;

    public Animation ani;

    /// <summary>
    /// 1 after press, 2 once a swipe has been taken from this press (blocks more until release), 0
    /// after release.
    /// </summary>
    public int touchState;

    /// <summary>
    /// Amount per second subtracted from moveVelocity.y while airborne.
    /// </summary>
    public float gravityDown = 5;

    /// <summary>
    /// Current lane index, starting in the middle lane 1.
    /// </summary>
    public int toIndext = 1;

    /// <summary>
    /// Forward z speed; grows toward maxSpeed in Update and is scaled by SetStartSpeed.
    /// </summary>
    public float startSpeed = 0.3f; // 初始速度

    /// <summary>
    /// -1 means no override; any other value replaces the forward speed in CheckMove.
    /// </summary>
    float propSpeed = -1;

    public float maxSpeed;  // 跑最大速度

    public bool isDie;

    /// <summary>
    /// Counts non-tutorial deaths: the first two show the death panel, later ones go straight to
    /// ButtonReliveNo.
    /// </summary>
    public int endTimes;

    public GUICamera guiCamera;

    /// <summary>
    /// Slide window kept true for 1.5 seconds after a down swipe; Prop Down obstacles only kill
    /// while it is false.
    /// </summary>
    public bool isDown;

    float downTime;

    /// <summary>
    /// Name of the last death clip, played backward by AnimGoBack.
    /// </summary>
    string animName;

    bool isGoBack;//教程死亡后正在返回

    void Start()
    {
        // Cap is twice the initial speed, e.g. 0.3 gives maxSpeed 0.6.
        maxSpeed = startSpeed * 2;
    }

    public GameMain gameMain;

    void Update()
    {
        // Polled before the state check, so swipes still raise ControlEvent when the game is not
        // running.
        CheckPlayerControl();
        if (GameMain.GameState != GameState.ING)
        {
            return;
        }


        if (startSpeed < maxSpeed)
        {
            // Grows by 0.05 per second, so 0.3 reaches 0.6 after about 6 seconds; the last frame
            // can overshoot maxSpeed by one small step.
            startSpeed += ((1 * Time.deltaTime) / 20);
        }
        UseGravity();

        // Record 0 is the tutorial run, where Die leaves the state at ING; movement stops and
        // isGoBack makes sure only one rewind coroutine starts per death.
        if (GlobelValue.TheRecordNumber[0] == 0 && isDie)
        {
            if (!isGoBack)
            {
                isGoBack = true;
                StartCoroutine(ReturnTothisTutStart());
            }
        }
        else
        {
            CheckMove();
            ControllerMove();
        }

        // Once a one-shot clip ends, the base clip resumes: Run while accelerating, Normal
        // otherwise.
        if (!ani.isPlaying)
        {
            if (gameMain.isAccelerate)
            {
                PlayAni("Run");
            }
            else
            {
                PlayAni("Normal");
            }
        }

        // Ends the slide window that Down opened.
        if (isDown && Time.time > downTime)
        {
            isDown = false;
        }
    }

    void FixedUpdate()
    {
    }

    void UseGravity()
    {
        // Up sets y to jumpVelocity and this subtraction pulls it back down while airborne.
        if (!controller.isGrounded)
        {
            moveVelocity.y -= Time.deltaTime * gravityDown;
        }
    }

    void CheckMove()//检测移动信息
    {
        moveVelocity.z = startSpeed;
        if (propSpeed != -1)
        {
            moveVelocity.z = propSpeed;
        }

        // Positive x means the player is to the right of the target lane.
        Vector3 toPosition = transform.position - toObject[toIndext].transform.position;

        float toPosition_x = 0;
        // Dead zone of 0.2; outside it the side speed equals startSpeed toward the lane, e.g.
        // player x 3, lane x 0 gives toPosition.x 3 and moveVelocity.x -startSpeed.
        if (Mathf.Abs(toPosition.x) > 0.2f)
        {
            if (toPosition.x > 0)
            {
                toPosition_x = -startSpeed;
            }
            else
            {
                toPosition_x = startSpeed;
            }
        }
        moveVelocity.x = toPosition_x;
    }

    void ControllerMove()//控制器设置位置
    {
        controller.Move(moveVelocity * Time.deltaTime);
        // Within 1 unit after the move, x snaps exactly onto the lane, which ends the side drift.
        if (Mathf.Abs((transform.position - toObject[toIndext].transform.position).x) < 1)
        {
            Vector3 newPosition = transform.position;
            newPosition.x = toObject[toIndext].transform.position.x;
            transform.position = newPosition;
        }
    }

    void CheckPlayerControl()   //检测玩家操作
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchState = 1;
        }

        if (Input.GetMouseButtonUp(0))
        {
            touchState = 0;
            haveTouch = false;
        }


        // The first held frame records the start point; later frames measure the drag from it.
        if (Input.GetMouseButton(0) && touchState != 2)
        {
            if (!haveTouch)
            {
                startPoint = Input.mousePosition;
                haveTouch = true;
            }
            else
            {
                Vector3 currentMousePosition = Input.mousePosition;
                Vector3 touchDistance = currentMousePosition - startPoint;
                // Threshold of 20 pixels; a drag of (-30, 10) has length about 31.6, |x| > |y| and
                // x < 0, so it calls Left.
                if (touchDistance.magnitude > 20)   // 移动距离足够大
                {
                    // Locks out further swipes until the button is released.
                    touchState = 2;
                    haveTouch = false;
                    if (Mathf.Abs(touchDistance.x) > Mathf.Abs(touchDistance.y))
                    {
                        if (touchDistance.x < 0)  //左右判断
                        {
                            Left();
                        }
                        else
                        {
                            Right();
                        }
                    }
                    else
                    {
                        if (touchDistance.y > 0)    //上下判断
                        {
                            Up();
                        }
                        else
                        {
                            Down();
                        }
                    }
                }
            }
        }
    }

    void Left()
    {
        if (ControlEvent != null)
        {
            ControlEvent(Control_Direction.Left);
        }
        if (GameMain.GameState != GameState.ING)
        {
            return;
        }
        // Left stops at lane 0 and Right at lane 2, so extra swipes only play no animation.
        if (toIndext > 0)
        {
            toIndext--;
            PlayAni("Left");
        }
    }

    void Right()
    {
        if (ControlEvent != null)
        {
            ControlEvent(Control_Direction.Right);
        }
        if (GameMain.GameState != GameState.ING)
        {
            return;
        }
        if (toIndext < 2)
        {
            toIndext++;
            PlayAni("Right");
        }
    }

    void Up()
    {
        if (GameMain.GameState != GameState.ING)
        {
            return;
        }
        // Jump only from the ground, so no second jump in the air.
        if (controller.isGrounded)
        {
            if (JumperEvent != null)
            {
                JumperEvent();
            }
            moveVelocity.y = jumpVelocity;
            // Integer Range excludes the upper bound, so this picks Up_0 or Up_1.
            int index = UnityEngine.Random.Range(0, 2);
            PlayAni("Up_" + index);
        }
    }

    void Down()
    {
        if (GameMain.GameState != GameState.ING)
        {
            return;
        }
        // In the air a down swipe slams the player down; the slide animation and isDown window
        // apply either way.
        if (!controller.isGrounded)
        {
            moveVelocity.y = -jumpVelocity;
        }

        if (DownEvent != null)
        {
            DownEvent();
        }
        int index = UnityEngine.Random.Range(0, 2);
        PlayAni("Down_" + index);
        isDown = true;
        downTime = Time.time + 1.5f;
    }

    /// <summary>
    /// Launches at double jump speed without any ground or state check, using Up_2, a clip the
    /// random jump never picks.
    /// </summary>
    public void PropFly()
    {
        moveVelocity.y = jumpVelocity * 2;
        PlayAni("Up_2");
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Only Cart and Car props are handled here; other types act through Prop's own triggers.
        Prop prop = hit.collider.GetComponent<Prop>();
        if (prop != null)
        {
            switch (prop.propType)
            {
                case PropType.Cart:
                    Vector3 toPosition = prop.transform.position - transform.position;
                    // During relief hits are ignored.
                    if (gameMain.isRelief)
                    {
                        return;
                    }
                    // Invincibility is used up by the hit: it is switched off and Relief is called
                    // instead of dying.
                    if (gameMain.isInvincible)   // 无敌状态，这个副作用取消
                    {
                        gameMain.SetInvincible(false);
                        gameMain.Relief();
                        guiCamera.panel_Particle.ShowInvincible(2);
                    }
                    else
                    {
                        // Within 2 units sideways and ahead of the player counts as head-on and
                        // plays Die_2; any other hit picks a random death.
                        if (Mathf.Abs(toPosition.x) < 2 && toPosition.z > 0)
                        {
                            Die("Die_2");
                        }
                        else
                        {
                            RandomDie();
                        }
                    }
                    break;

                case PropType.Car:
                    Vector3 toPosition_Car = prop.transform.position - transform.position;

                    if (gameMain.isRelief)   // 复活时刻，这个副作用取消
                    {
                        return;
                    }

                    if (gameMain.isInvincible)   // 无敌状态，这个副作用取消
                    {
                        gameMain.SetInvincible(false);
                        gameMain.Relief();
                        guiCamera.panel_Particle.ShowInvincible(2);
                    }
                    else
                    {
                        if (Mathf.Abs(toPosition_Car.x) < 2 && toPosition_Car.z > 0)
                        {
                            Die("Die_2");
                        }
                        else
                        {
                            RandomDie();
                        }
                    }
                    break;
            }
        }
    }

    public void RandomDie()
    {
        // Same invincibility rule as vehicle hits, so obstacle props from Prop also consume it.
        if (gameMain.isInvincible)   // 无敌状态，这个副作用取消
        {
            gameMain.SetInvincible(false);
            gameMain.Relief();
            guiCamera.panel_Particle.ShowInvincible(2);
            return;
        }
        string[] dies = new string[]{"Die_0","Die_1","Die_3"};

        // Range(0, 3) picks one of the three clip names.
        Die(dies[UnityEngine.Random.Range(0, dies.Length)]);
    }

    public void Die(string Name)
    {
        // Stored even when already dead, so AnimGoBack rewinds the last requested clip.
        animName = Name;
        if (isDie)
        {
            return;
        }
        ZSound.zSound.PlaySound("end", false, SourceType.Fx, "Sound/");
        // Played before isDie is set, because PlayAni refuses to play while dead.
        PlayAni(Name);
        isDie = true;
        // The tutorial record skips FAIL and the panel, leaving Update to run the rewind.
        if (GlobelValue.TheRecordNumber[0] != 0)    //第一次新手体验 不用显示 死亡界面
        {

            GameMain.GameState = GameState.FAIL;
            if (endTimes < 2)
            {
                // Gets the count before the increment below, so the panel receives 0 and then 1.
                StartCoroutine("DieTime", endTimes);
            }
            else
            {
                //直接复活失败
                guiCamera.ButtonReliveNo();
            }
            endTimes++;
        }
    }

    /// <summary>
    /// 延时显示死亡面板
    /// </summary>
    /// <returns></returns>
    IEnumerator DieTime(int StateTimes)
    {
        // One second of delay lets the death clip play before the panel appears.
        yield return new WaitForSeconds(1);
        guiCamera.ShowDiePanel(StateTimes);
    }

    /// <summary>
    /// Waits one second, then shows the chest panel.
    /// </summary>
    IEnumerator ChestTime()
    {
        yield return new WaitForSeconds(1);
        guiCamera.ShowPanelChest(true);
    }



    /// <summary>
    /// Blocked while dead so nothing overrides the death pose; AnimGoBack drives ani directly.
    /// </summary>
    public void PlayAni(string Name)
    {
        if (isDie)
        {
            return;
        }
        ani.Play(Name);
    }

    public void SetAni(Animation StateAni)
    {
        ani = StateAni;
    }

    /// <summary>
    /// Pass -1 to clear the override.
    /// </summary>
    public void SetPropSpeed(float StateSpeed)
    {
        propSpeed = StateSpeed;
    }

    /// <summary>
    /// Multiplies and leaves maxSpeed alone, e.g. 0.4 times 1.5 gives 0.6, which stops further
    /// growth.
    /// </summary>
    public void SetStartSpeed(float State)
    {
        startSpeed *= State;
    }



    /// <summary>
    /// After 1.5 seconds each tutorial marker whose z lies at or up to 30 units behind the player
    /// sets the target z to that marker, keeping x; later markers win, and with no match the target
    /// stays the origin.
    /// </summary>
    IEnumerator ReturnTothisTutStart()
    {
        Vector3 thisTutStartPos = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(1.5f);

        if (gameObject.transform.position.z >= panel_tutorial.Left.transform.position.z)
        {
            if (gameObject.transform.position.z < panel_tutorial.Left.transform.position.z + 30)
            {
                thisTutStartPos = new Vector3(gameObject.transform.position.x, 0, panel_tutorial.Left.transform.position.z);
            }

        }

        if (gameObject.transform.position.z >= panel_tutorial.Down.transform.position.z)
        {

            if (gameObject.transform.position.z < panel_tutorial.Down.transform.position.z + 30)
            {
                thisTutStartPos = new Vector3(gameObject.transform.position.x, 0, panel_tutorial.Down.transform.position.z);
            }

        }

        if (gameObject.transform.position.z >= panel_tutorial.Right.transform.position.z)
        {
            if (gameObject.transform.position.z < panel_tutorial.Right.transform.position.z + 30)
            {
                thisTutStartPos = new Vector3(gameObject.transform.position.x, 0, panel_tutorial.Right.transform.position.z);
            }
        }

        if (gameObject.transform.position.z >= panel_tutorial.Up.transform.position.z)
        {
            if (gameObject.transform.position.z < panel_tutorial.Up.transform.position.z + 30)
            {
                thisTutStartPos = new Vector3(gameObject.transform.position.x, 0, panel_tutorial.Up.transform.position.z);
            }

        }
        AnimGoBack();
        // Assigned as localPosition with y 0.
        gameObject.transform.localPosition = thisTutStartPos;

        // Clearing both flags lets Update resume movement and a later death start a new rewind.
        isDie = false;
        isGoBack = false;
    }

    /// <summary>
    /// Moves the clip to its end and plays it at speed -5, so the death animation runs backward
    /// five times faster.
    /// </summary>
    void AnimGoBack()
    {
        ani.Stop();
        ani[animName].time = ani[animName].clip.length;
        ani[animName].speed = -5f;
        ani.CrossFade(animName);

    }
}
