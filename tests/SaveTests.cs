/*
 * Checks that saved Data is not stored as readable text in the prefs file and survives a restart,
 * with AppOpenTime counting opens. It is reset when the stored secret key entry changes or when
 * clearData runs. MD5Code.Decode must invert Encode.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SavePersistsEncryptedAndIsWipedForAnotherDeviceOrCleared()
	{
		Session game = new Session(false);
		Data.Self.MaxScore = 4321;
		Data.Self.LastPlayDate = "a-marker-date";
		Data.Self.Sensitive = 0.7f;
		Data.Self.SetLevelStar(1, 3);
		string stored = File.ReadAllText(game.Prefs);
		Assert.DoesNotContain("4321", stored);
		Assert.DoesNotContain("marker", stored);

		game.Restart(false);
		Assert.Equal(4321, Data.Self.MaxScore);
		Assert.Equal("a-marker-date", Data.Self.LastPlayDate);
		Assert.Equal(0.7f, Data.Self.Sensitive);
		Assert.Equal(3, Data.Self.GetLevelStar(1));
		Assert.Equal(2, Data.Self.AppOpenTime);

		// Changing this stored entry before the restart makes the load discard the saved records.
		DataUtil.SetString("secret key", "another device");
		game.Restart(false);
		Assert.Equal(0, Data.Self.MaxScore);
		Assert.Equal(0, Data.Self.GetLevelStar(1));

		Data.Self.Coin = 7;
		Data.Self.clearData();
		game.Restart(false);
		Assert.Equal(0, Data.Self.Coin);
		Assert.Equal(1, Data.Self.AppOpenTime);
	}

	[Fact]
	public void Md5CodeDecodeGivesBackTheEncodedText()
	{
		// Texts of three, four and five characters and a longer one with spaces and punctuation
		// must all come back unchanged.
		foreach (string text in new[] { "abc", "abcd", "abcde", "Gift code 2026!" })
			Assert.Equal(text, MD5Code.Decode(MD5Code.Encode(text)));
	}
}
