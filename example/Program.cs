// The host's part: builds each scene in code as its scene file would hold it (art and sound are
// blank placeholders with names), feeds the input typed on standard input, runs 0.02 s frames
// and prints one line of what the screen shows after each command.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// With no parent, localPosition is the world position; a child's world position is its
    /// parent's position plus x and y, so legs made at (0, -0.5) under playerOne at the origin end
    /// up at (0, -0.5).
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// Returns only what the host reads directly; everything else is reached through the spawner's
    /// fields.
    /// </summary>
    public static (BombSpawner spawner, FixHoles rope, DrawLine line) Ship()
    {
        var manager = Make("manager", 0, 0);
        var spawner = manager.AddComponent<BombSpawner>();
        var board = manager.AddComponent<scoreBoard>();
        var sound = manager.AddComponent<playSound>();
        manager.AddComponent<AudioSource>();
        manager.AddComponent<GamePad>();
        var world = manager.AddComponent<World>();
        // Each digit sprite is named after its digit, so Program.Digits can read a shown number
        // back from the sprite names.
        board.allNumbers = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
        GameObject[] Digits(string row) => Enumerable.Range(0, 3).Select(i =>
        {
            // Digit i sits at x = 3 - i. Program.Digits reads the row backwards, so element 0 is
            // the last character printed.
            var digit = Make(row + i, 3 - i, 5);
            digit.AddComponent<SpriteRenderer>().sprite = board.allNumbers[0];
            return digit;
        }).ToArray();
        board.scoreNumbers = Digits("score");
        board.hiScoreNumbers = Digits("hiScore");
        // The order matters because sounds are picked by index: PlayFx(1) plays spawn, and indices
        // 2 to 5 are the repair clips.
        sound.mySoundClips = new[] { "fx0", "spawn", "repair2", "repair3", "repair4", "repair5", "gameOver", "title" }
            .Select(n => new AudioClip { name = n }).ToArray();

        spawner.titleScreen = Make("title", 0, 0);
        spawner.gameOverScreen = Make("gameOver", 0, 0);
        spawner.gameOverScreen.SetActive(false);
        spawner.timerImage = Make("timer", 0, 6).AddComponent<Image>();
        spawner.maxGameTime = 60;
        spawner.decreaseAmount = 5f / 60;
        spawner.myScoreBoard = board;
        spawner.mySoundPlayer = sound;
        var ship = Make("ship", 0, -2);
        ship.AddComponent<windTest>();
        // Two holes have x below 0 and two have x above it. Each is tagged and given a 0.3
        // trigger, so the rope end's 0.3 trigger touches a hole when their centres are less than
        // 0.6 apart.
        spawner.bombHoles = new[] { (-2.5f, -3.5f), (-1.5f, -2.5f), (1.5f, -2.5f), (2.5f, -3.5f) }.Select((p, i) =>
        {
            var hole = Make("hole" + i, p.Item1, p.Item2);
            hole.tag = "holes";
            hole.AddComponent<CircleCollider2D>().radius = .3f;
            return hole;
        }).ToArray();

        var playerOne = Make("playerOne", 0, 0);
        var move = playerOne.AddComponent<Movement2d>();
        spawner.playerMov = move;
        spawner.playerRb = playerOne.AddComponent<Rigidbody2D>();
        spawner.playerRb.constraints = RigidbodyConstraints2D.FreezePositionX;
        // The chained assignment hands one Animator to both the spawner and the movement script.
        spawner.pirateAnim = move.playerOneLegsAnim = Make("legs", 0, -.5f, playerOne).AddComponent<Animator>();
        spawner.pirateArmAnim = move.playerOneArmsAnim = Make("arms", 0, .5f, playerOne).AddComponent<Animator>();
        (move.speed, move.climbSpeed, move.xPosMin, move.xPosMax) = (3, 2, -3, 3);
        (move.yPos, move.yPosMax, move.yPosMin) = (1, 1, 4);

        var playerTwo = Make("playerTwo", 0, -1);
        move.climber = playerTwo;
        move.playerTwoRb = playerTwo.AddComponent<Rigidbody2D>();
        move.distJoint = playerTwo.AddComponent<DistanceJoint2D>();
        // While playerTwo's Rigidbody2D is simulated, each Engine.Frame places playerTwo straight
        // below playerOne by the joint distance of 1.
        move.distJoint.connectedBody = spawner.playerRb;
        playerTwo.AddComponent<LookAt>().objectToLookAt = playerOne;

        // The rope end hangs 0.5 below playerTwo and carries the trigger that touches holes.
        var ropeEnd = Make("ropeEnd", 0, -.5f, playerTwo);
        ropeEnd.AddComponent<RopeEnd>();
        var fix = ropeEnd.AddComponent<FixHoles>();
        move.climberAnim = ropeEnd.AddComponent<Animator>();
        ropeEnd.AddComponent<CircleCollider2D>().radius = .3f;
        (fix.rb, fix.parent, fix.lookAtParent, fix.myBobSpawner, fix.mySound) = (move.playerTwoRb, playerTwo, playerTwo, spawner, sound);

        var line = Make("rope", 0, 0).AddComponent<DrawLine>();
        line.gameObject.AddComponent<LineRenderer>();
        (line.origin, line.destination) = (playerOne.transform, ropeEnd.transform);
        (world.ship, world.playerOne, world.playerTwo) = (ship, playerOne, playerTwo);
        return (spawner, fix, line);
    }

    public static (PlayerMovement player, Viking viking, GameObject[] holes) Prototype()
    {
        var playerOne = Make("playerOne", 0, 0);
        var move = playerOne.AddComponent<PlayerMovement>();
        move.playerTwoRotation = Make("swing", 0, 0, playerOne);
        move.playerTwo = Make("playerTwo", 0, -2, move.playerTwoRotation);
        (move.minPlayerOneX, move.maxPlayerOneX, move.rotationSpeed) = (-3, 3, 20);
        (move.minPlayerTwoY, move.maxPlayerTwoY, move.PlayerTwoPosY) = (-4, -1, -2);

        // The rig's sphere reaches a hole when its radius plus the hole's 0.2 exceeds the
        // distance. From x 10, the hole at 11 needs a radius above 0.8 and the hole at 13.5 needs
        // one above 3.3.
        var rig = Make("rig", 10, 0);
        var viking = rig.AddComponent<Viking>();
        rig.AddComponent<Pirate>();
        rig.AddComponent<SphereCollider>();
        viking.playerTwo = Make("vikingPlayerTwo", 0, -1, rig);
        (viking.minHeight, viking.yPos) = (.5f, .5f);
        var holes = new[] { 11f, 13.5f }.Select((x, i) =>
        {
            var hole = Make("hole" + i, x, 0);
            hole.tag = "holes";
            hole.AddComponent<SphereCollider>().radius = .2f;
            return hole;
        }).ToArray();
        return (move, viking, holes);
    }

    /// <summary>
    /// Reads the angle around Z, in degrees, from a rotation about Z only: 45 degrees is stored as
    /// z = sin 22.5° and w = cos 22.5°, and 2 · atan2 of those gives 45 back.
    /// </summary>
    public static float SwingAngle(Transform pivot) =>
        2 * MathF.Atan2(pivot.localRotation.Z, pivot.localRotation.W) * 180 / MathF.PI;
}

public static class Program
{
    public const float FrameTime = .02f;

    public static void Run(float seconds)
    {
        // The frame count is rounded, so 2.9 s runs 145 frames and a time under half a frame runs
        // none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    /// <summary>Holds an axis at value for the given seconds; its first frame is a key press too.</summary>
    public static void Hold(string axis, float value, float seconds)
    {
        // The axis stays set for every frame of the hold, but the press lasts only the first
        // frame, because Engine.Frame clears it when each frame ends.
        Input.SetAxis(axis, value);
        Input.Press();
        Run(seconds);
        Input.SetAxis(axis, 0);
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale.
    /// </summary>
    static string Show(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.00},{1:0.00})", v.x, v.y);

    public static string Digits(GameObject[] row) => string.Concat(row.Reverse().Select(d => d.GetComponent<SpriteRenderer>().sprite.name));

    public static void Main(string[] args)
    {
        Func<string> screen;
        // The first argument chooses the scene: "prototype" builds the prototype scene, and
        // anything else, or no argument, builds the ship.
        if (args.FirstOrDefault() == "prototype")
        {
            var (player, viking, holes) = Scenes.Prototype();
            // Fire1 removes holes from Engine.objects, so the count of holes still in that list is
            // the count left.
            screen = () => FormattableString.Invariant(
                $"p1 x {player.transform.position.x:0.00} | p2 y {player.playerTwo.transform.position.y:0.00} | swing {Scenes.SwingAngle(player.playerTwoRotation.transform):0.0} | rig p2 y {viking.playerTwo.transform.position.y:0.00} | reach {viking.GetComponent<SphereCollider>().radius:0.00} | holes left {holes.Count(Engine.objects.Contains)}");
        }
        else
        {
            var (spawner, rope, line) = Scenes.Ship();
            var audio = spawner.GetComponent<AudioSource>();
            var move = spawner.playerMov;
            var lineRenderer = line.GetComponent<LineRenderer>();
            screen = () =>
            {
                // Lists only the clips played since the last printed line, because the log is
                // cleared right after it is read.
                var sounds = string.Join(",", audio.played.Select(p => FormattableString.Invariant($"{p.clip.name}@{p.volume}")));
                audio.played.Clear();
                // Shows the holes that are currently active, with their world positions.
                var open = string.Join(",", spawner.bombHoles.Where(h => h.activeSelf).Select(h => h.name + Show(h.transform.position)));
                return FormattableString.Invariant(
                    $"title {(spawner.titleScreen.activeSelf ? "on" : "off")} | game over {(spawner.gameOverScreen.activeSelf ? "on" : "off")} | timer {spawner.timerImage.fillAmount:0.00} | score {Digits(spawner.myScoreBoard.scoreNumbers)} | hi {Digits(spawner.myScoreBoard.hiScoreNumbers)} | open [{open}] | p1 x {move.xPos:0.00} | rope {move.yPos:0.00} | drag {move.playerTwoRb.drag:0.00} | line {Show(lineRenderer.GetPosition(0))}-{Show(lineRenderer.GetPosition(1))} | sounds [{sounds}]");
            };
        }
        // Runs one command per line until standard input ends.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // The first word is the command; everything after the first space is its argument.
            var words = line.Trim().Split(' ', 2);
            // If the argument does not parse, seconds stays 0, so "wait" with no number runs no
            // frame but still prints a line.
            float.TryParse(words.ElementAtOrDefault(1), CultureInfo.InvariantCulture, out float seconds);
            switch (words[0])
            {
                case "press": Input.Press(); Run(FrameTime); break;
                case "fire": Input.Press("Fire1"); Run(FrameTime); break;
                case "wait": Run(seconds); break;
                case "left": Hold("Horizontal", -1, seconds); break;
                case "right": Hold("Horizontal", 1, seconds); break;
                case "up": Hold("Vertical", 1, seconds); break;
                case "down": Hold("Vertical", -1, seconds); break;
                // Sets the controller names from a comma-separated list, or an empty list with no
                // argument; no frame runs.
                case "pads": Input.SetJoystickNames(words.Length > 1 ? words[1].Split(',') : new string[0]); break;
                // The help text replaces the screen line, because continue skips the print below.
                default: Console.WriteLine("commands: press, fire, wait S, left S, right S, up S, down S, pads A,B,..."); continue;
            }
            Console.WriteLine(screen());
        }
    }
}
