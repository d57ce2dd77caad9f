/*
 * Gift-code redemption: OnRedeem shows the loading dialog and sends the entered code to the server
 * utility. OnRedeemOver maps the returned code to a message, dismisses the loading dialog and
 * shows the result for 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class GiftPanel : MonoBehaviour
{
	public static GiftPanel self;
	
	public UILabel codeLabel;
	
	public GameObject resultDialog;
	public UILabel resultLabel;
	
	public string redeemSuccess;
	public string redeemUsed;
	public string redeemErrorCode;
	public string redeemUnknownError;
	
	void Awake()
	{
		self = this;
	}
	
	void OnEnable()
	{
		codeLabel.text = string.Empty;
		resultDialog.SetActive(false);
	}
	
	void OnDisable()
	{
	}
	
	public void OnRedeem()
	{
		LoadingPanel.self.ShowLoading();
		ServerUtil.self.ConsumeGift(codeLabel.text);
	}
	
	public void OnRedeemOver(string code)
	{
		switch (code)
		{
			// Only this code grants a reward, adding 100 treasure.
			case "210001":
				resultLabel.text = redeemSuccess;
				Data.Self.Treasure += 100;
				break;
			case "210002":
				resultLabel.text = redeemUsed;
				break;
			case "210003":
				resultLabel.text = redeemErrorCode;
				break;
			// Any code other than the three listed shows the unknown-error text.
			default:
			resultLabel.text = redeemUnknownError;
			break;
		}
		
		LoadingPanel.self.Dismiss();
		
		ShowResult();
	}
	
	public void ShowResult()
	{
		StartCoroutine(ExecuteShowResult());
	}
	
	IEnumerator ExecuteShowResult()
	{
		resultDialog.SetActive(true);
		// WaitForSeconds uses scaled time, so a timeScale of 0 keeps the dialog open.
		yield return new WaitForSeconds(3);
		resultDialog.SetActive(false);
	}
}
