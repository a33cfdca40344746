using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void LevelSavesItsNameAndTheMenuDoesNot()
    {
        Scene.Load("002");
        Assert.Equal("002", SimpleSaveManager.getLastSavedSceneName());
        Scene.Load(Host.Menu, keepPrefs: true);
        Assert.Equal("002", SimpleSaveManager.getLastSavedSceneName());
    }
}
