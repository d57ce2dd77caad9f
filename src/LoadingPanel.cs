/*
 * Shared loading dialog, reached through the static self set in Awake. The dialog starts hidden,
 * and ShowLoading and Dismiss switch it on and off.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour
{
	public static LoadingPanel self;
	
	public GameObject loadingDialog;
	
	void Awake()
	{
		self = this;
		loadingDialog.SetActive(false);
	}
	
	public void ShowLoading()
	{
		loadingDialog.SetActive(true);
	}
	
	public void Dismiss()
	{
		loadingDialog.SetActive(false);
	}
}
