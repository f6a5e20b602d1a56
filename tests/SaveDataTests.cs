/*
 * Exercises App_DataManager's saving against a per-test PlayerPrefs file, using a two-entry table:
 * a five-character string and a 59-part comma-joined array. Boot creates the manager and sets that
 * table inside one EngineHost.Build call. EngineHost.Clear followed by another Boot acts as a
 * restart, after which only what reached PlayerPrefs remains. The tests cover single-character
 * writes, seeding of missing keys, lookups of unknown names, and the debug fill and wipe that
 * reload the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveDataTests : WorldTest
{
	/// <summary>
	/// parts is the array length, 1 for a plain string; init and max are private fields set by
	/// name.
	/// </summary>
	static App_DataManager.ClassGameData Entry(string name, int parts, string init, string max)
	{
		var d = new App_DataManager.ClassGameData { PrsDataName = name, PrsMaxArray = parts };
		Scenes.Set(d, "PrsDataInit", init);
		Scenes.Set(d, "PrsDataMAX", max);
		return d;
	}

	static App_DataManager Boot()
	{
		App_DataManager dm = null;
		EngineHost.Build(() =>
		{
			dm = new GameObject("DataManager").AddComponent<App_DataManager>();
			dm.C_GameData = new[] { Entry("Gallery_Chara01", 1, "00000", "11111"), Entry("GameSCV_A", 59, "0000", "1111") };
		});
		return dm;
	}

	static string Parts(string part) { return string.Join(",", Enumerable.Repeat(part, 59)); }

	[Fact]
	public void SavesSurviveARestart()
	{
		App_DataManager dm = Boot();
		// With no char given, the write puts '1' at index 2, so "00000" becomes "00100".
		dm._SAVEdate("Gallery_Chara01", 2);
		string[] answers = Enumerable.Repeat("0000", 59).ToArray();
		answers[3] = "1010";
		dm._SAVEArraydate("GameSCV_A", answers);

		// Clear drops the live objects, so the new manager must read both values back from
		// PlayerPrefs.
		EngineHost.Clear();
		dm = Boot();

		Assert.Same(dm, App_DataManager.Instance);
		Assert.Equal("00100", dm._ReturnGameData_string("Gallery_Chara01"));
		Assert.Equal('1', dm._ReturnGameData_char("Gallery_Chara01", 2));
		Assert.Equal(answers, dm._ReturnGameData_Arraystring("GameSCV_A"));
		Assert.Equal(string.Join(",", answers), dm._ReturnGameData_string("GameSCV_A"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FirstRunSeedsOnlyMissingKeys()
	{
		// An existing key must be kept as is, while the missing GameSCV_A is seeded with "0000" in
		// all 59 parts.
		PlayerPrefs.SetString("Gallery_Chara01", "10101");
		App_DataManager dm = Boot();

		Assert.Equal("10101", dm._ReturnGameData_string("Gallery_Chara01"));
		Assert.Equal(Parts("0000"), dm._ReturnGameData_string("GameSCV_A"));
		Assert.Equal(59, dm._ReturnGameData_Arraystring("GameSCV_A").Length);
		EngineHost.Clear(); // the seed was written to the file
		Assert.Equal(Parts("0000"), PlayerPrefs.GetString("GameSCV_A"));
	}

	[Fact]
	public void WritesReplaceOneCharacterAndUnknownNamesGiveNothing()
	{
		App_DataManager dm = Boot();
		dm._SAVEdate("Gallery_Chara01", 0);
		dm._SAVEdate("Gallery_Chara01", 4, '2');
		Assert.Equal("10002", dm._ReturnGameData_string("Gallery_Chara01"));
		Assert.Equal("10002", PlayerPrefs.GetString("Gallery_Chara01"));
		// Index 1 lands in the first part, turning it into "0100", and the joined stored string
		// changes to match.
		dm._SAVEdate("GameSCV_A", 1); // a slot in parts
		Assert.Equal("0100", dm._ReturnGameData_Arraystring("GameSCV_A")[0]);
		Assert.StartsWith("0100,0000,", PlayerPrefs.GetString("GameSCV_A"));

		// An unknown name writes no key and reads back as an empty string, a null array and a
		// space.
		dm._SAVEdate("Nope", 0);
		Assert.False(PlayerPrefs.HasKey("Nope"));
		Assert.Equal("", dm._ReturnGameData_string("Nope"));
		Assert.Null(dm._ReturnGameData_Arraystring("Nope"));
		Assert.Equal(' ', dm._ReturnGameData_char("Nope", 0));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DebugFillAndWipeRewriteEveryKeyAndReloadTheLevel()
	{
		App_DataManager dm = null;
		int loads = 0;
		// Every level load rebuilds the manager, so loads counts the reloads that the debug calls
		// trigger.
		EngineHost.SceneBuilder = level => { loads++; dm = Boot(); };
		Application.LoadLevel("SceneTop");
		EngineHost.Frame(1f / 30f);
		PlayerPrefs.SetString("Other", "x");

		// Fill writes each entry's max value and reloads the level, leaving unrelated keys alone.
		dm.Debug_setAllPlayerPrefs();
		EngineHost.Frame(1f / 30f);
		Assert.Equal(2, loads);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Assert.Equal("11111", dm._ReturnGameData_string("Gallery_Chara01"));
		Assert.Equal(Parts("1111"), dm._ReturnGameData_string("GameSCV_A"));
		Assert.True(PlayerPrefs.HasKey("Other"));

		// Wipe deletes every key, unrelated ones too, and the reload seeds the init values again.
		dm.Debug_deleteAllPlayerPrefs();
		EngineHost.Frame(1f / 30f);
		Assert.Equal(3, loads);
		Assert.False(PlayerPrefs.HasKey("Other"));
		Assert.Equal("00000", dm._ReturnGameData_string("Gallery_Chara01"));
		Assert.Equal(Parts("0000"), dm._ReturnGameData_string("GameSCV_A"));
		Assert.Empty(EngineHost.Errors);
	}
}
