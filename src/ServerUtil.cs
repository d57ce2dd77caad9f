/*
 * Posts form requests to a game server and tags each one with the channel constant. ConsumeGift
 * starts a coroutine that sends a redeem code and then hands GiftPanel either the response text
 * or, on a network error, the error message, so the panel receives a string in both cases.
 * CheckVersion parses the reply as an integer and compares it with currentVersion.
 */
using UnityEngine;
using System.Collections;

public class ServerUtil : MonoBehaviour {
	
	public const string APP_CHANNEL = "A99991510040001";
	public static ServerUtil self;
	public int currentVersion;
	
	private string versionURL = "http://api.game-server.example/sanguo/version.php";
	
	private string giftURL = "http://api.game-server.example/sanguo/gift.php";
	
	void Awake () {
		self = this;
	}
	
	void Start () {
	}
	
	private IEnumerator CheckVersion () {
		
		WWWForm form = new WWWForm();
		form.AddField("channel", APP_CHANNEL);
		WWW www = new WWW(versionURL, form);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) {
			// The value is seeded with currentVersion, but TryParse sets it to 0 when parsing
			// fails, so only a successful parse reaches the comparison.
			int serverVerion = currentVersion;
			if(int.TryParse(www.text, out serverVerion)) {
				if(serverVerion > currentVersion) {
				}
			}
		}
	}
	
	public void ConsumeGift (string code) {
		StartCoroutine(ExecuteConsumeGift(code));
	}
	
	private IEnumerator ExecuteConsumeGift (string code) {
		
		WWWForm form = new WWWForm();
		form.AddField("code", code);
		form.AddField("channel", APP_CHANNEL);
		WWW www = new WWW(giftURL, form);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) {
			GiftPanel.self.OnRedeemOver(www.text);
		}
		else {
			GiftPanel.self.OnRedeemOver(www.error);
		}
	}
}
