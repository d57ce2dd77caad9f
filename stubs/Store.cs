// Stand-in for the app store's billing (the code names no store; the name is ours). No purchase is
// made: it answers unpaid. Only a test's own call can make it answer paid (answerPaid is internal
// to this assembly and its tests), which sends OnBuySuccess(item) to the receiver.
using System;
using UnityEngine;

public static class Store
{
	internal static bool answerPaid;

	public static void Purchase(string item, GameObject receiver)
	{
		Console.WriteLine("store: " + item + (answerPaid ? " paid" : " not paid"));
		if (answerPaid) receiver.SendMessage("OnBuySuccess", item);
	}
}
