/*
 * Shows a panel offering to unlock a character for a life cost. unlock must run first, because it
 * stores the index and cost that ok later reads.
 */
using UnityEngine;

public class CharacterUnlockPanel : MonoBehaviour {
	
	public UILabel contentLabel;
	public string unlockString = "Unlock This Character Need $$ Life";
	public string noLifeString = "Unlock This Character Need $$ Life, You Only Have ## Life";
	
	int index;
	int life;
	
	public void unlock(int index, int life) {
		this.index = index;
		this.life = life;
		if (Data.Self.Life >= life) {
			contentLabel.text = unlockString.Replace("$$", "" + life);
		} else {
			contentLabel.text = noLifeString.Replace("$$", "" + life).Replace("##", "" + Data.Self.Life);
		}
		gameObject.SetActive(true);
	}
	
	public void ok() {
		// With too little life, ok only closes the panel; otherwise it spends the cost, then
		// selects and unlocks the character.
		if (Data.Self.Life >= life) {
			Data.Self.Life -= life;
			Data.Self.CharacterIndex = index;
			Data.Self.SetCharacterUnlocked(index);
		}
		close();
	}
	
	public void close() {
		gameObject.SetActive(false);
	}
}
