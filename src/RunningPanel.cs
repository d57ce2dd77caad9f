/*
 * Drives the in-run HUD: labels poll the player's coin and score and the saved life count, while
 * coroutines animate collected coins, the resume and revive countdowns, tutorial tips, a life
 * reward and a distance board. The static self lets other classes reach the panel, and
 * PanelManager sends Resume to it once the pause panel closes. Pausing sets timeScale to zero, so
 * the countdowns run on real time and only Resume restores normal speed.
 */
using UnityEngine;
using System.Collections;

public class RunningPanel : MonoBehaviour
{
    public static RunningPanel self;
    public UILabel coinLabel, lifeLabel, scoreLabel, countDownLabel;//coinLabel is coins eaten in game, lifeLabel is how many lives left..., socreLable is point , countDownLabel is the time to resume, 3 2 1
    public GameObject lifeReward, tutorialObj, turnTur, upTur, downTur, tiltTur;//show the reward animation that get 1 extra lives form some rewrads, tutorial is some tips, ,turnTur,upTur,downTur,tilTur  GameObject is the tips which direction is the sword...,
    public GameObject distanceBoard;// Meter board
    public UILabel boardLabel;

    public Color fromColor, toColor;
    public Vector3 fromScale, toScale;
    
    public Transform coinToTransform;//The end of the coin
    public GameObject eatenCoinPrefab;


    private int curCoin;
    private int curScore;
    private float tick = 0f;


    void Awake()
    {
        self = this;
    }


    void Update()
    {
        // Labels refresh on every fifth frame rather than every frame.
        if (Time.frameCount % 5 == 0)
        {
            coinLabel.text = "" + Player.self.attribute.CurCoin;
            scoreLabel.text = "" + (int)Player.self.attribute.CurScore;
            lifeLabel.text = "x" + Data.Self.Life;
        }
    }

    /// <summary>
    /// 玩家获得金币之后需要创建金币飞过来的预设
    /// </summary>
    public void EatCoin()
    {
        //玩家的屏幕坐标
        Vector3 screenPos = Camera.main.WorldToScreenPoint(Player.self.transform.position);
        //玩家的UGUI坐标
        Vector3 frompos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        Vector3 topos = coinToTransform.position;
        // The start point takes the target's depth so the coin moves only within the UI plane.
        frompos.z = topos.z;

        StartCoroutine(ExecuteEatenCoin(frompos, topos));
    }

    IEnumerator ExecuteEatenCoin(Vector3 fromPos, Vector3 toPos)
    {
        // The coin is parented to this panel, so it hides with the HUD and is destroyed once the
        // lerp factor passes 1, about one second at normal speed.
        Transform coinTrans = ((GameObject)Instantiate(eatenCoinPrefab)).transform;
        coinTrans.parent = this.transform;
        coinTrans.position = fromPos;
        coinTrans.localScale = Vector3.one;
        float time = 0;
        while (time < 1)
        {
            time += Time.deltaTime;
            yield return 1;
            coinTrans.position = Vector3.Lerp(fromPos, toPos, time);
        }

        Destroy(coinTrans.gameObject);

    }

    void OnEnable()
    {
        // These values are read on each enable, so the labels are correct at once when the panel
        // comes back after a pause or revive.
        curScore = (int)Player.self.attribute.CurScore;
        curCoin = Player.self.attribute.CurCoin;

        coinLabel.text = "" + curCoin;
        scoreLabel.text = "" + curScore;

        // The countdown, tips, reward and distance board are hidden here so that none is left
        // showing from the last time the panel was open.
        countDownLabel.gameObject.SetActive(false);
        tutorialObj.SetActive(false);
        lifeReward.SetActive(false);
        distanceBoard.SetActive(false);


        Adunion4Unity.Instance.showBannerAd(7);
    }

    void OnDisable()
    {
        Adunion4Unity.Instance.closeBannerAd();
    }

    //show count down panel ,and play animation resume the game
    public void Resume()
    {
        StartCoroutine(ExecuteResume());
    }

    IEnumerator ExecuteResume()
    {
        countDownLabel.gameObject.SetActive(true);

        // Real time is used because timeScale is 0 while paused. With 2.4 s left, (int)(2.4 + 1)
        // shows 3, so the label counts 3, 2, 1.
        float time = Time.realtimeSinceStartup + 3;
        while ((time - Time.realtimeSinceStartup) >= 0)
        {
            countDownLabel.text = "" + (int)(time - Time.realtimeSinceStartup + 1);
            yield return 1;
        }

        countDownLabel.gameObject.SetActive(false);
        // The game resumes only after the countdown has finished.
        Time.timeScale = 1;
    }

    //show count down panel ,and play animation to revive the
    public void Revive()
    {
        StartCoroutine(ExecuteRevive());
    }

    IEnumerator ExecuteRevive()
    {
        countDownLabel.gameObject.SetActive(true);

        // This is the same real-time countdown as in Resume, but it leaves timeScale alone.
        float time = Time.realtimeSinceStartup + 3;
        while ((time - Time.realtimeSinceStartup) >= 0)
        {
            countDownLabel.text = "" + (int)(time - Time.realtimeSinceStartup + 1);
            yield return 1;
        }

        countDownLabel.gameObject.SetActive(false);

        // Only after this state change will PanelManager.ShowPause act again, since it returns
        // unless the state is normal.
        Player.self.gameState = GameState.normal;
    }


    //show tutorial for beginner

    //show tutorial,arow , play onece
    public void ShowTutorial(TutorialType type)
    {
        tutorialObj.SetActive(true);

        // All four tips are hidden first so that only the requested one shows. collectTreasure has
        // no case, so it shows only tutorialObj.
        upTur.SetActive(false);
        downTur.SetActive(false);
        turnTur.SetActive(false);
        tiltTur.SetActive(false);

        switch (type)
        {
            case TutorialType.jump:
                upTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(upTur));
                break;
            case TutorialType.slide:
                downTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(downTur));
                break;
            case TutorialType.turn:
                turnTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(turnTur));
                break;
            case TutorialType.tilt:
                tiltTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(tiltTur));
                break;
        }
    }
    IEnumerator ExecuteHideTutorial(GameObject obj)
    {
        // This wait runs on scaled time, so a tip stays on screen while the game is paused.
        yield return new WaitForSeconds(2);
        obj.SetActive(false);
    }

    //show reward animation
    public void Reward()
    {
        // Turning the object off before on makes Unity fire its enable callbacks again, even when
        // the reward is already showing.
        lifeReward.SetActive(false);
        lifeReward.SetActive(true);
    }

    //menter board
    public void ShowDistance(int dis)
    {
        boardLabel.text = "" + dis + " m";
        distanceBoard.SetActive(true);
        TweenColor.Begin(distanceBoard, 1, fromColor, toColor);
        TweenScale.Begin(distanceBoard, 1, fromScale, toScale);
        // The board fades in for 1 s, holds until 3 s, reverses for 1 s and is hidden at about 4
        // s.
        StartCoroutine(HideDistance());
    }

    IEnumerator HideDistance()
    {
        yield return new WaitForSeconds(3);
        TweenColor.Begin(distanceBoard, 1, toColor, fromColor);
        TweenScale.Begin(distanceBoard, 1, toScale, fromScale);
        yield return new WaitForSeconds(1);
        distanceBoard.SetActive(false);
    }
}
