/*
 * Drives a four-page tweened intro in which each PlayTween call hides the previous page and plays
 * the next one. When enabled, it calls PlayOver at once, which either messages the receiver or
 * destroys the object after three seconds.
 */
using UnityEngine;

public class BootAnimation : MonoBehaviour {

	public UIPlayTween tweenPage1;
	public UIPlayTween tweenPage2;
	public UIPlayTween tweenPage3;
	public UIPlayTween tweenPage4;

	public GameObject receiver;
	public string message;
	
	void OnEnable () {
		PlayOver();
	}
	
	public void PlayTween2 () {
		tweenPage1.gameObject.SetActive(false);
		tweenPage2.gameObject.SetActive(true);
		tweenPage2.Play(true);
	}
	
	public void PlayTween3 () {
		tweenPage2.gameObject.SetActive(false);
		tweenPage3.gameObject.SetActive(true);
		tweenPage3.Play(true);
	}
	
	public void PlayTween4 () {
		tweenPage3.gameObject.SetActive(false);
		tweenPage4.gameObject.SetActive(true);
		tweenPage4.Play(true);
	}
	
	//跳过动画
	public void Skip () {
		
		//如果可以立刻接收，跳过动画
		if(receiver) {
			tweenPage1.gameObject.SetActive(false);
			tweenPage2.gameObject.SetActive(false);
			
			// Page 3 is not hidden here because PlayTween4 deactivates it itself.
			PlayTween4();
		}
		else {
		//如果没有接收者，直接关闭
			Destroy(gameObject);
	  	}
	}
	
	//动画结束
	public void PlayOver () {
		
		//如果有接收者，马上调用，准备开启new game；否则3秒后自动关闭
		if(receiver != null) {
			// With DontRequireReceiver, a receiver that has no matching method does not cause an
			// error.
			receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
		else {
			Destroy(gameObject, 3f);
		}
	}
}
