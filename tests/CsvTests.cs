/*
 * Tests the CSV loading path. Boot builds an App_MainManager whose TextAsset fields are filled in
 * order, and CSVLoad(n) parses the chosen one into Text_LoadCSV. The MyCSVLoad helpers are also
 * tested on their own for grid size, quoting, splitting and searching. The last test loads the
 * shipped question files and checks their nine-row block layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyLibrary_CSVLoad;
using UnityEngine;
using Xunit;

public class CsvTests : WorldTest
{
	static App_MainManager Boot(params string[] texts)
	{
		App_MainManager app = null;
		// Texts map to these fields by position, so Boot with three texts leaves CSV_Result unset.
		string[] fields = { "CSV_Question1", "CSV_Question2", "CSV_Question3", "CSV_Result" };
		EngineHost.Build(() =>
		{
			app = new GameObject("AppManager").AddComponent<App_MainManager>();
			for (int i = 0; i < texts.Length; i++) Scenes.Set(app, fields[i], new TextAsset(texts[i]));
		});
		return app;
	}

	[Fact]
	public void LoadsTheChosenCsvAndFindsTags()
	{
		// The second text carries the quoting cases: a comma inside quotes, a doubled quote read
		// as one quote, and a row whose first cell is empty.
		App_MainManager app = Boot("", "Type,Text\nS,\"Q, one\"\nS-A,say \"\"hi\"\"\n,\"a \"\"quoted\"\" reply\"\n", "", "Type,Text\nChara1_1,End\n");
		app.CSVLoad(2);
		string[,] t = app.Text_LoadCSV;
		Assert.Equal(2, app._CharacterNo);
		Assert.Equal("Q, one", t[1, 1]);
		Assert.Equal("say \"hi\"", t[2, 1]);
		Assert.Equal("", t[3, 0]);
		Assert.Equal("a \"quoted\" reply", t[3, 1]);
		Assert.Equal(2, app.CSVTagSearch(0, "S-A"));
		Assert.Equal(-1, app.CSVTagSearch(0, "S-Z"));

		// Loading 4 reads the result file but keeps _CharacterNo at 2. Loading 5 leaves
		// Text_LoadCSV null.
		app.CSVLoad(4);
		Assert.Equal(2, app._CharacterNo);
		Assert.Equal(1, app.CSVTagSearch(0, "Chara1_1"));
		app.CSVLoad(5);
		Assert.Null(app.Text_LoadCSV);
	}

	[Fact]
	public void GridTakesItsWidthFromTheWidestLineAndSearchesOneLine()
	{
		// Four lines with at most three cells give a 5 x 3 grid. Cells past a short line stay
		// null, as row 2, column 2 shows.
		string[,] t = MyCSVLoad.CSVLoad(new TextAsset("A,B,C\n1,,3\n,2\nlast,line"));
		Assert.Equal(5, t.GetLength(0)); // lines + 1
		Assert.Equal(3, t.GetLength(1));
		Assert.Equal(new[] { "1", "", "3" }, new[] { t[1, 0], t[1, 1], t[1, 2] });
		Assert.Equal(new[] { "", "2", null }, new[] { t[2, 0], t[2, 1], t[2, 2] });
		Assert.Equal("line", t[3, 1]); // no newline after it
		Assert.Null(t[4, 0]);

		// _SearchGyou scans column 2 downward and returns the row holding "3", which is 1.
		// _SearchRetu scans row 0 across and returns the column of "B", also 1, and gives -1 in
		// row 2, which has no "B".
		Assert.Equal(1, MyCSVLoad._SearchGyou_ReturnIndex(t, 2, "3"));
		Assert.Equal(-1, MyCSVLoad._SearchGyou_ReturnIndex(t, 0, "none"));
		Assert.Equal(1, MyCSVLoad._SearchRetu_ReturnIndex(t, 0, "B"));
		Assert.Equal(-1, MyCSVLoad._SearchRetu_ReturnIndex(t, 2, "B"));
		Assert.Equal("2", MyCSVLoad.CSVLoad(new TextAsset("A\n1,2\n"))[1, 1]);
	}

	[Fact]
	public void SplitsAndLineBreaks()
	{
		Assert.Equal(new[] { "a", "b", "" }, MyCSVLoad._TextSplit("a#b#"));
		Assert.Equal(new[] { "a", "b" }, MyCSVLoad._TextSplit("a$b", '$'));
		Assert.Equal(new[] { "ab" }, MyCSVLoad._TextSplit("ab"));
		Assert.Equal(new[] { "" }, MyCSVLoad._TextSplit(""));
		Assert.Equal("a\nb\n", MyCSVLoad._TextReplacement("a@b@"));
		Assert.Equal("", MyCSVLoad._TextReplacement(""));
	}

	[Fact]
	public void ShippedQuestionFilesFollowTheFormat()
	{
		Func<string, string> file = n => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "CSV", n + ".csv"));
		App_MainManager app = Boot(file("Question_Chara1"), file("Question_Chara2"), file("Question_Chara3"));
		for (int n = 1; n <= 3; n++)
		{
			app.CSVLoad(n);
			string[,] t = app.Text_LoadCSV;
			Assert.Equal("Type,Text", t[0, 0] + "," + t[0, 1]);
			// One header row, then 59 blocks of nine rows (a question plus four answer/reply
			// pairs), then two more rows: 1 + 531 + 2 = 534.
			Assert.Equal(1 + 59 * 9 + 2, t.GetLength(0));
			var perLetter = new Dictionary<string, int>();
			for (int b = 0; b < 59; b++)
			{
				int r = 1 + b * 9;
				string letter = t[r, 0];
				Assert.Contains(letter, new[] { "S", "M", "L" });
				Assert.False(string.IsNullOrEmpty(t[r, 1]), "question " + r);
				perLetter[letter] = perLetter.GetValueOrDefault(letter) + 1;
				var tags = new List<string>();
				for (int k = 0; k < 4; k++)
				{
					// Answer k sits at row r + 1 + 2k, with its reply on the next row, whose tag
					// cell is empty.
					int a = r + 1 + 2 * k;
					tags.Add(t[a, 0]);
					Assert.Equal("", t[a + 1, 0]);
					Assert.False(string.IsNullOrEmpty(t[a, 1]) || string.IsNullOrEmpty(t[a + 1, 1]), "answer " + a);
				}
				Assert.Equal(letter + "-A," + letter + "-B," + letter + "-C," + letter + "-D", string.Join(",", tags.OrderBy(x => x)));
			}
			Assert.All(perLetter.Values, c => Assert.InRange(c, 1, 30));
		}
	}
}
