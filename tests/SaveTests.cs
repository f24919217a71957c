using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveIsEncryptedAndLoadsBack_PlainJsonLoadsToo()
    {
        var path = Path.Combine(Application.persistentDataPath, "saveData.json");
        Globals.currentNight = 4;
        Globals.medals = new List<string> { "Medals/blackout" };
        Globals.storyCompleted = true;
        Globals.SaveData();
        Assert.StartsWith("SAVE:", File.ReadAllText(path));

        Globals.currentNight = 1;
        Globals.medals = new List<string>();
        Globals.storyCompleted = false;
        Globals.LoadData();
        Assert.Equal(4, Globals.currentNight);
        Assert.Equal(new[] { "Medals/blackout" }, Globals.medals);
        Assert.True(Globals.storyCompleted);

        File.WriteAllText(path, "{\"currentNight\":2,\"medals\":[],\"storyCompleted\":false}");
        Globals.LoadData();
        Assert.Equal(2, Globals.currentNight);
        Assert.Empty(Globals.medals);
        Assert.False(Globals.storyCompleted);
    }
}
