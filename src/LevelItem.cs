/*
 * One level tile in the challenge list: its numeric object name is the level index, and a locked
 * level gets a lock icon instance. Enabling the tile fills its star sprite and, for the current
 * level, springs the list to it and points the selection follower at it. Clicking opens the unlock
 * panel for a locked level or selects an unlocked one.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour
{
	private int level;
	public UISprite bgSprite;
	public UISprite starSprite;

    public GameObject lockIcon;
    private GameObject lockObj;

    private ChallengePanel challengePanel;
	
	void Awake()
	{
		// The object's name must parse as an integer, or int.Parse throws.
		level = int.Parse(name);
		// The ChallengePanel sits on the grandparent object.
		challengePanel = transform.parent.parent.GetComponent<ChallengePanel>();
        if (!Data.Self.IsLevelUnlocked(level))
        {
            // The lock icon is created only if the level is locked at Awake, so a level unlocked
            // at that point never gets one.
            lockObj = (GameObject)Instantiate(lockIcon, Vector3.zero, Quaternion.identity);
            lockObj.transform.parent = transform;
            lockObj.transform.localPosition = Vector3.zero;
            lockObj.transform.localRotation = Quaternion.identity;
            lockObj.transform.localScale = Vector3.one;
            lockObj.SetActive(true);
        }
	}

    void OnEnable()
    {
        if (Data.Self.CurrentLevel == level)
        {
           challengePanel.selectedFollow.target = transform;

            // Start the springpanel
            Vector3 pos = transform.parent.localPosition;
            // Integer division puts two levels per 500 units: level 5 gives 483 + 2 * 500 = 1483.
            pos.y = 483 + (level / 2) * 500;
            SpringPanel.Begin(transform.parent.gameObject, pos, 13);
        }
        // Each star fills a fifth of the sprite, so 3 stars give 0.6.
        starSprite.fillAmount = 0.2f * Data.Self.GetLevelStar(level);
        
        UpdateUI();
        Data.levelEvent += UpdateUI;
    }

    void OnDisable()
    {
        Data.levelEvent -= UpdateUI;
    }

    void UpdateUI()
    {
        if (lockObj != null)
        {
            lockObj.SetActive(!Data.Self.IsLevelUnlocked(level));
        }
    }


    void OnClick()
	{
        if (!Data.Self.IsLevelUnlocked(level))
        {
            UnlockLevelPanel.self.Show(level);
            return;
        }
         
        challengePanel.selectedFollow.target = transform;
        Data.Self.CurrentLevel = level;
	}
	
	/// <summary>
	/// When gizmos draw, this fills empty sprite references from fixed child paths.
	/// </summary>
	void OnDrawGizmos()
	{
		if (bgSprite == null)
		{
			bgSprite = transform.FindChild("mission_BG").GetComponent<UISprite>();	
		}
		
		if (starSprite == null)
		{
			starSprite = transform.FindChild("UI_levels/UI_levels").GetComponent<UISprite>();	
		}
	}
}
