/*
 * IO.data is static state that each new Session reloads from gameData.dat under the given home.
 * The test saves two values and reads them back on a second start, then corrupts the file so a
 * third start must fall back to defaults and write the file again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class IOTests
{
    [Fact]
    public void SavedDataIsLoadedOnTheNextStartAndABrokenFileFallsBackToDefaults()
    {
        Session first = new Session();
        IO.data.sensivity = 7f;
        IO.data.bs_distance = 12.5f;
        IO.data.Save();

        Session second = new Session(first.Home);
        Assert.Equal(7f, IO.data.sensivity);
        Assert.Equal(12.5f, IO.data.bs_distance);
        Assert.Equal("7", second.Show("MenuController.sensivitySlider"));

        File.WriteAllText(Application.persistentDataPath + "/gameData.dat", "not json");
        Session third = new Session(first.Home);
        Assert.Equal(3f, IO.data.sensivity);
        Assert.Equal(0.3f, IO.data.music_volume);
        Assert.Equal(0f, IO.data.bs_distance);
        Assert.Contains("sensivity", File.ReadAllText(Application.persistentDataPath + "/gameData.dat"));
    }
}
