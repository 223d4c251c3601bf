/*
 * Each test builds a fresh seeded room, plays input lines through Room.Play and asserts on
 * positions, velocities, active flags, texts and the four bars. The engine, its input and
 * GlobalVar.gManager are static, which is why every test starts with NewRoom. Bar checks go
 * through Watch, which records a value's change in each frame. A rise seen in one frame is the
 * room's reward minus that frame's ordinary drain of 0.04.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one room per process: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, each on a room built as the start builds it and driven by the
/// start's input lines.
/// </summary>
public class JobTests {
    Room room;

    /// <summary>
    /// The seed is set before Build, so a given seed gives the room the same random draws, and with
    /// them the time the sibling appears.
    /// </summary>
    void NewRoom(int seed = 0) {
        UnityEngine.Random.InitState(seed);
        room = Room.Build();
    }

    void Play(params string[] lines) {
        foreach (var line in lines) {
            room.Play(line);
        }
    }

    Vector3 At(int player) => room.players[player - 1].transform.position;

    /// <summary>
    /// A zero velocity is how the tests tell that a player was stopped.
    /// </summary>
    Vector2 Velocity(int player) => room.players[player - 1].GetComponent<Rigidbody2D>().velocity;

    static float Internet => GlobalVar.gManager.sliderInternet.value;

    /// <summary>
    /// Fills, frame by frame as the room runs, with the value's change in each frame.
    /// </summary>
    List<float> Watch(Func<float> value) {
        // Replaces room.afterFrame, so only one watcher or frame callback is live at a time; the
        // list fills as later Play calls run frames.
        var changes = new List<float>();
        float last = value();
        room.afterFrame = () => {
            changes.Add(value() - last);
            last = value();
        };
        return changes;
    }

    [Fact]
    public void Move() {
        NewRoom();
        Play("0.2 Horizontal_P1=1");
        // 0.2 s is 10 frames at speed 2: 10 × 2 × 0.02 = 0.4, taking P1 from -1.5 to -1.1.
        Assert.Equal(-1.1f, At(1).x, 0.001);
        Assert.Equal(-1, room.players[0].transform.localScale.x);
        Assert.True(room.players[0].GetComponent<Animator>().GetBool("Moving"));

        Play("0.5 Horizontal_P1=1", "0.2 Vertical_P1=-1", "0");
        // One more 0.04 step would leave P1 0.36 from P2 at -0.5, under the 0.4 at which their
        // boxes overlap. Physics undoes that step, so P1 stays at -0.9 and P2 is not pushed.
        Assert.Equal(-0.9f, At(1).x, 0.001);
        Assert.Equal(-0.5f, At(2).x, 0.001);
        Assert.Equal(At(1).y + 100, At(1).z, 0.001);
        // The closing "0" runs one frame with no axis held.
        Assert.False(room.players[0].GetComponent<Animator>().GetBool("Moving"));
    }

    [Theory]
    // P2 walks into the plate, P3 into the obstacle, P4 into Table2, P1 elsewhere.
    [InlineData(0, "1 Vertical_P2=1 Vertical_P3=1 Horizontal_P4=1 Vertical_P4=1 Horizontal_P1=-1", new[] { 2, 3, 4 })]
    // The sibling is there from the first second: P4 walks into her.
    [InlineData(18, "1 Vertical_P4=1 Horizontal_P1=-1", new[] { 4 })]
    public void ObstaclesStopThePlayerThatBumpsThem(int seed, string line, int[] bumpers) {
        NewRoom(seed);
        var stopped = new HashSet<int>();
        // Any frame with zero velocity counts as a stop, so P1, walking away from everything, must
        // never show one.
        room.afterFrame = () => {
            for (int player = 1; player <= 4; player++) {
                if (Velocity(player) == Vector2.zero) {
                    stopped.Add(player);
                }
            }
        };
        Play(line);
        Assert.DoesNotContain(1, stopped);
        Assert.All(bumpers, p => Assert.Contains(p, stopped));
        // Each blocker's solid box stops a 0.4 player before its centre passes y 2.1: 0.4 below a
        // 0.4 box or table edge, 0.5 below the 0.6 plate.
        Assert.All(bumpers, p => Assert.True(At(p).y < 2.1f));
    }

    [Fact]
    public void DoorOpensForEmptyHandsAndStopsTheCarrier() {
        NewRoom();
        Play("0.85 Vertical_P2=-1");
        Assert.True(room.openDoor.activeSelf);
        Assert.False(room.closedDoor.activeSelf);

        // P2 walks up to the plate, picks it up, then waits until the door has closed again.
        Play("2 Vertical_P2=1", "0 A1P2", "2.5");
        Assert.True(room.players[1].GetComponent<Carrying>().carry);
        Assert.True(room.closedDoor.activeSelf);

        // Logs P1's velocity on each frame P2 stands still, to show that stopping P2 leaves P1
        // moving at -2.
        var stops = new List<Vector2>();
        room.afterFrame = () => {
            if (Velocity(2) == Vector2.zero) {
                stops.Add(Velocity(1));
            }
        };
        Play("2 Vertical_P2=-1 Horizontal_P1=-1");
        Assert.NotEmpty(stops);
        Assert.All(stops, p1 => Assert.Equal(-2, p1.x));
        Assert.True(room.closedDoor.activeSelf);
        // The closed door's 0.4 box stops a 0.4 player once the centres are 0.4 apart, so P2 stays
        // above -1.1.
        Assert.True(At(2).y > -1.1f);
    }

    [Fact]
    public void StatsDrain() {
        NewRoom();
        // Built twice so that gManager has to follow the newest canvas.
        NewRoom();
        Assert.Same(GameObject.Find("GameCanvas").GetComponent<GlobalVar>(), GlobalVar.gManager);
        Play("2");
        var bars = GlobalVar.gManager;
        foreach (var bar in new[] { bars.sliderInternet, bars.sliderSocialMedia, bars.sliderHunger, bars.sliderClean }) {
            // 2 s is 100 frames at 0.04 a frame: 100 falls to 96.
            Assert.Equal(96, bar.value, 0.01);
        }
    }

    [Fact]
    public void SiblingEvent() {
        NewRoom(9);
        Play("7.9");
        Assert.False(room.sibling.activeSelf);
        Play("3.6");
        Assert.True(room.sibling.activeSelf);
        Assert.Equal("¡Tengo LAGG!", room.eventText.text);
        float before = Internet;
        Play("4");
        // 4 s is 200 frames, so the event drains 0.08 a frame, twice the usual rate.
        Assert.Equal(16, before - Internet, 0.01);

        // 0.7 s up brings P4 to y 1.9, inside the sibling's trigger but short of its solid box.
        Play("0.7 Vertical_P4=1", "0 A1P4");
        var wanted = room.buttonText.text.Split(' ');
        Assert.Equal(4, wanted.Length);
        var changes = Watch(() => Internet);
        // The first press is always a wrong button, before the four shown ones.
        Play("0 " + (wanted[0] == "A1" ? "A2" : "A1") + "P4", "0 " + wanted[1] + "P4", "0 " + wanted[2] + "P4", "0 " + wanted[3] + "P4");
        Assert.False(room.sibling.activeSelf);
        Assert.Equal(30, changes.Sum(), 0.5);

        Play("1");
        before = Internet;
        Play("2");
        // Over 100 frames the drain is back to 0.04 a frame.
        Assert.Equal(4, before - Internet, 0.01);
    }

    [Fact]
    public void Router() {
        NewRoom();
        // 35 frames take P1 to -2.9, within 0.7 of the router at -3.5, so its trigger is touching.
        Play("0.7 Horizontal_P1=-1", "10");
        var changes = Watch(() => Internet);
        Play("0 A1P1", "1 Horizontal_P1=1");
        Assert.Equal(-2.9f, At(1).x, 0.001);
        // The run, then three run-lengths more.
        Play("16");
        var rises = changes.Where(c => c > 0).ToList();
        Assert.Single(rises);
        Assert.Equal(room.router.rewardRt - 0.04f, rises[0], 0.01);
        Play("0.2 Horizontal_P1=1");
        Assert.True(At(1).x > -2.9f);
    }

    [Fact]
    public void SocialMedia() {
        NewRoom();
        var changes = Watch(() => GlobalVar.gManager.sliderSocialMedia.value);
        // A run left alone: the post count falls under 30 after about five seconds.
        Play("0.7 Horizontal_P4=1", "0 A1P4", "1 Horizontal_P4=-1");
        Assert.Equal(2.9f, At(4).x, 0.001);
        Play("6");
        // After the rest, a run kept in the window by pressing A.
        Play("10", "0 A1P4");
        for (int i = 0; i < 58; i++) {
            // Each round is 12 waiting frames and one frame with A pressed, 58 times.
            Play("0.24", "0 A1P4");
        }
        Play("30");
        var rises = changes.Where(c => c > 0).ToList();
        // The -1 bound leaves out the ordinary 0.04 drain.
        var losses = changes.Where(c => c < -1).ToList();
        Assert.Single(rises);
        Assert.Equal(room.computer.winRew - 0.04f, rises[0], 0.01);
        Assert.Single(losses);
        Assert.Equal(-room.computer.loseRew - 0.04f, losses[0], 0.01);
    }

    [Fact]
    public void Laundry() {
        NewRoom();
        Play("7.5");
        // childCount counts everything parented under ClothesGen, the template included.
        Assert.Equal(3, room.clothesGen.transform.childCount);
        var changes = Watch(() => GlobalVar.gManager.sliderClean.value);
        Play("0.4 Vertical_P3=-1");
        Assert.Equal(1, room.clothesGen.transform.childCount);
        var rises = changes.Where(c => c > 0).ToList();
        Assert.Single(rises);
        // Both pieces count in one frame; the 0.1 tolerance absorbs that frame's 0.04 drain.
        Assert.Equal(2 * room.clothes.slideWin, rises[0], 0.1);
    }

    [Fact]
    public void Plates() {
        NewRoom();
        Play("20");
        var hunger = Watch(() => GlobalVar.gManager.sliderHunger.value);
        // P2 takes the plate from Table1 to Table2 and back after the wait.
        Play("0.7 Vertical_P2=1", "0 A1P2", "1.5 Horizontal_P2=1", "0 A1P2", "3.5");
        Assert.True(room.plateEmpty.activeSelf);
        Assert.False(room.plateFull.activeSelf);
        Play("0 A1P2", "0");
        Assert.True(room.carryEmpty.activeSelf);
        Assert.False(room.carryFull.activeSelf);
        Play("1.5 Horizontal_P2=-1", "0 A1P2", "0.7 Vertical_P2=-1");
        // Then P3 takes it from Table1 to Table2.
        Play("0.7 Vertical_P3=1", "0.5 Horizontal_P3=-1", "0 A1P3", "1.5 Horizontal_P3=1", "0 A1P3", "0");
        Assert.True(room.plate.activeSelf);
        Assert.False(room.players[2].GetComponent<Carrying>().carry);
        var rises = hunger.Where(c => c > 0).ToList();
        Assert.Equal(2, rises.Count);
        Assert.All(rises, r => Assert.Equal(room.food.reward - 0.04f, r, 0.01));
    }

    [Fact]
    public void Fire() {
        NewRoom();
        Play("1 Vertical_P1=-1");
        // P1 walks straight down from (-1.5, 0.5) onto the fire at (-1.5, -1.5).
        Assert.False(room.fire.activeSelf);
    }

    [Fact]
    public void PickUps() {
        NewRoom();
        // 25 frames take P1 from -1.5 to -2.5, onto PickUp1; PickUp2 at 2.5 stays untouched.
        Play("0.5 Horizontal_P1=-1");
        Assert.False(room.pickUps[0].activeSelf);
        Assert.True(room.pickUps[1].activeSelf);
    }

    [Fact]
    public void ViewersAndGameOver() {
        NewRoom();
        var shown = new List<int>();
        room.afterFrame = () => {
            if (!room.gameOver.activeSelf) {
                // The second word of the viewers text is read as a number, only while the game
                // runs.
                shown.Add(int.Parse(room.viewers.text.Split(' ')[1]));
            }
        };
        Play("60");
        Assert.True(room.gameOver.activeSelf);
        Assert.False(room.canvas.activeSelf);
        Assert.Equal(0, shown.Last());
        Assert.True(shown.Max() > 10);
    }
}
