/*
 * Opens the app store page for a fixed package id when DownloadGenuine is invoked.
 */
using UnityEngine;

public class GenuineVerify : MonoBehaviour
{	
	void DownloadGenuine()
	{
		Application.OpenURL("market://details?id=com.melmelin.tinybeechristmas");
	}
}
