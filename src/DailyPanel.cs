/*
 * Grants a daily reward once per calendar day. When the stored last-play date differs from today,
 * it saves today's date, adds 3 lives, resets both share counts and shows a tween that hides after
 * 3 seconds.
 */
using UnityEngine;
using System;

public class DailyPanel : MonoBehaviour
{
	public TweenScale dailyTween;
	
	void Start()
	{
		DateTime today = DateTime.Today;
		// DateTime.Parse throws if the stored string is not a date it can parse.
		DateTime lastPlayDate = DateTime.Parse(Data.Self.LastPlayDate);
		if (today != lastPlayDate)
		{
			Data.Self.LastPlayDate = today.ToShortDateString();
			Data.Self.Life += 3;
			Data.Self.SinaShareCount = 0;
			Data.Self.WeixinShareCount = 0;
			
			dailyTween.gameObject.SetActive(true);
			dailyTween.Play(true);
			
			Invoke("Disappear", 3f);
		}
	}
	
	void Disappear()
	{
		dailyTween.gameObject.SetActive(false);
	}
}
