/*
 * Shows the English or Chinese label object for the current language, and follows language changes
 * through the data's language event while enabled.
 */
using UnityEngine;

public class LanguageLabel : MonoBehaviour
{
	public GameObject enLabel;
	public GameObject cnLabel;
	
	void Start()
	{
		OnUpdate(Data.Self.CurrentLanguage);
	}
	
	void OnEnable()
	{
		Data.languageEvent += OnUpdate;
		OnUpdate(Data.Self.CurrentLanguage);
	}
	
	void OnDisable()
	{
		Data.languageEvent -= OnUpdate;
	}
	
	void OnUpdate(int val)
	{
		enLabel.SetActive(val == (int)LabelLanguage.english);
		// A value that matches neither language hides both labels.
		cnLabel.SetActive(val == (int)LabelLanguage.chinese);
	}
}
