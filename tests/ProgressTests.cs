/*
 * Calls GameControl's Save and Load on a bare component, with no scene loaded, so only vrs.dat in
 * the test's data folder is involved.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests : Play
{
    [Fact]
    public void LevelAndScoreAreSavedToVrsDatAndLoadedBack()
    {
        GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
        control.level = 2;
        control.score = 1500;
        control.Save();
        // Zeroing both values before Load means that the asserted values can only come from the
        // file.
        control.level = control.score = 0;
        control.Load();
        Assert.Equal((2f, 1500f), (control.level, control.score));
        Assert.Contains("1500", File.ReadAllText(SaveFile));
    }

    [Theory, InlineData(null), InlineData("{ level: broken")]
    public void AMissingOrBrokenFileKeepsTheValues(string file)
    {
        // For null no file is written, so Load meets a missing file.
        if (file != null)
        {
            File.WriteAllText(SaveFile, file);
        }
        GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
        control.level = 3;
        control.score = 7;
        control.Load();
        Assert.Equal((3f, 7f), (control.level, control.score));
    }
}
