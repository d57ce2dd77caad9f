/*
 * Runs the endless-runner character and its per-run counters. FixedUpdate ticks the power-up
 * timers. NormalRun then builds a local moveDirection from forward speed, jump, lane shift and
 * turn input, converts it to world motion and moves the CharacterController. calcMotion turns the
 * forward progress actually made into distance and score, or into death after repeated stalls.
 * Gestures arrive through SetGestureId, and whichever apply step reads one first that step
 * consumes it. Init leaves the player paused, and smoothfollow.StartRun switches it to normal.
 */
using UnityEngine;
using System;

/// <summary>
/// Per-run counters; the properties add side effects such as extra lives and distance tips that
/// direct writes to the fields skip.
/// </summary>
[Serializable]
public class PlayerAttribute
{
    //当前金币数目
    public int curCoin;
    //当前得分
    public float curScore;
    //当前距离
    public float curDistance;
    //当前倍数
    public int multiplier;
    //提示距离
    public int tipDistance;
    //是否是游戏关卡模式
    public bool isLevelMode;
    //复活消耗的狗
    public int resurrectConsumed;

    /// <summary>
    /// tipDistance 500 makes the first distance tip appear once the run reaches 500.
    /// </summary>
    public void ResetAttribute()
    {
        tipDistance = 500;
        curCoin = 0;
        curScore = 0f;
        curDistance = 0f;
        resurrectConsumed = 0;
        multiplier = 1;
        isLevelMode = Data.Self.IsLevelMode;
    }

    public int CurCoin
    {
        get
        {
            return curCoin;
        }
        // Each coin write also adds the current move speed to the score. Reaching 100 grants a
        // life, resets the count to 0 and shows the reward. For example, setting 100 from 99 gives
        // one life and leaves curCoin at 0, and a value such as 105 also ends at 0.
        set
        {
            curCoin = value;
            curScore += Player.self.moveSpeed;
            if (curCoin >= 100)
            {
                Data.Self.Life++;
                curCoin = 0;
                RunningPanel.self.Reward();
            }
        }
    }

    public float CurScore
    {
        get
        {
            return curScore;
        }
        set
        {
            curScore = value;
        }
    }

    public float CurDistance
    {
        get
        {
            return curDistance;
        }
        set
        {
            curDistance = value;

            // Only outside level mode. Each crossing shows the current tip and moves the next one
            // 500 further, one tip per write. A jump from 400 to 1100 shows 500 and leaves 1000
            // for a later write.
            if (!isLevelMode && tipDistance <= curDistance)
            {
                RunningPanel.self.ShowDistance(tipDistance);
                tipDistance += 500;
            }
        }
    }

    public int Multiplier
    {
        get
        {
            return multiplier;
        }
        set
        {
            multiplier = value;
        }
    }
}



//角色
public class Player : MonoBehaviour
{
    /// <summary>
    /// OnTriggerEnter assigns left, right or both from the trigger's name, and Init, Revive and the
    /// turn logic set it back to none.
    /// </summary>
    public enum TurnType 
    { 
        none,
        left,
        right,
        both,
        turned
    }

    //角色的速度
    public float m_shiftSpeed = 400f;
    public float m_rotationSpeed = 10f;
    public float moveSpeed = 15f;
    public float jumpSpeed = 1000f;
    public float jumpGravity = -500f;
    private Vector3 moveDirection = Vector3.forward;

    private CharacterController controller;
    
    public static Player self;
    //角色的状态
    public GameState gameState;
    /// <summary>
    /// Power-up timers in seconds. applyState lowers them every physics step, and only a value
    /// above 0 counts as active.
    /// </summary>
    public float accelerationLastTime;
    public float magnetLastTime;
    public float invincibleLastTime;
    
    //当前头部位置，用于死亡的时候放死亡摄像机
    public Transform m_headTransform;

    //普通状态普通运行的发射速度,水平方向的偏移位置和最大水平偏移，最大水平偏移挡位
    public float playDamping = 0.015f;
    public float sensorSpeed;
    public float minSpeed;
    public float maxSpeed;
    public float m_accelerationSpeed;
    /// <summary>
    /// normalShift is the measured sideways offset from the lane pivot along normalShiftRight.
    /// normalShiftGear is the lane index, clamped to -1..1, and normalTargetShift is the gear times
    /// normalMaxShift.
    /// </summary>
    public float normalShift;
    private float normalTargetShift;
    public float normalShiftGear;
    [HideInInspector]
    public float normalMaxShift = 10f;
    private int normalShiftMaxGear = 1;
    private Vector3 normalShiftPivot;
    private Vector3 normalShiftRight;
    
    /// <summary>
    /// Ramp for moveSpeed, rising by playDamping per second. With the default 0.015 it reaches 1
    /// after about 67 s, and beyond that Lerp clamps the speed at maxSpeed.
    /// </summary>
    public float playTime;

    //当前的朝向
    private Vector3 forwardDirection;
    //当前的管道(用于拐弯)
    [HideInInspector]
    public Transform m_curRoad;
    //进入转弯外的触发盒朝向
    private int turnDirection;
    //是否可以进行转弯
    private bool canTurn;
    //转弯类型
    private TurnType turnType;
    //转弯倒计时
    private float turnDelayTime;
    //拐弯时触发盒
    private Transform turnTrans;

    private Vector3 motion;
    private Transform tr;

    /// <summary>
    /// Remaining slide time; a negative value means no slide is running.
    /// </summary>
    public float downLastTime;

    //跳跃
    private float jumpTime;
    /// <summary>
    /// Jump buffer: an up gesture sets it to 0.2 s, so a press made shortly before landing still
    /// jumps.
    /// </summary>
    private float doingJumpTime;
    private bool canJump;
    public bool doingJump;

    //死亡时候的力度
    public Vector3 deathForce;
    //角色的身体
    public Transform rolesTrans;

    public GameObject invincibleObj;
    public GameObject magnetObj;

    //开始时候的管道
    public Transform startRoad;
    //碰撞的障碍物
    public bool canHit;
    public bool canRun;

    //复活的位置
    private Transform reviveTrans;

    private Gesture m_gestureId;
    private ModelControl modelControl;
    
    private Quaternion targetRot;
    
    private Vector3 initLocation;
    private Quaternion initRotation;

    public PlayerAttribute attribute;

    public int curLevel;

    //眼睛看的高度
    public float normalLookHeight;

    //眼睛看的目标偏移
    public Vector3 cameraLookPoint;

    public bool sensorTest;
    private int currentControl;
    private float sensitive;

    private Vector3 preLocation;
    /// <summary>
    /// Consecutive running steps with less than 0.1 forward progress; three in a row kill the
    /// player.
    /// </summary>
    private int cantMoveCount;
    /// <summary>
    /// Caches components and the spawn pose, which InitPlayerLocation and Revive use when no revive
    /// point is set.
    /// </summary>
    void Awake()
    {
        self = this;
        controller = GetComponent<CharacterController>();
        modelControl = rolesTrans.GetComponent<ModelControl>();
        tr = transform;
        attribute = new PlayerAttribute();

        initLocation = tr.position;
        initRotation = tr.rotation;
        preLocation = tr.position;

        targetRot = tr.rotation;
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Timers tick in every state, but while paused, dead or at level end any pending gesture is
    /// dropped and no movement happens.
    /// </summary>
    void FixedUpdate()
    {
        if (gameState == GameState.pause || gameState == GameState.dead || Time.timeScale == 0 || 
            gameState == GameState.levelEnd)
        {
            m_gestureId = Gesture .none;
           
            applyState();
            return;
        }
        applyState();

        NormalRun();
    }

    //普通奔跑状态
    void NormalRun()
    {
        if (gameState == GameState.idle)
        {
            // In the idle state the player moves at 40% of moveSpeed (15 becomes 6) and the speed
            // ramp does not advance.
            moveDirection.z = moveSpeed * 0.4f;
        }
        else
        {
            if (accelerationLastTime > 0)
            {
                // The boost uses a fixed speed and holds the ramp where it is.
                moveDirection.z = m_accelerationSpeed;
            }
            else
            {
                moveDirection.z = moveSpeed;
                if (curLevel == 3)
                {
                    // moveSpeed itself is untouched, so level 3 adds 20 only to this step's
                    // forward speed.
                    moveDirection.z += 20;
                }
                playTime += Time.deltaTime * playDamping;
                moveSpeed = Mathf.Lerp(minSpeed, maxSpeed, playTime);
            }
        }
        //角色未进行跳跃的时候
        if (controller.isGrounded)
        {
            if (doingJump)
            {
                doingJump = false;
                // The landing dust fires once, on the first grounded step after a jump.
                DeadFXController.self.OnJump();
            }
            normalLookHeight = m_headTransform.position.y;
            moveDirection.y = 0;
            // Rotation eases toward forwardDirection only on the ground, so a turn taken in
            // mid-air finishes after landing.
            targetRot = Quaternion.LookRotation(forwardDirection, Vector3.up);
            tr.rotation = Quaternion.Lerp(tr.rotation, targetRot, m_rotationSpeed * Time.deltaTime);
        }
        
        // Turn runs before shift, so a left or right gesture inside a turn window is used for
        // turning rather than for a lane change.
        applyTurn();
        applyJump();
        applyShift();
        applyDown();
        applyAnimation();
        
        // moveDirection is local (z forward, x sideways correction, y vertical), so the motion
        // follows the character's current facing.
        motion = tr.TransformDirection(moveDirection) * Time.deltaTime;
        //游戏状态可以进行运动
        if (canRun)
        {
            calcMotion();
            controller.Move(motion);
            // The offset is measured again after the move, so the next shift correction starts
            // from where the controller actually ended up.
            normalShift = Vector3.Dot(transform.position - normalShiftPivot, normalShiftRight);
        }
    }

    /// <summary>
    /// 触发器事件
    /// </summary>
    void OnTriggerEnter(Collider other){
        if (gameState == GameState.pause || gameState == GameState.dead || Time.timeScale == 0)
        {
            return;
        }
		// Any turn box other than the two named ones counts as a right turn.
		if (other.CompareTag("turn box"))
        {
            //动态决定拐弯类型
            if (other.name.Equals("turn_both"))
            {
                turnType = TurnType.both;
            }
            else if (other.name.Equals("turn_left"))
            {
                turnType = TurnType.left;
            }
            else
            {
                turnType = TurnType.right;
            }
            turnTrans = other.transform;
            // Opens a one-second window in which applyTurn accepts a direction; after that the
            // turn type resets.
            turnDelayTime = 1f;
        } 
    }

    /// <summary>
    /// Timers keep going below zero because only their sign is read; the power-up objects are shown
    /// while their timer is positive.
    /// </summary>
    void applyState()
    {
        magnetLastTime -= Time.deltaTime;
        accelerationLastTime -= Time.deltaTime;
        invincibleLastTime -= Time.deltaTime;
        invincibleObj.SetActive(invincibleLastTime > 0);
        magnetObj.SetActive(magnetLastTime > 0);
    }

    //判断角色是否应该左右移动
    //角色的移动十分平滑
    void applyShift()
    {
        // Proportional lane correction. With m_shiftSpeed 400 and a 0.02 s step the factor is 8,
        // so a 10-unit gap asks for 80 units/s sideways.
        moveDirection.x = (normalTargetShift - normalShift) * m_shiftSpeed * Time.deltaTime;
        // During a turn window lane input is frozen, but the correction above still pulls toward
        // the current target.
        if (turnType != TurnType.none)
        {
            return;
        }
        // Swipe mode moves one lane per gesture. Other control modes, or sensorTest, tilt
        // continuously using device x acceleration clamped to ±0.3.
        if (currentControl == ControlOption.swipe && !sensorTest)
        {
            if (m_gestureId == Gesture.left)
            {
                normalShiftGear--;
                m_gestureId = Gesture.none;
            }
            else if(m_gestureId == Gesture.right)
            {
                normalShiftGear++;
                m_gestureId = Gesture.none;
            }
        }
        else
        {
            float accelerationX = Mathf.Clamp(Input.acceleration.x, -0.3f, 0.3f);
            normalShiftGear += accelerationX * sensorSpeed * sensitive * Time.deltaTime;
        }
       
        // The clamp gives three lanes at -normalMaxShift, 0 and +normalMaxShift (-10, 0 and 10 by
        // default); with tilt, in-between positions are also possible.
        normalShiftGear = Mathf.Clamp(normalShiftGear, -normalShiftMaxGear, normalShiftMaxGear);
        normalTargetShift = normalShiftGear * normalMaxShift;
        // Lane-change dust is spawned while the player is more than half a unit away from the
        // target lane.
        if (Mathf.Abs(normalTargetShift - normalShift) > 0.5f)
        {
            DeadFXController.self.Shifting();
        }
    }

    //处理角色是否跳跃
    void applyJump()
    {
        // Only a jump clears canJump, so it stays true after running off an edge.
        if (controller.isGrounded)
        {
            canJump = true;
        }
        
        if (m_gestureId == Gesture.up)
        {
            doingJumpTime = 0.2f;
            m_gestureId = Gesture.none;
        }

        //向下的时候不会跳
        if (m_gestureId == Gesture.down && doingJump)
        {
            m_gestureId = Gesture.none;
        }

        // Starting a jump sets the vertical speed, spends the buffer and cancels any slide by
        // making downLastTime negative.
        if ( canJump && doingJumpTime > 0f)
        {
            //进行跳跃
            moveDirection.y = jumpSpeed;
            m_gestureId = Gesture.none;
            doingJumpTime = -1f;
            jumpTime = 0f;
            canJump = false;
            doingJump = true;
            modelControl.StopPlay();
            modelControl.JumpSound();
            downLastTime = -1f;
        }
        doingJumpTime -= Time.deltaTime;

        //跳跃
        if (doingJump)
        {
            jumpTime += Time.deltaTime;
            // Vertical speed falls linearly: with the field defaults, 1000 - 500·t reaches zero at
            // t = 2 s. smoothfollow replaces jumpSpeed per level.
            moveDirection.y = jumpSpeed + jumpGravity * jumpTime;
        }
        else//不跳跃
        {
            if (!controller.isGrounded)
            {
                // When falling without a jump, gravity adds up step by step.
                moveDirection.y += jumpGravity * Time.deltaTime;
            }
            else
            {
                moveDirection.y = 0;
            }
        }
    }

    //角色的方向判断
    void applyTurn()
    {
        if (turnType == TurnType.none)
        {
            return;
        }
        //手势向左，右方向值为1.如果是左则为-1
        if (m_gestureId == Gesture.left)
        {
            turnDirection = -1;
            m_gestureId = Gesture.none;
        }
        else if (m_gestureId == Gesture.right)
        {
            turnDirection = 1;
            m_gestureId = Gesture.none;
        }
        
        // Once the window runs out turnType resets, but a direction already stored is still
        // handled below in this same step.
        if (turnDelayTime > 0f)
        {
            turnDelayTime -= Time.deltaTime;
        }
        else
        {
            turnType = TurnType.none;
        }
        //转弯的手势不为0
        if (turnDirection != 0)
        {
            //如果投射距离太远
            if (Vector3.Dot(tr.position - turnTrans.position, turnTrans.forward) > normalMaxShift)
            {
                turnDirection = 0;
                return;
            }
          
            // The current right axis times -1 or 1 becomes the new facing to the left or right.
            SetForwardDirection(tr.right * turnDirection);
            turnDirection = 0;
            turnType = TurnType.none;
            m_gestureId = Gesture.none;
            // The trigger becomes the new lane pivot, with right perpendicular to the new facing,
            // and reShift snaps the gear to the lane the player already occupies.
            SetNormalShiftPivot(turnTrans.position, Vector3.Cross(Vector3.up, forwardDirection), true);
        }
    }

    //方向向下时候做下滑
    void applyDown()
    {
        //滑行
        if (m_gestureId == Gesture.down && downLastTime < 0)
        {
            m_gestureId = Gesture.none;
            // A slide lasts one slide clip length; the downLastTime < 0 test ignores further down
            // gestures until the current slide ends.
            downLastTime = modelControl.slideTime;
        }
    }

    //执行的时间期间调用动画
    void applyAnimation()
    {
        //滑行
        if (downLastTime > 0)
        {
            downLastTime -= Time.deltaTime;
            DeadFXController.self.Sliding();
            modelControl.playSlide();
        }
        else if (doingJump)
        {
            modelControl.playJump();
        }
        else if (accelerationLastTime > 0)
        {
            modelControl.playSkate();
        }
        else if(controller.isGrounded)
        {
            // Run plays only on the ground, so an airborne step that is not a slide, jump or boost
            // keeps whatever clip is already playing.
            modelControl.playRun();
        }
    }

    void calcMotion()
    {
        if (gameState != GameState.normal)
        {
            return;
        }

        Vector3 newMotion = tr.position - preLocation;
        preLocation = tr.position;
        // Forward progress this step along the facing; a value near 0 means something blocked the
        // controller.
        float motionUp = Vector3.Dot(tr.forward, newMotion);
        // While canHit is set, three consecutive steps with less than 0.1 units of progress count
        // as hitting a wall.
        if (canHit && motionUp < 0.1f)
        {
            cantMoveCount++;
            if (cantMoveCount >= 3)
            {
                Dead(true);
                DeadFXController.self.OnHit();
                cantMoveCount = 0;
            }
        }
        else
        {
            // Distance and score both grow by progress × deltaTime × moveSpeed; 0.3 units at 0.02
            // s and speed 15 adds 0.09.
            attribute.CurDistance += motionUp * Time.deltaTime * moveSpeed;
            attribute.CurScore += motionUp * Time.deltaTime * moveSpeed;
            cantMoveCount = 0;
        }
    }

    //设置衣服
    public void ChangeClothes(int index)
    {
    }

    /// <summary>
    /// Returns at once if already dead. Otherwise it plays the wall or fall sound, clears the
    /// power-ups and swaps in the ragdoll. Then it revives at the tutorial trigger when Tutorial is
    /// false, or shows the fail panel.
    /// </summary>
    public void Dead(bool _isHitWall)
    {
            if (gameState == GameState.dead)
            {
                return;
            }
            if (_isHitWall)
            {
                modelControl.HitWallSound();
            }
            else
            {
                modelControl.FallSound();
            }
            AudioPlayer.self.DeadEffect();
            gameState = GameState.dead;
            invincibleLastTime = -1f;
            magnetLastTime = -1f;
            modelControl.EnableRagdoll();
        if (!Data.Self.Tutorial)
        {
            reviveTrans = TutorialTrigger.self.transform;
            Revive();
        }
        else
        {
            PanelManager.self.ShowFail();
        }
    }

    //角色重生逻辑
    public void Revive()
    {
        // Places the player at reviveTrans or the spawn pose, grants 5 s of invincibility and
        // clears lane, turn, jump, slide and boost state. gameState is left unchanged, and each
        // call counts one more resurrection.
        modelControl.ResurrectAnimation();
        if (reviveTrans == null)
        {
            tr.position = initLocation;
            tr.rotation = initRotation;
        }
        else
        {
            tr.position = reviveTrans.position;
            tr.rotation = reviveTrans.rotation;
        }
        invincibleLastTime = 5f;

        forwardDirection = tr.forward;
        normalShift = 0f;
        normalShiftGear = 0f;
        normalTargetShift = 0f;
        accelerationLastTime = -1f;
        magnetLastTime = -1f;
        doingJumpTime = -1f;
        downLastTime = -1f;
        turnDirection = 0;
        turnType = TurnType.none;
        m_gestureId = Gesture.none;

        // Which panel handles the revive depends on the tutorial and level-mode flags.
        if (Data.Self.Tutorial && !Data.Self.IsLevelMode)
        {
            RunningPanel.self.Revive();
        }
        else
        {
            ChallengeRunningPanel.self.Revive();
        }
        attribute.resurrectConsumed++;
    }

    //计算任务进度
    public void checkMission()
    {
        // Adds this run to the saved totals and bests; distance and score are truncated to int
        // when stored.
        Data.Self.Coin += attribute.CurCoin;
        if (Data.Self.MaxCoin < attribute.CurCoin)
        {
            Data.Self.MaxCoin = attribute.CurCoin;
        }

        if (Data.Self.MaxDistance < attribute.CurDistance)
        {
            Data.Self.MaxDistance = (int)attribute.CurDistance;
        }

        if (Data.Self.MaxScore < attribute.CurScore)
        {
            Data.Self.MaxScore = (int)attribute.CurScore;
        }
        Data.Self.PlayTime += 1;

        Data.Self.TotalCoin += attribute.CurCoin;
        Data.Self.TotalDistance += (int)attribute.CurDistance;
    }

    //设置当前手势
    public void SetGestureId(Gesture _gesture)
    {
        // Gestures are ignored while dead or paused, and a stored one stays until an apply step
        // consumes it.
        if (gameState == GameState.dead || gameState == GameState.pause)
        {
            return;
        }
        m_gestureId = _gesture;
    }

    //转弯时调用重新设置向左或者向右
    public void SetForwardDirection(Vector3 forward)
    {
        forwardDirection = forward;
    }

    //获得当前转弯的前方方向
    public Vector3 GetForwardDirection()
    {
        return forwardDirection;
    }

    public bool isOnGround()
    {
      return  controller.isGrounded;
    }

    //激活吸铁石模式
    public void activeMagnetMode()
    {
        magnetLastTime = 9f;
    }

    //激活无敌模式
    public void activeInvincibleMode()
    {
        invincibleLastTime = 9f;
    }

    /// <summary>
    /// Resets time scale and pose, then switches the start road off and on so its disable and
    /// enable callbacks run again, resets the camera and finally calls Init.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1f;
        InitPlayerLocation();
        if (startRoad.gameObject.activeSelf)
        {
            startRoad.gameObject.SetActive(false);
        }
        startRoad.gameObject.SetActive(true);
        smoothfollow.self.Reset();
        Init();
    }

    /// <summary>
    /// Leaves the player paused and facing its current direction, with the lane pivot at its
    /// current position and control settings read again from Data.
    /// </summary>
    public void Init()
    {
        canHit = false;
        doingJump = false;
        curLevel = 1;
        playTime = 0f;
        accelerationLastTime = -1f;
        magnetLastTime = -1f;
        doingJumpTime = -1f;
        downLastTime = -1f;
        turnDirection = 0;
        turnType = TurnType.none;
        m_gestureId = Gesture.none;
        normalShift = 0f;
        normalShiftGear = 0f;
        normalTargetShift = 0f;
        currentControl = Data.Self.CurrentControl;
        sensitive = Data.Self.Sensitive;
        reviveTrans = null;
        invincibleObj.SetActive(false);
        magnetObj.SetActive(false);
        SetForwardDirection(tr.forward);
        gameState = GameState.pause;
        controller.enabled = true;
        modelControl.InitAnimation();
        SetNormalShiftPivot(tr.position, tr.right, false);
    }

    public void InitControl()
    {
        currentControl = Data.Self.CurrentControl;
        sensitive = Data.Self.Sensitive;
    }

    public void InitPlayerLocation()
    {
        tr.position = initLocation;
        tr.rotation = initRotation;
        preLocation = tr.position;
    }

    /// <summary>
    /// normalShift is the signed distance from pt along rt. With reShift the gear snaps to the
    /// nearest lane: with normalMaxShift 10, an offset of 3 gives 0, 7 gives 1 and -6 gives -1.
    /// </summary>
    public void SetNormalShiftPivot(Vector3 pt, Vector3 rt, bool reShift)
    {
        normalShiftPivot = pt;
        normalShiftRight = rt;
        normalShift = Vector3.Dot(transform.position - normalShiftPivot, normalShiftRight);

        if (!reShift)
        {
            return;
        }
        if (Mathf.Abs(normalShift) < normalMaxShift / 2)
        {
            normalShiftGear = 0;
        }
        else
        {
            normalShiftGear = Mathf.Sign(normalShift);
        }
    }

    /// <summary>
    /// For a transform with children, the first child is used as the revive point.
    /// </summary>
    public void SetReviveTrans(Transform trans)
    {
        if (trans.childCount > 0)
        {
            reviveTrans = trans.GetChild(0);
        }
        else
        {
            reviveTrans = trans;
        }
    }

    /// <summary>
    /// Points the static instance back at this object when it is re-enabled.
    /// </summary>
    void OnEnable()
    {
        self = this;
    }
}
