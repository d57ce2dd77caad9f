/*
 * Show stores the level that a purchase would unlock, and OnBuySuccess unlocks that stored level,
 * so Show must run before Buy. Buy hides the panel before starting the store purchase.
 */
using UnityEngine;

public class UnlockLevelPanel : MonoBehaviour {

	public static UnlockLevelPanel self;
	public GameObject panel;
	public int currentLevel;
	
	public string buyItemName;
	
	void Awake()
	{
		self=this;
	}
	
	public void Show(int _level)
	{
		currentLevel=_level;
		panel.SetActive (true);
	}
	
	public void Dismiss()
	{
		panel.SetActive(false);
	}
	
	public void Buy()
	{
		Dismiss();
		Store.Purchase(buyItemName, gameObject);
	}
	
	void OnBuySuccess(string msg)
	{
		Data.Self.SetLevelUnlocked(currentLevel);
		panel.SetActive(false);
	}
}
