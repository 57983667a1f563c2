using UnityEngine;
using Xunit;

// Engine state is static (one scene, one clock, one PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    [Fact]
    public void LevelGoalRisesEveryTwoLevelsAndStaysAtTheLastPastTwenty()
    {
        PlayerPrefs.DeleteAll();
        var levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        levels.SetLevel(1);
        Assert.Equal(10, levels.GetLevelMonsterGool());
        levels.SetLevel(3);
        Assert.Equal(15, levels.GetLevelMonsterGool());
        levels.SetLevel(25);
        Assert.Equal(60, levels.GetLevelMonsterGool());
    }
}
