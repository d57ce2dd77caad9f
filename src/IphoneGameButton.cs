/*
 * Opens the configured url when clicked.
 */
using UnityEngine;

public class IphoneGameButton : MonoBehaviour
{
	public string url;
	
	void OnClick()
	{
		Application.OpenURL(url);
	}
}
