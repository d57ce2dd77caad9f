/*
 * Drives the run camera and the scene atmosphere. SetCurAttribute picks a per-level
 * CameraAttribute preset as the target. LateUpdate eases fog, background colour and far clip
 * toward it, and before a run it moves the camera along a spline. Once StartRun turns following
 * on, FixedUpdate eases height, distance and sideways offset and places the camera behind the
 * player. Choosing a level also writes Player.curLevel and Player.jumpSpeed.
 */
using UnityEngine;
using System;

/// <summary>
/// One level's camera and atmosphere preset; the cur fields in smoothfollow ease toward these
/// values.
/// </summary>
[Serializable]
public class CameraAttribute
{
    //相机跟随目标后面的距离
    public float distance;
    //相机跟随目标上面的距离
    public float height;
    //相机跟随目标滑动时后面的距离
    public float slideHeight;
    //相机跟随目标结束时后面的距离
    public float levelEndHeight;
    //摄像机转向阻尼
    public float rotationDamping;
    //摄像机水平方向阻尼
    public float heightDamping;

    //雾开始的距离
    public float fogStart;
    //雾结束的距离
    public float fogEnd;
    //雾的颜色
    public Color fogColor;
    //背景颜色
    public Color backgroudColor;
    //最远拍摄距离
    public float cameraFarValue;
    //bloom的强度
    public float bloomIntensity;
    //角色跳起前冲速度
    public float jumpSpeed;
}


/// <summary>
/// The static instance is set in Awake, and Player.Restart calls Reset through it.
/// </summary>
public class smoothfollow : MonoBehaviour
{
    public static smoothfollow self;

	//四个等级的属性
	public CameraAttribute attribute1;
	public CameraAttribute attribute2;
	public CameraAttribute attribute3;
	public CameraAttribute attribute4;
    public CameraAttribute forestAttribute;
    //当前属性
    public CameraAttribute curAttribute;
	
	/// <summary>
	/// True while the camera follows the player; set by StartRun and cleared by Reset.
	/// </summary>
	public bool iflook;

    public SplineController pathController;
    //循环时相机的目标
    public float wanderSpeed = 0.05f;
    public Transform wanderTarget;
    private bool isWander;
    private float wanderTime;
    //中间位置
    public Transform positionTrans;
	
	//目标
	private Transform target;
    private Transform tr;
	
	//相机当前高度
    private float curHeight;
	//相机当前距离
	private float curDistance;
    //相机当前横向
    private float curShift;
	//雾开始的当前距离
	private float curFogStart;
	//雾结束的当前距离
	private float curFogEnd;
	//相机当前拍摄距离
	private float curCameraFar;
	//雾的当前颜色
	private Color curFogColor;
	//当前背景颜色
	private Color curBackgroundColor;
    //背景色,相机远距离，雾距离的变化速度
    public float fogSpeed;

    /// <summary>
    /// Sideways offset target that curShift eases toward; SetCurAttribute sets it back to 0.
    /// </summary>
    public float targetShift;
	
    //期望高度
    private float wantedHeight;

    //当前高度
    private float currentHeight;
    //当前级别
    private int curLevel;
	
	//眼睛看的目标位置
	private Vector3 lookPosition;
    public Vector3 lookVector;

    public BloomAndLensFlares[] bloomComps;

    //初始的位置和方向
    private Vector3 initPosition;
    private Quaternion initRotation;
	void Awake(){
        self = this;
        tr = transform;
        initPosition = tr.position;
        initRotation = tr.rotation;
        // Every listed bloom component is destroyed on wake, and SetCurAttribute tests the first
        // slot against null before writing to it.
        for (int i = 0; i < bloomComps.Length; i++)
        {
            Destroy(bloomComps[i]);
        }
	}

    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake in the scene, so Player.self is already set.
        target = Player.self.transform;
        Reset();
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if (isWander)
        {
            // Repeat wraps wanderTime into 0..1, so the camera loops the spline; at speed 0.05 one
            // lap takes 20 s.
            wanderTime += Time.deltaTime * wanderSpeed;
            tr.position = pathController.getPoint(Mathf.Repeat(wanderTime, 1f));

            lookPosition = target.position;
            tr.LookAt(wanderTarget);
        }

        // Each value closes part of its gap every frame; the far clip plane moves five times
        // faster than the fog values.
        curFogStart = Mathf.Lerp(curFogStart, curAttribute.fogStart, Time.deltaTime * fogSpeed);
        curFogEnd = Mathf.Lerp(curFogEnd, curAttribute.fogEnd, Time.deltaTime * fogSpeed);
        curFogColor = Color.Lerp(curFogColor, curAttribute.fogColor, Time.deltaTime * fogSpeed);
        curBackgroundColor = Color.Lerp(curBackgroundColor, curAttribute.backgroudColor, Time.deltaTime * fogSpeed);
        curCameraFar = Mathf.Lerp(curCameraFar, curAttribute.cameraFarValue, Time.deltaTime * 5f * fogSpeed);

        RenderSettings.fogStartDistance = curFogStart;
        RenderSettings.fogEndDistance = curFogEnd;
        RenderSettings.fogColor = curFogColor;
        camera.backgroundColor = curBackgroundColor;
        camera.farClipPlane = curCameraFar;
    }
	
	void FixedUpdate(){
        // Following runs only after StartRun and only while a Player instance exists.
        if (iflook && Player.self)
        {
            //根据状态调整高度
            if (Player.self.gameState == GameState.levelEnd)
            {
                // Height target by state: level end first, then sliding, then normal. Each eases
                // at a rate of 5 per second.
                curHeight = Mathf.Lerp(curHeight, curAttribute.levelEndHeight, Time.deltaTime * 5f);
            }
            else if (Player.self.downLastTime > 0f)
            {
                curHeight = Mathf.Lerp(curHeight, curAttribute.slideHeight, Time.deltaTime * 5f);
            }
            else
            {
                curHeight = Mathf.Lerp(curHeight, curAttribute.height, Time.deltaTime * 5f);
            }

            curDistance = Mathf.Lerp(curDistance, curAttribute.distance, Time.deltaTime * 5f);
            //横向位置
            curShift = Mathf.Lerp(curShift, targetShift, Time.deltaTime * 5f);

            NormalFollow();
        }
	}
	void NormalFollow(){
        // On the ground the height eases toward the player's height plus curHeight. During a jump
        // wantedHeight stays frozen, and the height updates only when wantedHeight minus the
        // player's y exceeds currentHeight.
        if (!Player.self.doingJump)
        {
            wantedHeight = target.position.y + curHeight;
            currentHeight = tr.position.y;

            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, curAttribute.heightDamping * Time.deltaTime);
        }
        else
        {
            if (wantedHeight - target.position.y > currentHeight)
            {
                currentHeight = tr.position.y;

                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, curAttribute.heightDamping * Time.deltaTime);
            }
        }
        
		// The target is curDistance behind the player along its facing, curShift to its right and
		// at currentHeight, and the camera eases toward it at rate 10.
		Vector3 wantedPosition = target.position;
        wantedPosition -= target.forward * curDistance;
        wantedPosition += target.right * curShift;
        wantedPosition = new Vector3(wantedPosition.x, currentHeight, wantedPosition.z);
		tr.position = Vector3.Lerp(tr.position, wantedPosition, Time.deltaTime * 10f);

		// Turns toward the player's forward plus lookVector, slerped at the preset's
		// rotationDamping.
		transform.forward = Vector3.Slerp(transform.forward, target.forward + lookVector, Time.deltaTime * curAttribute.rotationDamping);
	}
    
	public void SetCurAttribute(int _level){
        curLevel = _level;
        Player.self.curLevel = curLevel;

        // Levels 1 to 4 map to their own presets; any other value, such as 0 or 5, uses the forest
        // preset.
        switch (_level)
		{
			case 1:
				curAttribute = attribute1;
				break;
			case 2:
				curAttribute = attribute2;
				break;
			case 3:
				curAttribute = attribute3;
				break;
			case 4:
				curAttribute = attribute4;
				break;
			default:
				curAttribute = forestAttribute;
				break;
		}

        if (bloomComps[0] != null)
        {
            bloomComps[0].bloomIntensity = curAttribute.bloomIntensity;
        }
        
        targetShift = 0f;
        // Each level sets the player's jump speed, replacing the default from Player's field.
        Player.self.jumpSpeed = curAttribute.jumpSpeed;
	}
	
	//重置
	public void Reset(){
        // Switches back to wandering with following off. The cur values jump straight to level 1,
        // so no easing from the previous level shows.
        iflook = false;
        isWander = true;
        wanderTime = 0f;
        SetCurAttribute(1);
        curHeight = curAttribute.height;
        curDistance = curAttribute.distance;
		curFogStart = curAttribute.fogStart;
		curFogEnd = curAttribute.fogEnd;
		curFogColor = curAttribute.fogColor;
        curBackgroundColor = curAttribute.backgroudColor;
        curCameraFar = curAttribute.cameraFarValue;
    }

    //开始运行
    public void StartRun()
    {
        // Returns the camera to its starting pose, then turns following on and sets gameState to
        // normal, after which Player's FixedUpdate starts moving.
        tr.position = initPosition;
        tr.rotation = initRotation;
        target = Player.self.transform;
        iflook = true;
        isWander = false;
        Player.self.InitControl();
        Player.self.gameState = GameState.normal;
        AudioPlayer.self.GameMusic();
    }
}
