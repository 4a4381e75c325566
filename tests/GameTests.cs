using System.Reflection;
using UnityEngine;
using Xunit;
using Numerics = System.Numerics;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this Clear empties the scene, the pending
    /// Invokes and tweens, and the input before every test.
    /// </summary>
    public GameTests() => Engine.Clear();

    [Fact]
    public void RoundStartsOnAKeyOpensHolesOnAlternatingSidesAndEndsAtMaxGameTime()
    {
        var (spawner, _, _) = Scenes.Ship();
        var played = spawner.GetComponent<AudioSource>().played;
        var open = new HashSet<GameObject>();
        var opened = new List<(double time, GameObject hole)>();
        // Records when each hole turns active, stamped with Engine.time, the first frame it is
        // seen. A hole leaves the open set once it is inactive again, so if it reopens later it is
        // recorded a second time.
        void Watch(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Program.FrameTime); i++)
            {
                Engine.Frame(Program.FrameTime);
                foreach (var hole in spawner.bombHoles.Where(h => h.activeSelf && open.Add(h))) opened.Add((Engine.time, hole));
                open.RemoveWhere(h => !h.activeSelf);
            }
        }
        // The title shows before any key is pressed; the press lasts one frame, and the round
        // starts on it.
        Watch(.1f);
        Assert.True(spawner.titleScreen.activeSelf);
        Input.Press();
        Watch(2.9f);
        Assert.False(spawner.titleScreen.activeSelf);
        // Starting the round has played exactly one clip so far, the title sound.
        Assert.Equal("title", played.Single().clip.name);
        Assert.All(spawner.bombHoles, h => Assert.True(h.GetComponent<CircleCollider2D>().enabled));
        Assert.Empty(opened);
        Watch(12.1f);
        Assert.Equal(4, opened.Count);
        // The key press is handled on the frame ending at 0.12 s, so the first hole should open
        // 3.0 s after that frame (checked to two decimals).
        Assert.Equal(3.0, opened[0].time - .12, 2);
        // The gap before the third opening is shorter than the gap before the second, so holes
        // open faster as the round goes on.
        Assert.True(opened[2].time - opened[1].time < opened[1].time - opened[0].time);
        // Successive holes switch between the side with x below 0 and the side with x of 0 or
        // more.
        for (int i = 1; i < 4; i++) Assert.NotEqual(opened[i].hole.transform.position.x < 0, opened[i - 1].hole.transform.position.x < 0);

        // Both pools are empty; a hole repaired on the side that opened last is the only one left,
        // so the other side, due next, hands its turn over.
        spawner.holeRepaired(opened[3].hole);
        Watch(2.5f);
        Assert.Equal(opened[3].hole, opened[4].hole);
        // Each of the five openings played the spawn clip.
        Assert.Equal(5, played.Count(p => p.clip.name == "spawn"));

        // The watched time is now 0.1 + 2.9 + 12.1 + 2.5 + 44 = 61.6 s, which is past the
        // maxGameTime of 60 set in Scenes.Ship.
        Watch(44f);
        Assert.True(spawner.gameOverScreen.activeSelf);
        // The one repair made through holeRepaired above is what left the high score at 001.
        Assert.Equal("001", Program.Digits(spawner.myScoreBoard.hiScoreNumbers));
        Assert.False(spawner.playerMov.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, spawner.playerRb.constraints);
        Assert.All(spawner.bombHoles, h => Assert.False(h.GetComponent<CircleCollider2D>().enabled));
        Assert.Equal(0, spawner.timerImage.fillAmount, 3);
        Assert.Equal("gameOver", played.Last().clip.name);
        Assert.Equal(spawner.bombHoles.Count(h => h.activeSelf), spawner.bombsOnScreen);

        // On the game over screen, a key press goes back to the title and refills the timer.
        Input.Press();
        Watch(Program.FrameTime);
        Assert.True(spawner.titleScreen.activeSelf);
        Assert.False(spawner.gameOverScreen.activeSelf);
        Assert.Equal(1, spawner.timerImage.fillAmount);
    }

    [Fact]
    public void RopeEndOverAnOpenHoleRepairsItAndHoldsPlayerTwoForASecond()
    {
        var (spawner, rope, _) = Scenes.Ship();
        Input.Press();
        Program.Run(3.1f);
        var hole = spawner.bombHoles.Single(h => h.activeSelf);
        var move = spawner.playerMov;
        (move.xPos, move.yPos) = (hole.transform.position.x, -hole.transform.position.y - .5f);
        Program.Run(.1f);

        Assert.False(hole.activeSelf);
        Assert.Equal("001", Program.Digits(spawner.myScoreBoard.scoreNumbers));
        // The repaired hole should be back in the private pool for its side, chosen by the sign of
        // its x.
        var pool = typeof(BombSpawner).GetField(hole.transform.position.x < 0 ? "leftHoles" : "rightHoles", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Contains(hole, (List<GameObject>)pool.GetValue(spawner));
        var sound = spawner.GetComponent<AudioSource>().played.Last();
        // Indices 2 to 5 of mySoundClips are the four repair clips set in Scenes.Ship.
        Assert.InRange(Array.IndexOf(spawner.mySoundPlayer.mySoundClips, sound.clip), 2, 5);
        Assert.True(rope.GetComponent<Animator>().GetBool("repair"));
        // Player two is snapped onto the hole, and its physics and LookAt are off for the hold.
        Assert.Equal(hole.transform.position, rope.parent.transform.position);
        Assert.False(rope.rb.simulated);
        Assert.False(rope.parent.GetComponent<LookAt>().enabled);

        // Once the one-second hold is over, player two is free again.
        Program.Run(1f);
        Assert.True(rope.rb.simulated);
        Assert.True(rope.parent.GetComponent<LookAt>().enabled);
    }

    [Fact]
    public void ScoreShowsThreeDigitsCappedAt999AndTheHighScoreOnlyRises()
    {
        var board = Scenes.Ship().spawner.myScoreBoard;
        board.SetScore(42);
        Assert.Equal("042", Program.Digits(board.scoreNumbers));
        // The high score only takes a score larger than itself, so 7 after 42 leaves it at 042.
        board.CheckHighScore();
        board.SetScore(7);
        board.CheckHighScore();
        Assert.Equal("042", Program.Digits(board.hiScoreNumbers));
        board.SetScore(1234);
        Assert.Equal("999", Program.Digits(board.scoreNumbers));
    }

    [Fact]
    public void SoundsPlayTheirClipsAtTheirVolumes()
    {
        var spawner = Scenes.Ship().spawner;
        // One frame runs Start on every script before the sounds are played.
        Program.Run(Program.FrameTime);
        var sound = spawner.mySoundPlayer;
        var played = sound.mySoundSource.played;
        sound.PlayFx(1);
        sound.PlayFx(3);
        for (int i = 0; i < 20; i++) sound.PlayRepair();
        spawner.playTitle();
        spawner.playGameOver();

        // The spawn sound plays at volume 0.3, and the other clips play at full volume.
        Assert.Equal(("spawn", .3f), (played[0].clip.name, played[0].volume));
        Assert.Equal(("repair3", 1f), (played[1].clip.name, played[1].volume));
        Assert.All(played.Skip(2).Take(20), p => Assert.InRange(Array.IndexOf(sound.mySoundClips, p.clip), 2, 5));
        Assert.Equal(new[] { "title", "gameOver" }, played.Skip(22).Select(p => p.clip.name));
    }

    [Fact]
    public void PlayerOneRunsWithinItsRangeAndTheRopeLengthSetsPlayerTwosDrag()
    {
        var move = Scenes.Ship().spawner.playerMov;
        // At speed 3 for 2 s player one would travel 6 units, but it stops at xPosMax 3. The upper
        // bound of 3.07 leaves room for one frame's step of 0.06.
        Program.Hold("Horizontal", 1, 2f);
        Assert.InRange(move.xPos, 3f, 3.07f);
        Assert.True(move.playerOneLegsAnim.GetBool("running"));
        Program.Hold("Horizontal", -1, 3f);
        Assert.InRange(move.xPos, -3.07f, -3f);
        Program.Run(Program.FrameTime);
        Assert.False(move.playerOneLegsAnim.GetBool("running"));

        // At climbSpeed 2 for 1 s, yPos goes from 1 to 3, and the drag follows the rope length.
        Program.Hold("Vertical", -1, 1f);
        Assert.Equal(3f, move.yPos, 3);
        Assert.Equal(.567f, move.playerTwoRb.drag, 3);
        Assert.True(move.playerOneArmsAnim.GetBool("pulling"));
        Program.Hold("Vertical", 1, 2f);
        Assert.InRange(move.yPos, .95f, 1f);
        Assert.Equal(.9f, move.playerTwoRb.drag, 3);
        Program.Run(Program.FrameTime);
        Assert.False(move.playerOneArmsAnim.GetBool("pulling"));
        // The distance joint keeps the climber directly under player one at y = -yPos.
        Assert.Equal(-move.yPos, move.climber.transform.position.y, 3);
    }

    [Fact]
    public void RopeLineFollowsBothEnds()
    {
        var line = Scenes.Ship().line;
        Program.Hold("Horizontal", 1, .5f);
        Program.Hold("Vertical", -1, .5f);
        var renderer = line.GetComponent<LineRenderer>();
        // Half a second at speed 3 moves player one to x 1.5, and the first line point follows it.
        Assert.Equal(1.5f, renderer.GetPosition(0).x, 3);
        Assert.Equal(line.origin.position, renderer.GetPosition(0));
        Assert.Equal(line.destination.position, renderer.GetPosition(1));
    }

    [Fact]
    public void PlayerTwoTurnsToFacePlayerOne()
    {
        var (spawner, rope, _) = Scenes.Ship();
        Program.Hold("Horizontal", 1, .5f);
        Transform playerOne = spawner.playerMov.transform, playerTwo = rope.parent.transform;
        var toward = playerOne.position - playerTwo.position;
        // The rotation turns +Z into player two's facing, the same forward axis that
        // Transform.LookAt builds.
        var facing = Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, playerTwo.localRotation);
        Assert.True(Numerics.Vector3.Distance(Numerics.Vector3.Normalize(new Numerics.Vector3(toward.x, toward.y, toward.z)), facing) < 1e-4);
    }

    [Fact]
    public void EachControllerSlotIsLoggedAsConnectedOrDisconnected()
    {
        Scenes.Ship();
        var log = new StringWriter();
        Console.SetOut(log);
        // An empty name marks slot 1 as disconnected.
        Input.SetJoystickNames("Pad A", "");
        Program.Run(Program.FrameTime);
        Assert.Contains("Controller 0 is connected using: Pad A", log.ToString());
        Assert.Contains("Controller: 1 is disconnected.", log.ToString());
    }

    [Fact]
    public void SwingIsTweenedEasesBackAndNeverPasses45Degrees()
    {
        var player = Scenes.Prototype().player;
        // The swing holds at 45 degrees while right is held, and player one stops at maxPlayerOneX
        // 3.
        Program.Hold("Horizontal", 1, 2f);
        Assert.Equal(3f, player.transform.position.x);
        Assert.Equal(45f, player.rotationFactor);
        Assert.InRange(Scenes.SwingAngle(player.playerTwoRotation.transform), 1f, 45f);
        // Half a second after release the tween is easing the swing back, but it has not reached
        // 0.
        Program.Run(.5f);
        Assert.InRange(player.rotationFactor, 1f, 44f);
        Program.Hold("Horizontal", -1, 4f);
        Assert.Equal(-45f, player.rotationFactor);
        Assert.InRange(Scenes.SwingAngle(player.playerTwoRotation.transform), -45f, -1f);

        // Player two's local y stops at -1 when raised and at -4 when lowered, however long the
        // key is held.
        Program.Hold("Vertical", 1, 2f);
        Assert.Equal(-1f, player.playerTwo.transform.localPosition.y);
        Program.Hold("Vertical", -1, 2f);
        Assert.Equal(-4f, player.playerTwo.transform.localPosition.y);
    }

    [Fact]
    public void UpRaisesAndDownLowersTheVikingsPlayerTwoWithinItsRange()
    {
        var viking = Scenes.Prototype().viking;
        var reach = viking.GetComponent<SphereCollider>();
        // Each held frame moves the rig's player two by 0.5. One frame takes it from -1 to -1.5,
        // and 0.1 s more stops it at -2, where the reach becomes 2.
        Program.Hold("Vertical", -1, Program.FrameTime);
        Assert.Equal(-1.5f, viking.playerTwo.transform.position.y);
        Program.Hold("Vertical", -1, .1f);
        Assert.Equal(-2f, viking.playerTwo.transform.position.y);
        Assert.Equal(2f, reach.radius);
        Program.Hold("Vertical", 1, Program.FrameTime);
        Assert.Equal(-1f, viking.playerTwo.transform.position.y);
        Program.Hold("Vertical", 1, .1f);
        Assert.Equal(-.5f, viking.playerTwo.transform.position.y);
        Assert.Equal(.5f, reach.radius);
    }

    [Fact]
    public void Fire1RemovesOnlyTheHoleInsideTheTrigger()
    {
        var holes = Scenes.Prototype().holes;
        // At the start the reach is 0.5, so 0.5 + 0.2 falls short of the distance of 1 to the hole
        // at x 11, and this Fire1 removes nothing. After lowering, 2 + 0.2 covers the distance to
        // that hole but not the 3.5 to the other one.
        Input.Press("Fire1");
        Program.Run(Program.FrameTime);
        Program.Hold("Vertical", -1, Program.FrameTime);
        Program.Run(.1f);
        Assert.All(holes, h => Assert.Contains(h, Engine.objects));
        Input.Press("Fire1");
        Program.Run(Program.FrameTime);
        Assert.DoesNotContain(holes[0], Engine.objects);
        Assert.Contains(holes[1], Engine.objects);
    }
}
