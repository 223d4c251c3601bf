/*
 * Builds the whole room on the engine and then drives it from text lines. Build empties the engine
 * and creates every object at a fixed position. It adds the game's scripts and boxes, wires the
 * references the scripts read, and keeps handles on this Room for the host and the tests. Play
 * turns one input line into axis values and button presses, runs the matching number of fixed
 * frames and calls afterFrame after each one. Hud reads the bars through GlobalVar.gManager and
 * the texts and objects saved by Build, so it needs Build to have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game: builds the room with the game's scripts wired as they expect, and
/// runs it from input lines.
/// </summary>
public class Room {
    /// <summary>
    /// Indexed from 0, while the object names and P1Movement ids run from 1: players[0] is "P1".
    /// </summary>
    public GameObject[] players = new GameObject[4];
    public GameObject sibling, closedDoor, openDoor, clothesGen, fire, gameOver, canvas;
    public GameObject plate, carriedPlate, plateFull, plateEmpty, carryFull, carryEmpty;
    public GameObject[] pickUps = new GameObject[2];
    public Text viewers, eventText, buttonText;
    public RouterScript router;
    public ComputerScript computer;
    public PlateFoodScore food;
    public ClothesScript clothes;

    /// <summary>
    /// Called after every frame that Play runs.
    /// </summary>
    public Action afterFrame;

    /// <summary>
    /// An inactive object is switched off before any component is added. GameObject.Add then does
    /// not wake the scripts added later, so their Awake waits for the first SetActive(true), and
    /// Engine.Step skips them until then.
    /// </summary>
    static GameObject Make(string name, float x, float y, bool active = true) {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// An object may get several boxes, each a separate Collider2D centred on the object; physics
    /// never pairs two boxes of the same object.
    /// </summary>
    static void Box(GameObject owner, float width, float height, bool trigger = false) {
        var box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static Text Label(string name) => Make(name, 0, 0).AddComponent<Text>();

    /// <summary>
    /// maxValue must be raised before value is set, because the setter clamps to [minValue,
    /// maxValue]: with the default maxValue of 1, setting 100 first would store 1.
    /// </summary>
    static Slider Bar(string name) {
        var bar = Make(name, 0, 0).AddComponent<Slider>();
        bar.maxValue = 100;
        bar.value = 100;
        return bar;
    }

    /// <summary>
    /// Clears the engine and builds a fresh room.
    /// </summary>
    public static Room Build() {
        // Destroys the previous room's objects and resets the frame count, the contacts and the
        // input, so a second Build starts again from frame 0.
        Engine.Clear();
        // Names layer 8 so that LayerMask.NameToLayer("Player") finds the layer the players are
        // put on below; an unnamed layer gives -1.
        LayerMask.layers[8] = "Player";
        var room = new Room();

        // Engine.Step calls scripts in the order their objects were created, so this object's
        // scripts run before the players' in every frame.
        Make("PlayerController", 0, 0).AddComponent<PlayerVar>().speed = 2;
        for (int i = 0; i < 4; i++) {
            // The players stand one unit apart on y 0.5: x is -1.5, -0.5, 0.5 and 1.5 for P1 to
            // P4.
            var player = room.players[i] = Make("P" + (i + 1), i - 1.5f, 0.5f);
            player.tag = "Player";
            player.layer = 8;
            player.AddComponent<Rigidbody2D>();
            Box(player, 0.4f, 0.4f);
            player.AddComponent<Animator>();
            player.AddComponent<Carrying>();
            player.AddComponent<Stats>();
            player.AddComponent<P1Movement>().id = i + 1;
        }

        var canvas = Make("GameCanvas", 0, 0);
        var bars = canvas.AddComponent<GlobalVar>();
        bars.sliderInternet = Bar("Internet");
        bars.sliderSocialMedia = Bar("SocialMedia");
        bars.sliderHunger = Bar("Hunger");
        bars.sliderClean = Bar("Clean");
        var game = canvas.AddComponent<GameController>();
        game.displayText = room.eventText = Label("EventText");

        // The sibling starts inactive, so its scripts neither wake nor run and its boxes stay out
        // of physics until it is activated.
        room.sibling = game.EventoHermanaObject = Make("Sibling", 1.5f, 2.5f, false);
        var sister = room.sibling.AddComponent<EventoHermanaScript>();
        sister.self = room.sibling;
        sister.displayText1 = room.buttonText = Label("SiblingButtons");
        room.sibling.AddComponent<HermanaCollider>();
        // A 0.4 player touches the 1.2 trigger when both centre distances are under 0.8, and the
        // 0.4 solid box stops it at 0.4.
        Box(room.sibling, 1.2f, 1.2f, true);
        Box(room.sibling, 0.4f, 0.4f);

        var router = Make("Router", -3.5f, 0.5f);
        room.router = router.AddComponent<RouterScript>();
        room.router.localizer = Make("RouterSpot", 0, 0);
        room.router.rewardRt = 20;
        // A 0.4 player meets this 1 by 1 trigger when its centre is within 0.7 of the router on
        // both axes; a trigger never blocks movement.
        Box(router, 1, 1, true);

        var computer = Make("Computer", 3.5f, 0.5f);
        room.computer = computer.AddComponent<ComputerScript>();
        room.computer.localizer = Make("ComputerSpot", 0, 0);
        room.computer.buttonPress = Make("ButtonPress", 0, 0, false);
        room.computer.spamDif = 4;
        room.computer.winRew = 20;
        room.computer.loseRew = 10;
        Box(computer, 1, 1, true);

        // The carried plate and the plate come before the tables, so that in a frame they move
        // and set the table flags before the tables read them.
        room.carriedPlate = Make("CarriedPlate", 0, 0, false);
        room.carriedPlate.AddComponent<PlateCarrier>();
        var changer = room.carriedPlate.AddComponent<PlateChanger>();
        changer.carryFull = room.carryFull = Make("CarriedFull", 0, 0, false);
        changer.carryEmpty = room.carryEmpty = Make("CarriedEmpty", 0, 0, false);
        // Of the four plate looks, only PlateFull starts active.
        changer.idleFull = room.plateFull = Make("PlateFull", 0, 0);
        changer.idleEmpty = room.plateEmpty = Make("PlateEmpty", 0, 0, false);
        Box(room.carriedPlate, 0.4f, 0.4f, true);

        // The plate starts on Table1; both are at (-0.5, 2.5).
        room.plate = Make("Plate", -0.5f, 2.5f);
        var table1 = Make("Table1", -0.5f, 2.5f);
        var table2 = Make("Table2", 2.5f, 2.5f);
        var pickUp = room.plate.AddComponent<PlateScript>();
        pickUp.plateCarried = room.carriedPlate;
        pickUp.table1 = table1;
        pickUp.table2 = table2;
        room.food = room.plate.AddComponent<PlateFoodScore>();
        room.food.reward = 20;
        room.food.secondsToWait = 3;
        room.food.plateFull = room.plateFull;
        room.food.plateEmpty = room.plateEmpty;
        room.food.plateControl2 = room.plate;
        room.food.chosenTable = table2;
        room.plate.AddComponent<PlateCollider>();
        Box(room.plate, 1.4f, 1.2f, true);
        Box(room.plate, 0.6f, 0.6f);
        foreach (var table in new[] { table1, table2 }) {
            var drop = table.AddComponent<TableScript>();
            // The lower-cased object name: "table1" or "table2".
            drop.checker = table.name.ToLower();
            drop.plate = room.plate;
            drop.plateCarried = room.carriedPlate;
            table.AddComponent<TableCollider>();
            Box(table, 1, 0.4f);
            Box(table, 1.4f, 1.2f, true);
        }

        room.closedDoor = Make("ClosedDoor", -0.5f, -1.5f, false);
        // Both door states share one spot and only OpenDoor starts active. Only the closed door
        // has a box, and physics reads only active objects, so the doorway blocks only while
        // ClosedDoor is active.
        room.openDoor = Make("OpenDoor", -0.5f, -1.5f);
        room.closedDoor.AddComponent<ClosedDoor>().openDoor = room.openDoor;
        Box(room.closedDoor, 1, 0.4f);
        var open = room.openDoor.AddComponent<OpenDoor>();
        open.closedDoor = room.closedDoor;
        open.closeDelay = 5;

        room.clothesGen = Make("ClothesGen", 0, 0);
        // The template is inactive, so its own ClothesScript never runs. Because it is parented
        // under ClothesGen, it counts in that object's childCount. Instantiate would copy its
        // components with their field values, slideLose and slideWin included, and its inactive
        // state.
        var template = Make("Clothes", 0, 0, false);
        template.transform.SetParent(room.clothesGen.transform);
        room.clothes = template.AddComponent<ClothesScript>();
        room.clothes.slideLose = 0.5f;
        room.clothes.slideWin = 5;
        Box(template, 0.2f, 0.2f);
        var generator = room.clothesGen.AddComponent<ClothesGen>();
        generator.Clothes = template;
        generator.spawnRate = 0.5f;

        room.fire = Make("Fire", -1.5f, -1.5f);
        room.fire.AddComponent<FireScript>();
        Box(room.fire, 0.4f, 0.4f);
        var obstacle = Make("Obstacle", 0.5f, 2.5f);
        obstacle.AddComponent<ObjectCollider>();
        Box(obstacle, 0.4f, 0.4f);
        for (int i = 0; i < 2; i++) {
            // PickUp1 is at x -2.5 and PickUp2 at 2.5; both have trigger boxes.
            room.pickUps[i] = Make("PickUp" + (i + 1), i * 5 - 2.5f, 0.5f);
            room.pickUps[i].tag = "PickUp";
            Box(room.pickUps[i], 0.2f, 0.2f, true);
        }

        room.viewers = Label("Viewers");
        var count = room.viewers.gameObject.AddComponent<ViewersScript>();
        // GameOver starts hidden and Canvas shown; Hud reads gameOver.activeSelf to tell a lost
        // game.
        count.gameoverthing = room.gameOver = Make("GameOver", 0, 0, false);
        count.canvasthing = room.canvas = Make("Canvas", 0, 0);
        room.viewers.gameObject.AddComponent<LoseExc>().score2 = room.viewers.gameObject;
        return room;
    }

    /// <summary>
    /// Plays one input line, "SECONDS [AXIS=VALUE ...] [BUTTON ...]": the axes are held for the
    /// span and go back to 0, the buttons are pressed on its first frame.
    /// </summary>
    public void Play(string line) {
        // Runs of spaces are fine because empty words are dropped; tabs are not separators.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with # run no frame.
        if (words.Length == 0 || words[0].StartsWith("#")) {
            return;
        }
        var held = new List<string>();
        foreach (var word in words.Skip(1)) {
            // A word with exactly one = sets an axis; any other word, including one with two =
            // signs, is pressed as a button. Numbers parse in the invariant culture, so the
            // decimal mark is a dot, and a malformed number throws FormatException.
            var axis = word.Split('=');
            if (axis.Length == 2) {
                Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                held.Add(axis[0]);
            }
            else {
                // A press lasts only the first frame, since Engine.Step clears pressed buttons at
                // the end of every frame.
                Input.Press(word);
            }
        }
        // The span becomes a whole number of 0.02-second frames, at least one. For example, "0.2"
        // runs 10 frames and "0" runs 1, which is how a line of only buttons presses them once.
        int frames = Math.Max(1, (int)Math.Round(float.Parse(words[0], CultureInfo.InvariantCulture) / Engine.frame));
        for (int i = 0; i < frames; i++) {
            Engine.Step();
            afterFrame?.Invoke();
        }
        // Only the axes this line set go back to 0, after its last frame, so the next line starts
        // from rest.
        held.ForEach(axis => Input.SetAxis(axis, 0));
    }

    /// <summary>
    /// One line: time, the four stats, viewers, event text, the sibling's buttons, the players'
    /// positions, and GAME OVER once the game is lost.
    /// </summary>
    public string Hud() {
        // gManager is static, so it must point at this room's canvas.
        var bars = GlobalVar.gManager;
        var where = players.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", p.name, p.transform.position.x, p.transform.position.y));
        // Time and each bar are rounded to whole numbers and padded to three characters.
        return string.Format(CultureInfo.InvariantCulture, "{0,3:0}s  internet {1,3:0}  social {2,3:0}  hunger {3,3:0}  clean {4,3:0}  | {5} | event: {6} | sibling: {7} | {8}{9}",
            Time.time, bars.sliderInternet.value, bars.sliderSocialMedia.value, bars.sliderHunger.value, bars.sliderClean.value,
            viewers.text, eventText.text, buttonText.text, string.Join("  ", where), gameOver.activeSelf ? "  GAME OVER" : "");
    }
}
