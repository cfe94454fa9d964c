/*
 * Plays levels through Level.Command and checks the fields that Level exposes, so each test reads
 * like a short script of input lines. Every test builds a new Level, whose constructor resets the
 * engine's shared static scene, time and input. Because that state is shared, the assembly
 * attribute turns off parallel test runs. Waits count 60 frames per second, so every time checked
 * here is a fixed number of frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Plays 300 frames after the constructor's frame, which leaves Time.time at 301/60, about 5.02
    /// s, just past the intro.
    /// </summary>
    static Level Playing(int number = 1)
    {
        Level level = new Level(number);
        level.Command("wait 5");
        return level;
    }

    [Fact]
    public void IntroEndsAfterFiveSeconds()
    {
        Level level = new Level(1);
        level.Command("click");
        // After the constructor's frame, the click frame and these 288 frames, Time.time is
        // 290/60, about 4.83 s. The intro is expected to still be running and the click to have
        // caused no jump.
        level.Command("wait 4.8");
        Assert.Equal(GameState.Animation, level.game.gameState);
        Assert.Equal(5, level.game.camara.orthographicSize);
        Assert.True(level.rb.isKinematic);
        Assert.False(level.animator.GetBool("PJJump"));
        // 30 more frames reach 320/60, about 5.33 s, by which point the set is expected to have
        // moved left of 0.
        level.Command("wait 0.5");
        Assert.Equal(GameState.Playing, level.game.gameState);
        Assert.False(level.rb.isKinematic);
        Assert.True(level.set.transform.position.x < 0);
    }

    [Fact]
    public void ClickJumps()
    {
        Level level = Playing();
        level.rb.velocity = new Vector2(3, -5);
        level.Command("click");
        // Calls soundJump by name on each behaviour of PJ, and the clip and isPlaying checks below
        // depend on this call.
        level.Command("send PJ soundJump");
        Assert.Equal(4, level.rb.velocity.y, 3);
        Assert.True(level.animator.GetBool("PJJump"));
        Assert.Equal("jump", level.audio.clip.name);
        Assert.True(level.audio.isPlaying);
    }

    [Fact]
    public void FloorChangesGravity()
    {
        Level level = Playing();
        level.Command("enter ColliderPreFloor");
        level.Command("hit ColliderFloor");
        Assert.True(level.animator.GetBool("TierraTocada"));
        Assert.True(level.animator.GetBool("TierraSigueTocada"));
        Assert.Equal(0.4f, level.rb.gravityScale);
        level.Command("leave ColliderFloor");
        level.Command("exit ColliderPreFloor");
        Assert.False(level.animator.GetBool("TierraTocada"));
        Assert.False(level.animator.GetBool("TierraSigueTocada"));
        Assert.Equal(0.8f, level.rb.gravityScale);
    }

    [Fact]
    public void ObstacleKillsPJ()
    {
        Level level = Playing();
        level.Command("hit Colisioners");
        // Read right after the hit, so the later check shows that the set stopped once the PJ
        // died.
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
        // The death panel is expected to appear between 24 frames (0.4 s) and 36 frames (0.6 s)
        // after the hit.
        level.Command("wait 0.2");
        Assert.True(level.uiDie.activeSelf);
    }

    [Fact]
    public void DeadPJIgnoresObstaclesFloorClicksAndTheSet()
    {
        Level level = Playing(2);
        level.Command("hit Colisioners");
        level.Command("hit Colisioners");
        level.Command("hit ColliderFloor");
        level.Command("click");
        level.Command("send Set activeMovementSet");
        level.Command("wait 0.1");
        Assert.Equal(GameState.Die, level.game.gameState);
        Assert.True(level.animator.GetBool("Muerte2"));
        Assert.False(level.animator.GetBool("Muerte"));
        // Each hit made a new Colisioners object through Other, so this check passes if either
        // object is still in the scene.
        Assert.NotNull(GameObject.Find("Colisioners"));
        Assert.False(level.animator.GetBool("TierraSigueTocada"));
        Assert.Equal(Vector2.zero, level.rb.velocity);
    }

    [Fact]
    public void AnimalWinsTheLevel()
    {
        Level level = Playing();
        level.Command("enter ColliderFinal");
        level.Command("wait 0.1");
        Assert.Equal(GameState.PreVictory, level.game.gameState);
        // -40 is the finalPosition that Level gives ScriptSet.
        Assert.Equal(-40, level.set.transform.position.x);
        level.Command("enter Animal");
        level.Command("wait 0.1");
        Assert.Equal(GameState.Victory, level.game.gameState);
        Assert.True(level.animator.GetBool("PJVictory"));
        level.Command("send PJ SoundSmoke");
        Assert.Equal("smoke", level.audio.clip.name);
        level.Command("send PJ StartSmoke");
        Assert.NotNull(GameObject.Find("Smoke(Clone)"));
        Assert.False(level.pj.GetComponent<BoxCollider2D>().enabled);
        Assert.False(level.pj.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(0, level.rb.gravityScale);
        Assert.True(level.animal.GetComponent<Animator>().GetBool("AnimalGanar"));
        level.Command("send PJ SoundLevelWin");
        Assert.Equal("win", level.audio.clip.name);
        Assert.False(level.music.isPlaying);
        level.Command("send PJ UIActiveFinal");
        // 2.9 s is 174 frames and 0.2 s adds 12 more, so the final panel is expected to appear
        // between those two points after UIActiveFinal.
        level.Command("wait 2.9");
        Assert.Equal(GameState.AfterVictory, level.game.gameState);
        Assert.False(level.uiFinal.activeSelf);
        level.Command("wait 0.2");
        Assert.True(level.uiFinal.activeSelf);
    }

    [Fact]
    public void FrameRateCapIsKept()
    {
        Level level = new Level(1);
        // Engine.Load sets vSyncCount to 1, so this 0 was set during the constructor, after Load.
        Assert.Equal(0, QualitySettings.vSyncCount);
        Application.targetFrameRate = 30;
        level.Command("click");
        // After being overwritten with 30, the cap is expected back at 60 after the single click
        // frame.
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void BubblesScroll()
    {
        Level level = new Level(1);
        RawImage image = level.bubbles.GetComponent<RawImage>();
        float y = image.uvRect.y;
        level.Command("wait 1");
        // 60 frames are expected to lower y by 0.02, compared to four decimal places.
        Assert.Equal(y - 0.02f, image.uvRect.y, 4);
    }

    [Fact]
    public void PrivacyButtonOpensPolicy()
    {
        Level level = new Level(1);
        StringWriter output = new StringWriter();
        // Redirects the console for the rest of the run. Only output written after this line is
        // captured, including the line that OpenURL prints.
        Console.SetOut(output);
        level.Command("send Privacy OnMouseDown");
        Assert.Contains("open https://studio.example/privacy-policy/privacy-policy-octopus", output.ToString());
    }

    [Fact]
    public void AmbientSoundsPlay()
    {
        Level level = new Level(1);
        AudioSource audio = level.sound.GetComponent<AudioSource>();
        level.Command("send Sound SoundRace");
        Assert.Equal("race", audio.clip.name);
        Assert.True(audio.isPlaying);
        // The clip on Sound's AudioSource is expected to switch with each message.
        level.Command("send Sound SoundPop");
        Assert.Equal("pop", audio.clip.name);
    }
}
