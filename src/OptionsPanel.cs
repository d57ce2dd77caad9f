/*
 * Settings screen: on enable it loads the volume and sensitivity sliders and the control-scheme
 * icons from saved data, and its handlers write each change back. It also sets the language, opens
 * the home web page, spawns the story prefab and returns to the main panel.
 */
using UnityEngine;

public class OptionsPanel : MonoBehaviour
{
	public UISlider musicSilder;
	public UISlider effectSlider;
	public UISlider sensitiveSlider;
	
	public GameObject swipeChooseIcon;
	public GameObject accelerationChooseIcon;
	
	public GameObject storyPrefab;

	private void OpenHomeWeb()
	{
		Application.OpenURL("http://www.obvanex.com");
	}
	
	void OnEnable()
	{
		musicSilder.value = Data.Self.MusicVolumn;
		effectSlider.value = Data.Self.EffectVolumn;
		sensitiveSlider.value = Data.Self.Sensitive;
		
		// If the control scheme is neither swipe nor acceleration, both icons stay hidden.
		swipeChooseIcon.SetActive(Data.Self.CurrentControl == ControlOption.swipe);
		accelerationChooseIcon.SetActive(Data.Self.CurrentControl == ControlOption.acceleration);
	}
	
	public void OnSensitiveChange()
	{
		// UIProgressBar.current is the slider raising the change. Values below 0.1 are stored as
		// 0.1, so 0.05 saves 0.1.
		Data.Self.Sensitive = Mathf.Clamp(UIProgressBar.current.value, 0.1f, 1f);
	}
	
	public void OnEffectChange()
	{
		Data.Self.EffectVolumn = UIProgressBar.current.value;
		// Effects volume is applied to NGUI sounds immediately, while music volume is only stored.
		NGUITools.soundVolume = UIProgressBar.current.value;
	}
	
	public void OnMusicChange()
	{
		Data.Self.MusicVolumn = UIProgressBar.current.value;
	}
	
	/// <summary>
	/// Choosing a scheme shows its icon and hides the other one.
	/// </summary>
	void ChooseSwipe()
	{
		Data.Self.CurrentControl = ControlOption.swipe;
		swipeChooseIcon.SetActive(true);
		accelerationChooseIcon.SetActive(false);
	}
	
	void ChooseAcceleration()
	{
		Data.Self.CurrentControl = ControlOption.acceleration;
		swipeChooseIcon.SetActive(false);
		accelerationChooseIcon.SetActive(true);
	}
	
	void ChooseEnglish()
	{
		Data.Self.CurrentLanguage = (int)LabelLanguage.english;
	}
	
	void ChooseChinese()
	{
		Data.Self.CurrentLanguage = (int)LabelLanguage.chinese;
	}
	
	void Back()
	{
		gameObject.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
	}

	public void ShowStory()
	{
		GameObject story = (GameObject)Instantiate(storyPrefab);
		// The story is placed under this panel's parent, at unit scale and zero local position.
		story.transform.parent = transform.parent;
		story.transform.localScale = Vector3.one;
		story.transform.localPosition = Vector3.zero;
		story.SetActive(true);
	}
}
