/*
 * Drives the character screen with Session commands and checks the results against saved Data.
 * Buying a character that costs more lives than are held is refused and changes nothing. An
 * affordable one spends the lives and becomes selectable. Only ok on an unlocked character changes
 * the chosen index, which survives a restart and picks the running model and head icon.
 */
using Xunit;

public class CharacterTests
{
	[Fact]
	public void CharactersPreviewUnlockWithLivesAndPlayAsTheChosenOne()
	{
		Session game = new Session();
		Data.Self.Tutorial = true;
		string screen = game.Do("click character", "click c2", "screen");
		Assert.Contains("label preview 2: Knight\n", screen);
		Assert.Contains("buttons: play, back, buy, exchange", screen);
		screen = game.Do("click buy", "screen");
		Assert.Contains("label content: Unlock This Character Need 8 Life, You Only Have 3 Life\n", screen);
		game.Do("click ok");
		Assert.Equal(3, Data.Self.Life);
		Assert.False(Data.Self.IsCharacterUnlocked(2));
		Assert.Equal(0, Data.Self.CharacterIndex);

		// Character 1 costs exactly the 3 lives held, so the purchase succeeds and lives drop from
		// 3 to 0.
		Assert.Contains("label content: Unlock This Character Need 3 Life\n", game.Do("click c1", "click buy", "screen"));
		screen = game.Do("click ok", "screen");
		Assert.Equal(0, Data.Self.Life);
		Assert.True(Data.Self.IsCharacterUnlocked(1));
		Assert.Contains("label preview 1: Archer\n", screen);
		Assert.Contains("buttons: play, back, ok, exchange", screen);
		Assert.Contains("character: char1\n", screen);
		Assert.Contains("label preview 0: Runner\n", game.Do("click c0", "screen"));
		Assert.Equal(0, Data.Self.CharacterIndex);
		game.Do("click c1", "click ok");
		game.Restart();
		Assert.Equal(1, Data.Self.CharacterIndex);
		screen = game.Do("click start", "wait 0.5", "screen");
		Assert.Contains("character: char1\n", screen);
		Assert.Contains("sprite running panel/head icon: UI_hud_head 1.0\n", screen);
	}
}
