/*
 * Opens the Android market page for packageName, falling back to a default package when the field
 * is empty.
 */
using UnityEngine;

public class OurGameButton : MonoBehaviour
{
	public string packageName;
	
	void OnClick()
	{
		if (string.IsNullOrEmpty(packageName))
		{
			// The fallback is written into the field, so later clicks reuse it.
			packageName = "com.obvanex.zhangfeirun";	
		}
		Application.OpenURL("https://market.android.com/details?id=" + packageName);
	}
}
