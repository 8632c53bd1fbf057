/*
 * Drives the game through scripted input lines and checks how it responds: the start and tutorial
 * guide, game over and best score, steering by buttons, joystick and swipe, rewinding, spawning,
 * the shield gift, the time bar, styles and the title animation. Each test starts from a fresh
 * launch given by Launch and then feeds commands to the scene through Run. Rows replaces the spawn
 * table before play so that each test controls what appears and when. From the expected clock
 * values, one frame advances the clock by 0.02 seconds, so "frames 10" is 0.2 seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Launch
{
    /// <summary>
    /// One row that spawns an aimed bullet every half second from the start. Tests use it to force
    /// a hit on the player.
    /// </summary>
    private static readonly CreaterData TARGETS = new CreaterData { StartTime = 0, EndTime = 99, Interval = 0.5f, TargetBullet = 1 };

    [Fact]
    public void StartGamePausesBehindTheGuideOnlyOnTheFirstRun()
    {
        // The first start waits paused behind the guide, with only the spawner and the player on
        // the field.
        Run("click start");
        Assert.True(Shown("Play") && Shown("Guide"));
        Assert.False(Shown("Menu") || Shown("Title"));
        Assert.Equal(TimeStateEnum.Pause, Data.TimeState);
        Assert.Equal(new[] { "BulletCreater", "Player" }, Entities.Select(e => e.name));

        // After skip, ten frames move the clock 10 × 0.02 = 0.2 seconds.
        Run("click skip", "frames 10");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.Equal(0.2f, CurrentTime, 4);
        Rows(TARGETS);
        // With no rewind time left, the aimed bullets end the game. The second start then skips
        // the guide and goes straight to play.
        Data.SetCurrentTimeBackChange(0);
        FramesUntil(TimeStateEnum.End);
        Run("click start");
        Assert.False(Shown("Guide"));
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
    }

    [Fact]
    public void GameOverShowsTheMenuAndKeepsTheBestScore()
    {
        PlayToGameOver();
        float time = CurrentTime;
        Assert.True(Shown("Menu") && Shown("HighestScore"));
        Assert.False(Shown("Play"));
        // The best score shows the final time with two decimals.
        Assert.Equal(time.ToString("F2"), Text("BestScore"));
        Assert.Empty(Entities);

        // A lower score does not replace the stored best.
        Data.SetBestScore(time - 1);
        Assert.Equal(time, Data.BestScore);
    }

    [Fact]
    public void DirectionButtonsSteerWhileHeld()
    {
        // Ten frames with left held move the player more than 0.5 to the left. Twenty frames with
        // right held then take it past 0.5 on the right.
        Run("click start", "click skip", "down left", "frames 10");
        Assert.Equal(Direction.Left, Player.Direction);
        Assert.True(S.Objects["Player"].transform.position.x < -0.5f);
        Run("up left", "down right", "frames 20");
        Assert.True(S.Objects["Player"].transform.position.x > 0.5f);
        Run("up right");
        Assert.Equal(Direction.Middle, Player.Direction);
    }

    [Fact]
    public void JoystickSteersToTheSideOfWhereItWentDown()
    {
        // Touching at x 300, left of where the joystick went down at 400, steers left. Moving to
        // 600 steers right.
        Run("click start", "click skip", "down joystick 400 300", "touch 300 300", "frames 2");
        Assert.Equal(Direction.Left, Player.Direction);
        Run("move 600 300", "frames 2");
        Assert.Equal(Direction.Right, Player.Direction);
        Run("up joystick");
        Assert.Equal(Direction.Middle, Player.Direction);
        Assert.False(Shown("Stick"));
    }

    [Fact]
    public void SwipesSteer()
    {
        // A move of 100 to the left between frames counts as a left swipe. Lifting the finger
        // returns the player to the middle.
        Run("click start", "click skip", "touch 800 450", "frames 1", "move 700 450", "frames 1");
        Assert.Equal(Direction.Left, Player.Direction);
        Run("lift", "frames 1");
        Assert.Equal(Direction.Middle, Player.Direction);
    }

    [Fact]
    public void HoldingRewindRetracesTheFieldUntilRewindTimeIsSpent()
    {
        Rows();
        // Twenty frames of rewind undo the 0.4 seconds played and put the player back at its
        // start. Holding rewind longer at time 0 spends no more rewind time.
        Run("click start", "click skip", "down left", "frames 20", "up left", "down rewind", "frames 20");
        Assert.Equal(TimeStateEnum.GoBack, Data.TimeState);
        Assert.Equal(0f, CurrentTime);
        Assert.Equal("(0.00, -3.00, 0.00)", S.Objects["Player"].transform.position.ToString());
        Assert.Equal(0.8f, Data.CurrentTimeBack, 4);
        Run("frames 5");
        Assert.Equal(0f, CurrentTime);
        Assert.Equal(0.8f, Data.CurrentTimeBack, 4);
        Run("up rewind", "frames 100");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);

        // Holding j spends what rewind time is left and then the clock runs forward again, even
        // though the key is still down.
        Run("key j down", "frames 70");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.InRange(CurrentTime, 1.75f, 1.81f);
        Assert.False(Data.HasTime());
        float time = CurrentTime;
        // Once the time is spent, pressing j again only lets the clock go on: three frames add
        // 0.06.
        Run("key j up", "frames 1", "key j down", "frames 2");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.Equal(time + 0.06f, CurrentTime, 4);
    }

    [Fact]
    public void RewindTakesBackWhatWasSpawnedAfterTheTimeItReturnsTo()
    {
        Rows(new CreaterData { StartTime = 0, EndTime = 99, Interval = 0.5f, NormalBullet = 1 });
        // Thirty frames reach 0.6 seconds, past the spawns at 0 and 0.5. Rewinding removes each
        // bullet once the clock goes back past its spawn time.
        Run("click start", "click skip", "frames 30", "key j down", "frames 5");
        Assert.Single(Entities.OfType<Bullet>());
        Run("frames 6");
        Assert.Empty(Entities.OfType<Bullet>());
    }

    [Fact]
    public void ABulletPausesWithTheCautionWhileRewindTimeIsLeft()
    {
        Rows(TARGETS);
        Run("click start", "click skip");
        // While rewind time is left, a hit pauses the game and shows the caution. Pressing rewind
        // clears it and starts going back.
        FramesUntil(TimeStateEnum.Pause);
        Assert.True(Shown("Caution") && Shown("Play"));
        Run("frames 10");
        Assert.Equal(TimeStateEnum.Pause, Data.TimeState);
        Run("down rewind");
        Assert.False(Shown("Caution"));
        Assert.Equal(TimeStateEnum.GoBack, Data.TimeState);
    }

    [Fact]
    public void RowsSpawnEveryIntervalWhileTheirTimeHolds()
    {
        Rows(new CreaterData { StartTime = 1, EndTime = 2, Interval = 0.5f, NormalBullet = 1 },
            new CreaterData { StartTime = 2, EndTime = 3, Interval = 1, Gift_AddPower = 1 });
        // 49 frames is 0.98 seconds, before the first row starts at 1, so only the spawner and the
        // player exist. By 100 frames (2.0 seconds) there are two normal bullets and one gift.
        Run("click start", "click skip", "frames 49");
        Assert.Equal(2, Entities.Count);
        Run("frames 51");
        Assert.Equal(new[] { "NormalBullet(Clone)", "NormalBullet(Clone)", "Gift_AddPower(Clone)" }, Entities.Skip(2).Select(e => e.name));
    }

    [Fact]
    public void AGiftTurnsOnTheShieldThatRemovesBullets()
    {
        // The aimed bullets start at 2 seconds, after the gift is placed. The target flag is set
        // by reflection, so the gift reaches the player.
        Rows(new CreaterData { StartTime = 2, EndTime = 99, Interval = 0.5f, TargetBullet = 1 });
        Run("click start", "click skip");
        EntityBase gift = GameObjectPool.Instance.Spawn(Resources.Load<GameObject>("Gift_Bulletproof")).GetComponent<EntityBase>();
        Engine.Set(gift, "target", true);
        gift.Add();
        // Taking the gift shows the shield and returns the gift to the pool inactive. Over the
        // next 130 frames no bullet hit ends or pauses the game.
        Run("frames 70");
        Assert.True(Shown("BulletProof"));
        Assert.DoesNotContain(gift, Entities);
        Assert.False(gift.gameObject.activeSelf);
        Run("frames 130");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.DoesNotContain(Entities, e => e.trans.position.magnitude > 2.5f && e is Bullet);
        Assert.True(S.Objects["BulletProof"].transform.localEulerAngles.z < -900);
    }

    [Fact]
    public void TimeBarFollowsRewindTimeAndTheClock()
    {
        // After 25 frames (0.5 seconds), ten frames of rewind give a bar rate of 1.02/1.2 and a
        // clock text of 0.34.
        Run("click start", "click skip", "frames 25", "key j down", "frames 10");
        Assert.Equal(1.02f / 1.2f, Field<Material>(S.Get<TimeBar>("TimeBar"), "material").GetFloat("_Rate"), 4);
        Assert.Equal("0.34", Text("Time"));
    }

    [Fact]
    public void StylesStartAtTheDefaultAndBlendEveryInterval()
    {
        Style[] styles = Field<Style[]>(S.Get<StyleController>("Style"), "styles");
        Rows();
        // 740 frames (14.8 seconds) still show styles[1], the default. By 870 frames the colour
        // has moved to a neighbouring style.
        Run("click start", "click skip", "frames 740");
        Assert.Equal(styles[1].playColor, S.Get<Text>("Time").color);
        Run("frames 130");
        Assert.Contains(S.Get<Text>("Time").color.ToString(), new[] { styles[0].playColor.ToString(), styles[2].playColor.ToString() });

        // The editor menu entries add a fourth style from the current colours and reset to the
        // default.
        Run("menu Add Style");
        Assert.Equal(S.Get<Text>("Time").color, Field<Style[]>(S.Get<StyleController>("Style"), "styles")[3].playColor);
        Run("menu SetDefaultStyle");
        Assert.Equal(styles[1].playColor, S.Get<Text>("Time").color);
    }

    [Fact]
    public void TitleColourTurnsAndRotationSpinsEachFrame()
    {
        Color before = S.Get<Text>("Title").color;
        // Over 300 frames the title colour changes, but no channel drops below 0.3.
        for (int i = 0; i < 300; i++)
        {
            Run("frames 1");
            Color c = S.Get<Text>("Title").color;
            Assert.True(c.r >= 0.3f && c.g >= 0.3f && c.b >= 0.3f, c.ToString());
        }
        Assert.NotEqual(before, S.Get<Text>("Title").color);
        // Expected spin: 80 degrees a second × 301 steps × 0.02 seconds = 481.6 degrees.
        Assert.Equal(80f * 301 * 0.02f, S.Objects["Rotation"].transform.localEulerAngles.y, 1);
        Assert.Equal(60, Application.targetFrameRate);
    }
}
