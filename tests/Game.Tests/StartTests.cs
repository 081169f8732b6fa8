using System.IO;
using UnityEngine;
using Xunit;

// The start: the first scene, the scenes the game loads, and the typed commands.
public class StartTests
{
	// With no save, the loading scene makes a new player, saves it and goes on to the title.
	[Fact]
	public void ANewPlayerReachesTheTitleWithGemsAndRunes()
	{
		string dir = Fresh.Game();
		Engine.LoadScene("loading");
		// Sixty frames lets the loading scene create the player, write the save file into the
		// fresh data folder and reach the title.
		Engine.Frames(60);
		Assert.Equal("title_1", Engine.SceneName);
		Assert.Equal(500, CGameData.Instance.Cash);
		Assert.Equal(500, CGameData.Instance.ArtiGem);
		Assert.True(File.Exists(Path.Combine(dir, "whatthefuck.dat")));
		Assert.Empty(Engine.Exceptions);
	}

	// The title's camp button, typed as a player would, leads to the camp, whose counters show the new player's goods.
	[Fact]
	public void TypedCommandsGoFromTheTitleToTheCamp()
	{
		Fresh.Game();
		Engine.LoadScene("loading");
		// The camp is reached through typed clicks, as a player's input would go; 150 frames cover
		// the scene change.
		Fresh.Type("frames 60", "click MapManager OnGoToCampBtn", "frames 150");
		Assert.Equal("MenuMode", Engine.SceneName);
		Assert.Contains("CharactorLayer/Hero/m_GemLabelObj label \"500\"", Engine.Screen());
		Assert.Contains("CharactorLayer/Hero/m_ArtiGemLabelObj label \"500\"", Engine.Screen());
		Assert.Empty(Engine.Exceptions);
	}
}
