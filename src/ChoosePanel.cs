/*
 * Character selection screen: on enable it shows the character page, rebuilds the character and
 * shows only the saved character's model. Its static indices are written by the character buttons
 * and read by OnBuy. During tutorial step 2 it tops treasure up to 30, and opening the exchange
 * page moves the tutorial on to step 3.
 */
using UnityEngine;

public class ChoosePanel : MonoBehaviour
{
	public static int currentCharacterIndex;
	public static int currentLockedCharacterIndex;
	
	public GameObject characterPage;
	public GameObject[] characters;
	
	public int[] unlockNeedLifeCount;
	
	public CharacterUnlockPanel characterUnlockPanel;
	
	public UILabel moneyLabel;
	public UILabel treasureLabel;
	public UILabel lifeLabel;

	public string[] characterName;
	
	bool isCharacterPage;
	private int buylifeCount;
	private int sendLifeCount; 
	
	void Awake()
	{	
	}

	void OnEnable()
	{	
		InitCharacterPage();
		GameManager.self.InitCharacter();
		
		// This only tops up: treasure of 12 becomes 30, while 45 stays 45.
		if (Data.Self.TutorialStep == 2 && Data.Self.Treasure < 30)
		{
			Data.Self.Treasure = 30;
		}
		UpdateUI();
	}
	
	void OnDisable()
	{
	}

	void InitCharacterPage()
	{
		isCharacterPage = true;
		characterPage.SetActive(true);
	}

	public void ShowCharacterPage()
	{
		if (characterPage.activeSelf) return;
		InitCharacterPage();
		UpdateUI();
	}
	
	public void ShowExchangePage()
	{
		if (Data.Self.TutorialStep == 2)
		{
			Data.Self.TutorialStep = 3;
			if (Data.Self.Treasure < 30)
			{
				Data.Self.Treasure = 30;
			}
		}
		isCharacterPage = false;
		characterPage.SetActive(false);
		UpdateUI();
	}
	
	public void OnBuy()
	{
		// The cost comes from unlockNeedLifeCount at the same index, so that array must cover
		// every character index a button can set.
		characterUnlockPanel.unlock(currentLockedCharacterIndex, unlockNeedLifeCount [currentLockedCharacterIndex]);
	}
	
	void UpdateUI()
	{
		int appearenceIndex = Data.Self.CharacterIndex;
		// Null entries are skipped, and each of the others is shown only when its index equals the
		// saved character.
		for (int i = 0; i < characters.Length; ++i)
		{
			if (characters[i] != null)
			{
				characters[i].SetActive(i == appearenceIndex);
			}
		}
	}
}
