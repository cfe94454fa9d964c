using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static Level Playing(int number = 1)
    {
        Level level = new Level(number);
        level.Command("wait 5");
        return level;
    }

    [Fact]
    public void ObstacleKillsPJ()
    {
        Level level = Playing();
        level.Command("hit Colisioners");
        float x = level.set.transform.position.x;
        level.Command("wait 0.4");
        Assert.Equal(GameState.Die, level.game.gameState);
        Assert.Equal(0, level.rb.gravityScale);
        Assert.Equal(Vector2.zero, level.rb.velocity);
        Assert.True(level.rb.isKinematic);
        Assert.Null(GameObject.Find("Colisioners"));
        Assert.False(level.music.isPlaying);
        Assert.Equal("die", level.audio.clip.name);
        Assert.True(level.animator.GetBool("Muerte"));
        Assert.Equal(x, level.set.transform.position.x);
        Assert.False(level.uiDie.activeSelf);
        level.Command("wait 0.2");
        Assert.True(level.uiDie.activeSelf);
    }
}
