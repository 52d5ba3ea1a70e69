/*
 * Runtime behaviour of a single track item, such as a coin, obstacle, vehicle or pickup, linked to
 * a PropCenter. Update moves Car and Cart props back along z while the player is within 50 units,
 * pulls active Gold props toward the player under the magnet and drops them to normalPoint.y while
 * accelerating. When a Player-tagged collider enters, OnTriggerEnter reports the type to
 * PropCenter and then applies the effect through GameMain or PlayerControl. SetUse switches
 * visuals and colliders on or off and, when switching on, may lay out a coin arc from the
 * goldPoint offsets.
 */
using UnityEngine;

public class Prop : MonoBehaviour
{

    /// <summary>
    /// Active flag; the magnet only pulls Gold props whose flag is true.
    /// </summary>
    public bool isUse;

    public PropType propType;   // 道具类型

    /// <summary>
    /// These carrier children are hidden at Start and shown in OnTriggerStay when a matching pickup
    /// overlaps a PropCar-tagged prop.
    /// </summary>
    public GameObject Baoxiang;//这是一个宝箱的情况

    public GameObject Magent;

    public GameObject Invincible;

    public GameObject Accelerate;

    public MeshRenderer meshRenderer;

    public ParticleSystem showParticle;

    /// <summary>
    /// Offsets from the prop position that ShowState uses to build goldPoint, the coin offsets used
    /// by ShowGold.
    /// </summary>
    public Vector3 centerPoint;

    public Vector3 showState;

    public Vector3[] goldPoint;

    public int goldCount;

    /// <summary>
    /// Backward z speed of Car and Cart props.
    /// </summary>
    public float speed;

    public PropCenter propCenter;

    public GameObject SelfParticle;

    public Collider SelfCollider;

    public Collider[] CeilingCollider;

    public Collider[] collider_Object;

    /// <summary>
    /// Only its y is used, as the height coins drop to during acceleration.
    /// </summary>
    public Vector3 normalPoint;

    public Vector3 n_toPosition;



    void Start()
    {
        if (Baoxiang != null || Magent != null || Invincible != null || Accelerate != null)
        {
            if (Baoxiang != null) { Baoxiang.SetActive(false); }
            if (Magent != null) { Magent.SetActive(false); }
            if (Invincible != null) { Invincible.SetActive(false); }
            if (Accelerate != null) { Accelerate.SetActive(false); }
        }


    }

    void Update()
    {

        CheckMove();        //检测运动
        CheckGold();
    }

    void CheckGold()    //检测金币
    {
        if (propType != PropType.Gold)
        {
            return;
        }
        if (propCenter.gameMain.isMagnet && isUse)
        {

            n_toPosition = (transform.position - propCenter.gameMain.transform.position);
            // Covers coins under 5 units ahead of the player in z, plus every coin behind.
            if (n_toPosition.z < 5)
            {
                //朝玩家移动
                float flySpeed = 30;
                // Only with acceleration too does a coin within 1 unit get collected here;
                // otherwise collection comes from the trigger.
                if (propCenter.gameMain.isMagnet && propCenter.gameMain.isAccelerate)
                {
                    flySpeed = 50;


                    if (Mathf.Abs(n_toPosition.magnitude) < 1)
                    {
                        propCenter.gameMain.AddGold();
                        SetUse(false);
                    }

                }

                // E.g. at 30 units per second and 60 frames per second the coin moves 0.5 units
                // per frame toward the player.
                transform.position += -(n_toPosition.normalized) * (Time.deltaTime * flySpeed);
            }
        }

        //如果玩家遇到加速状态 则呢么所有的金币都 一块儿变成 最低位置 不管目前是否有 收集 ，

        if (propCenter.gameMain.isAccelerate)
        {
            // Runs for every Gold prop, active or not.
            Vector3 newPosition = transform.position;
            newPosition.y = normalPoint.y;
            transform.position = newPosition;
        }

    }


    void CheckMove()    //检测移动
    {
        if (GameMain.GameState != GameState.ING)
        {
            return;
        }
        if (propType == PropType.Car || propType == PropType.Cart)
        {
            // Absolute z distance, so vehicles keep moving while the player is up to 50 units past
            // them as well.
            float disZ = propCenter.player.transform.position.z - transform.position.z;
            if (Mathf.Abs(disZ) < 50)
            {
                transform.position += new Vector3(0, 0, -speed * Time.deltaTime);
            }
        }
    }




    /// <summary>
    /// Editor menu command: a helper object starts at showState and rotates around centerPoint
    /// about the x axis; with showState 45° from up, angle is 90 and goldCount 3 gives steps of
    /// 30°, recording points at 30°, 60° and 90°.
    /// </summary>
    [ContextMenu("ShowState")]
    public void ShowState()
    {
        GameObject newGameObject = new GameObject();
        goldPoint = new Vector3[goldCount];
        newGameObject.transform.position = transform.position + showState;
        Vector3 pointXY = showState - centerPoint;
        float angle = Vector3.Angle(pointXY, Vector3.up) * 2;
        float singleAngle = angle / goldCount;
        for (int i = 0; i < goldPoint.Length; i++)
        {
            newGameObject.transform.RotateAround(transform.position + centerPoint, Vector3.right, singleAngle);
            goldPoint[i] = newGameObject.transform.position - transform.position;
        }
        // DestroyImmediate also works in edit mode, where Destroy is not allowed.
        DestroyImmediate(newGameObject);
    }

    [ContextMenu("ShowStateLine")]
    public void ShowStateLine()
    {

    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player")
        {
            // Either component may be missing on the collider; the Gold, Fly, Jump and Down cases
            // check for that.
            GameMain gameMain = Other.GetComponent<GameMain>();
            PlayerControl player = Other.GetComponent<PlayerControl>();
            if (propCenter != null)
            {
                // PropCenter is told of every type before the effect applies.
                propCenter.AddProp(propType);
            }
            switch (propType)
            {

                case PropType.Gold:     //吃到金币
                    if (gameMain != null)
                    {
                        gameMain.AddGold();
                    }
                    SetUse(false);
                    break;


                case PropType.Fly:      //飞行
                    if (player)
                    {
                        player.PropFly();
                    }
                    break;


                case PropType.Jump:     //障碍物
                    if (player)
                    {
                        player.RandomDie();
                    }
                    break;

                // A Down obstacle is harmless while the player's slide window is open.
                case PropType.Down:
                    if (player && !player.isDown)
                    {
                        player.RandomDie();
                    }
                    break;

                case PropType.Magnet:      // 吃到磁铁
                    {
                        // If the magnet is already on, Item1 is counted instead of renewing it;
                        // the invincible and accelerate cases follow the same pattern.
                        if (gameMain.isMagnet)
                        {
                            GlobelValue.Item1++;
                        }
                        else
                        {
                            propCenter.gameMain.SetMagnet(true, 15);
                        }
                        SetUse(false);
                    }
                    break;

                case PropType.Invincible:      // 吃到无敌

                    {
                        if (gameMain.isInvincible)
                        {
                            GlobelValue.Item2++;
                        }
                        else
                        {
                            propCenter.gameMain.SetInvincible(true, 30);
                        }
                        SetUse(false);
                    }
                    break;

                case PropType.Accelerate:      // 吃到加速

                    {
                        if (gameMain.isAccelerate)
                        {
                            GlobelValue.Item3++;
                        }
                        else
                        {
                            propCenter.gameMain.SetAccelerate(true, 5);
                        }
                        SetUse(false);
                    }
                    break;

                case PropType.Baoxiang:      // 吃到宝箱

                    {
                        propCenter.gameMain.baoxiangCount++;
                        SetUse(false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// A pickup overlapping a PropCar-tagged prop hides itself and shows that prop's matching
    /// child, only if the child exists.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "PropCar")
        {
            if (propType == PropType.Magnet)
            {
                if (other.GetComponent<Prop>().Magent != null)
                {
                    other.GetComponent<Prop>().Magent.SetActive(true);
                    SetUse(false);
                }
            }
            else if (propType == PropType.Invincible)
            {
                if (other.GetComponent<Prop>().Invincible != null)
                {
                    other.GetComponent<Prop>().Invincible.SetActive(true);
                    SetUse(false);
                }
            }
            else if (propType == PropType.Accelerate)
            {
                if (other.GetComponent<Prop>().Accelerate != null)
                {
                    other.GetComponent<Prop>().Accelerate.SetActive(true);
                    SetUse(false);
                }
            }
            else if (propType == PropType.Baoxiang)
            {
                if (other.GetComponent<Prop>().Baoxiang != null)
                {
                    other.GetComponent<Prop>().Baoxiang.SetActive(true);
                    SetUse(false);
                }
            }
        }
    }

    /// <summary>
    /// Switches visuals, particles and colliders together so an unused prop is neither drawn nor
    /// hit.
    /// </summary>
    public void SetUse(bool State)
    {
        isUse = State;

        if (meshRenderer != null)
        {
            meshRenderer.enabled = State;
        }
        if (SelfParticle != null)
        {
            SelfParticle.SetActive(State);
        }
        if (SelfCollider != null)
        {
            SelfCollider.enabled = State;
        }
        if (CeilingCollider != null)
        {
            for (int i = 0; i < CeilingCollider.Length; i++)
            {
                CeilingCollider[i].enabled = State;
            }
        }

        for (int i = 0; i < collider_Object.Length; i++)
        {
            collider_Object[i].enabled = State;
        }

        if (showParticle != null)
        {
            if (State)
            {
                showParticle.Play();
            }
            else
            {
                showParticle.Stop();
            }
        }
        // On enable, a 50% chance of spawning coins, always for Fly props.
        if (State)
        {
            //每一组都独立计算
            float rangeFloat = UnityEngine.Random.Range(0, 1f);
            if (rangeFloat < 0.5f || propType == PropType.Fly)
            {
                ShowGold();
            }
        }
    }

    public void ShowGold()
    {
        // Makes sure propCenter is set before it is used.
        CheckPropCenter();
        for (int i = 0; i < goldPoint.Length; i++)
        {
            Vector3 showPosition = transform.position + goldPoint[i];
            // Asks PropCenter for an index limited to Gold with weight 1, then takes an instance
            // through GetProp.
            int pIndext = propCenter.GetPropIndext(propCenter.propPrefabs, new PropType[] { PropType.Gold }, new float[] { 1 });
            Prop prop = propCenter.GetProp(pIndext);
            prop.transform.position = showPosition;
            // The spawned coin's own SetUse runs the same roll using that coin's goldPoint.
            prop.SetUse(true);
        }
    }


    void OnDrawGizmosSelected()
    {
        // Editor gizmos: coin points, then showState and centerPoint in red.
        for (int i = 0; i < goldPoint.Length; i++)
        {
            Gizmos.DrawWireSphere(transform.position + goldPoint[i], 0.2f);
        }
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position + showState, 0.2f);
        Gizmos.DrawWireSphere(transform.position + centerPoint, 0.2f);
    }




    public void SetPropCenter(PropCenter StateCenter)
    {
        propCenter = StateCenter;
    }

    public void CheckPropCenter()
    {
        // Falls back to the first PropCenter found in the scene.
        if (propCenter == null)
        {
            propCenter = FindObjectOfType(typeof(PropCenter)) as PropCenter;
        }
    }

}
