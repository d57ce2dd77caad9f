/*
 * Character-select button: a click shows its character model in the parent panel, then either
 * offers a purchase for a locked character or selects, saves and rebuilds an unlocked one. It
 * refreshes itself whenever the character data event fires.
 */
using UnityEngine;

public class CharacterButton : MonoBehaviour
{
	public int index;	// The character index
	public Transform selectTrans;
	
	private ChoosePanel choosePanel;
	
	// UI
	public GameObject lockIcon;
	public GameObject buyButton;
	public GameObject okButton;
	
	void OnClick()
	{
		for (int i = 0; i < choosePanel.characters.Length; ++i)
		{
			if (choosePanel.characters[i])
			{
				choosePanel.characters[i].SetActive(i == index);	
			}
		}
		
		if (!Data.Self.IsCharacterUnlocked(index))
		{
			// A locked character is remembered in the panel's static field, so the buy action
			// knows which character to unlock.
			ChoosePanel.currentLockedCharacterIndex = index;
		    
			okButton.SetActive(false);
			buyButton.SetActive(true);
		}
		else
		{
			ChoosePanel.currentCharacterIndex = index;
			
			okButton.SetActive(true);
			buyButton.SetActive(false);
			
			Data.Self.CharacterIndex = index;
			selectTrans.position = transform.position;
			GameManager.self.InitCharacter();
		}
	}
	
	void OnEnable()
	{
		if (choosePanel == null)
		{
			// The panel is looked up before UpdateUI, because UpdateUI can call OnClick, which
			// needs it.
			choosePanel = GetComponentInParent<ChoosePanel>();
		}
		UpdateUI();
		Data.characterEvent += UpdateUI;
	}
	
	void OnDisable()
	{
		Data.characterEvent -= UpdateUI;
	}
	
	void UpdateUI()
	{
		lockIcon.SetActive(!Data.Self.IsCharacterUnlocked(index));
		// Replays the click for the saved character, so its buttons and selection marker match the
		// stored choice.
		if (Data.Self.CharacterIndex == index)
		{
			OnClick();
		}
	}
}
