using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game scene as the Unity player would load it: makes the objects the scripts' fields name,
/// in the scene's order, runs frames, takes typed commands and prints what the screen shows.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Portrait size in pixels. The turn zones split the width at 540. The touch commands press at
    /// x 270 and 810, the middle of each half, at height 960.
    /// </summary>
    public const float ScreenWidth = 1080;
    public const float ScreenHeight = 1920;

    public readonly SaveLoad saveLoad;
    public readonly LevelManager levelManager;
    public readonly ObjectPool pool;
    public readonly SpawnArrangement spawner;
    public readonly Advertise advertise;
    public readonly UIOverseer overseer;
    public readonly DJ deejay;
    public readonly Floor floor;
    public readonly PlayerMechanics player;
    public readonly InputBehaviour input;
    public readonly PowerUps powerUps;
    public readonly Shop shop;

    /// <summary>
    /// Keyed by the command text, which is also the button's object name. A later button with the
    /// same name replaces the earlier one here, so only the last one made can be clicked.
    /// </summary>
    private readonly Dictionary<string, (GameObject button, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();
    private readonly List<GameObject> canvases = new List<GameObject>();
    /// <summary>
    /// Play counts as last printed, so Screen reports only the sounds played since its previous
    /// call.
    /// </summary>
    private readonly Dictionary<AudioSource, int> soundsHeard = new Dictionary<AudioSource, int>();
    /// <summary>
    /// How many entries of Advertisement.shown Screen has already printed.
    /// </summary>
    private int adsSeen;

    /// <summary>
    /// Cube and the beam loop in Screen name index i by this table, so its order must match the
    /// beams made below and LevelManager.lm.GetColors(). White is 0.
    /// </summary>
    private static readonly string[] colourNames = { "white", "green", "blue", "red" };

    /// <summary>
    /// Loads the scene with its save file in dataPath and runs its first frame.
    /// </summary>
    public GameScene(string dataPath, int seed)
    {
        Host.Reset(seed);
        // Set before any script is added, so no script made below can see another folder for the
        // save file.
        Application.persistentDataPath = dataPath;

        saveLoad = Make("SaveLoad").AddComponent<SaveLoad>();
        levelManager = Make("LevelManager").AddComponent<LevelManager>();

        // The player object comes first because the enemy template needs it. Its PlayerMechanics
        // is added only at its place further down.
        GameObject playerObject = Make("Player");
        playerObject.AddComponent<SphereCollider>().radius = 1;

        pool = Make("ObjectPool").AddComponent<ObjectPool>();
        // Templates are made inactive, so their scripts get no Awake or Update. Each death
        // effect's end time is 1 second.
        pool.prefabNormalEnemy = EnemyTemplate(playerObject);
        pool.prefabRedDeath = Effect("RedDeath", null, 1);
        pool.prefabBlueDeath = Effect("BlueDeath", null, 1);
        pool.prefabGreenDeath = Effect("GreenDeath", null, 1);
        pool.prefabWhiteDeath = Effect("WhiteDeath", null, 1);
        pool.prefabObstacleUp = Make("MovingObstacle", null, false);
        Solid(pool.prefabObstacleUp, 13, 1);
        pool.prefabObstacleUp.AddComponent<ObstacleUpDown>();

        spawner = Make("SpawnArrangement").AddComponent<SpawnArrangement>();
        // Five points per edge, at -12, -6, 0, 6 and 12 along it. Top and bottom lie at z 24 and
        // -24; right and left lie at x 24 and -24.
        spawner.topColl = Edge("Top", along => new Vector3(along, 0, 24));
        spawner.botColl = Edge("Bottom", along => new Vector3(along, 0, -24));
        spawner.rightColl = Edge("Right", along => new Vector3(24, 0, along));
        spawner.leftColl = Edge("Left", along => new Vector3(-24, 0, along));
        // Eight groups 45° apart cover the whole turn: 0, 45, ... 315.
        spawner.obstacleParents = Enumerable.Range(0, 8).Select(ObstacleGroup).ToList();

        advertise = Make("Advertise").AddComponent<Advertise>();

        // Screen prints canvases in the order they are made here, so this order fixes the order of
        // its lines. Only home starts shown.
        GameObject home = Canvas("home", true);
        GameObject inGame = Canvas("in game", false);
        GameObject end = Canvas("end", false);
        GameObject endWave = Canvas("end of wave", false);
        GameObject ads = Canvas("ads", false);
        GameObject confirmation = Canvas("confirmation", false);
        GameObject tutorial = Canvas("tutorial", false);
        overseer = Make("UIOverseer").AddComponent<UIOverseer>();
        overseer.homeCanvas = home;
        overseer.highscoreText2 = Label("highscore", home);
        overseer.goldText2 = Label("gold", home);
        overseer.timeToMandatoryText = Label("ad timer", home);
        overseer.dropMenu = Make("levels", home.transform);
        overseer.dropMenu.AddComponent<Dropdown>();
        // These actions read shop, deejay, input and powerUps when clicked, not now, so it does
        // not matter that those fields are set further down.
        Button("start", home, () => overseer.ButtonStartGame(true));
        Button("shop", home, () => shop.ShowShop(true));
        Button("ads", home, () => overseer.ShowAdCanvas(true));
        GameObject soundButton = Button("sound", home, () => deejay.SoundAct());
        Button("cheats", home, () => overseer.SetCheats());

        overseer.ingameCanvas = inGame;
        overseer.waveText = Label("wave", inGame);
        overseer.enemyCountText = Label("enemies", inGame);
        // Starts hidden, with its text already set.
        overseer.randomGenerText = Label("generated", inGame, false);
        overseer.randomGenerText.text = "generated";
        Button("prev", inGame, () => input.ColorNextPrev(false));
        Button("next", inGame, () => input.ColorNextPrev(true));
        // The count label sits under the button, so Screen prints it inside the button's brackets:
        // [nuke count "3"].
        overseer.nukeBtnText = Label("count", Button("nuke", inGame, () => powerUps.Nuke()));
        overseer.shieldBtnText = Label("count", Button("shield", inGame, () => powerUps.Shield()));

        overseer.endCanvas = end;
        overseer.goldText = Label("gold", end);
        overseer.endWaveText = Label("level", end);
        overseer.amountCheckText = Label("checks", end);
        overseer.highscore = Label("new highscore", end, false).gameObject;
        overseer.checkpointAvailable = Label("checkpoint", end, false).gameObject;
        overseer.setChckBtn = Button("claim", end, () => overseer.SetCheck(), false);
        overseer.reviveText = Label("revive timer", end, false);
        overseer.reviveBtn = Button("revive", end, () => advertise.ShowAnAd("revive"), false);
        overseer.dropdownMenu2 = Make("levels", end.transform);
        overseer.dropdownMenu2.AddComponent<Dropdown>();
        Button("restart", end, () => overseer.ButtonStartGame(false));
        Button("home", end, () => levelManager.Home());

        overseer.endWaveCanvas = endWave;
        overseer.counterNextText = Label("next wave in", endWave);

        overseer.adCanvas = ads;
        overseer.timeToRewardAdText = Label("reward timer", ads);
        Button("watch ad", ads, () => advertise.ShowAnAd("rewardedVideo"));
        Button("close ads", ads, () => overseer.ShowAdCanvas(false));
        overseer.confimationPanel = confirmation;
        overseer.confirText = Label("message", confirmation);
        overseer.tutCanvas = tutorial;
        Label("tip", tutorial).text = "Turn with the arrows, switch colour to match the cubes";

        deejay = Make("DJ").AddComponent<DJ>();
        deejay.musicBg = Make("Music", deejay.transform).AddComponent<AudioSource>();
        deejay.musicNuke = Make("NukeSound", deejay.transform).AddComponent<AudioSource>();
        deejay.musicCube = Make("CubeSound", deejay.transform).AddComponent<AudioSource>();
        // The Image gives Screen a sprite name to print, as in [sound: sound off].
        soundButton.AddComponent<Image>();
        deejay.soundBtn = soundButton.GetComponent<Button>();
        deejay.soundSprite = new Sprite { name = "sound on" };
        deejay.noSoundSprite = new Sprite { name = "sound off" };

        floor = Make("Floor").AddComponent<Floor>();
        floor.myMaterial = new Material { name = "Floor" };
        floor.floorCanvas = Canvas("floor", false);
        floor.health = Label("health", floor.floorCanvas).gameObject;

        player = playerObject.AddComponent<PlayerMechanics>();
        // Beam i takes colourNames[i], and Screen names the shown beam by the same index.
        player.beams = colourNames.Select(colour => Beam(colour + " beam", playerObject.transform)).ToArray();

        GameObject inputObject = Make("Input");
        inputObject.AddComponent<GraphicRaycaster>();
        inputObject.AddComponent<EventSystem>();
        input = inputObject.AddComponent<InputBehaviour>();
        input.player = playerObject;
        Zone("TurnLeft", inputObject, 0);
        // The left zone covers x 0 to 540 and the right 540 to 1080, each at full height.
        Zone("TurnRight", inputObject, ScreenWidth / 2);

        powerUps = Make("PowerUps").AddComponent<PowerUps>();
        powerUps.myNuke = Effect("Nuke", powerUps.transform, 1);
        powerUps.myShield = Effect("Shield", powerUps.transform, 10);

        shop = Make("Shop").AddComponent<Shop>();
        shop.shopCanvas = Canvas("shop", false);
        shop.priceShieldText = Label("shield price", shop.shopCanvas);
        shop.priceNukeText = Label("nuke price", shop.shopCanvas);
        shop.priceCheckText = Label("check price", shop.shopCanvas);
        shop.warningShield = Label("shield message", shop.shopCanvas, false).gameObject;
        shop.warningNuke = Label("nuke message", shop.shopCanvas, false).gameObject;
        shop.warningCheck = Label("check message", shop.shopCanvas, false).gameObject;
        Button("buy shield", shop.shopCanvas, () => shop.BuyShield());
        Button("buy nuke", shop.shopCanvas, () => shop.BuyNuke());
        Button("buy check", shop.shopCanvas, () => shop.BuyCheck());
        Button("close shop", shop.shopCanvas, () => shop.ShowShop(false));

        GameObject mainCamera = Make("Main Camera");
        // Camera.main finds the camera by this tag.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        // The one frame runs only after every field is set, so no script runs before the scene is
        // whole.
        Host.Frame();
    }

    /// <summary>
    /// Carries out one typed command and says what came of it when it did nothing visible.
    /// </summary>
    public string Command(string line)
    {
        // Splitting without empty entries and rejoining with single spaces lets "watch   ad" match
        // the "watch ad" button.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(" ", words);
        // Invariant culture, so "wait 0.5" reads the dot as a decimal point on any machine. "wait
        // 0,5" falls through to the unknown-command message.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Host.Run(seconds);
            return "";
        }
        if (words.Length == 2 && words[0] == "pick" && int.TryParse(words[1], out int level))
        {
            return Pick(level);
        }
        if (buttons.TryGetValue(command, out var entry))
        {
            // False when the button or its canvas is hidden, so the click is refused just as a
            // player could not press it.
            if (!entry.button.activeInHierarchy)
            {
                return "The " + command + " button is not on screen.";
            }
            // The action runs at once, with no frame in between.
            entry.click();
            return "";
        }
        switch (command)
        {
            case "press left": Host.KeyDown(KeyCode.LeftArrow); return "";
            case "release left": Host.KeyUp(KeyCode.LeftArrow); return "";
            case "press right": Host.KeyDown(KeyCode.RightArrow); return "";
            case "release right": Host.KeyUp(KeyCode.RightArrow); return "";
            // The touch ids differ, so both sides can be held at once and lifted separately.
            case "touch left": Host.TouchDown(0, new Vector2(ScreenWidth / 4, ScreenHeight / 2)); return "";
            case "lift left": Host.TouchUp(0); return "";
            case "touch right": Host.TouchDown(1, new Vector2(ScreenWidth * 3 / 4, ScreenHeight / 2)); return "";
            case "lift right": Host.TouchUp(1); return "";
            case "skip ad": Advertisement.viewerSkipsNext = true; return "The viewer will skip the next ad.";
        }
        // Echoes the trimmed line as typed, inner spaces included.
        return "Unknown command: " + line.Trim() + " (see the README for the commands)";
    }

    /// <summary>
    /// The player closes the game.
    /// </summary>
    public void Quit()
    {
        Host.Quit();
    }

    /// <summary>
    /// Uses whichever levels dropdown is shown, home's first. Options read "lvl:N", so with (lvl:0,
    /// lvl:5, lvl:10), "pick 10" sets value 2. Gives the message when no dropdown is shown or none
    /// lists that level.
    /// </summary>
    private string Pick(int level)
    {
        Dropdown shown = new[] { overseer.dropMenu, overseer.dropdownMenu2 }.Where(d => d.activeInHierarchy).Select(d => d.GetComponent<Dropdown>()).FirstOrDefault();
        int index = shown == null ? -1 : shown.options.FindIndex(o => o.text == "lvl:" + level);
        if (index < 0)
        {
            return "No level " + level + " to pick on screen.";
        }
        shown.value = index;
        return "";
    }

    /// <summary>
    /// The lines of what the screen shows now.
    /// </summary>
    public string Screen()
    {
        var screen = new StringBuilder();
        // Only canvases shown in the hierarchy, in the order they were made.
        foreach (GameObject canvas in canvases.Where(c => c.activeInHierarchy))
        {
            screen.AppendLine("[" + canvas.name + "]" + Contents(canvas.transform, ""));
        }
        screen.AppendLine("music " + (deejay.musicBg.isPlaying ? "playing" : "off") + Heard());

        Transform body = player.transform;
        Vector3 facing = body.TransformDirection(Vector3.forward);
        // Atan2 gives -180..180 with +z as 0. Adding 360 and taking the remainder maps it to
        // 0..360, so facing -x gives -90 + 360 = 270.
        double heading = (Math.Atan2(facing.x, facing.z) * 180 / Math.PI + 360) % 360;
        string beam = "off";
        // If several beams are shown, the last one wins.
        for (int i = 0; i < player.beams.Length; i++)
        {
            if (player.beams[i].activeInHierarchy)
            {
                // Relies on the children that Beam() makes: First throws if "Beam" or "End" is
                // missing. A target point is printed only when the line has at least two points.
                LineRenderer line = player.beams[i].transform.Cast<Transform>().First(t => t.name == "Beam").GetComponent<LineRenderer>();
                GameObject endEffect = player.beams[i].transform.Cast<Transform>().First(t => t.name == "End").gameObject;
                beam = colourNames[i] + (line.positionCount > 1 ? " to " + Spot(line.GetPosition(1)) : "") + (endEffect.activeSelf ? " with end effect" : "");
            }
        }
        Text health = floor.health.GetComponent<Text>();
        screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "player heading {0:0.#}°, beam {1}; floor health \"{2}\" tint {3}", heading, beam, health.text, Tint(floor.myMaterial.color)));

        // Unity's FindObjectsOfType leaves out inactive objects, so the hidden templates are not
        // listed.
        EnemyBehviour[] cubes = GameObject.FindObjectsOfType<EnemyBehviour>();
        if (cubes.Length > 0)
        {
            screen.AppendLine(cubes.Length + " cubes: " + string.Join(", ", cubes.Select(Cube)));
        }
        // Only obstacles shown themselves are listed. g is the group's index in obstacleParents.
        var obstacles = spawner.obstacleParents.SelectMany((group, g) => group.transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf).Select(t => "group " + g + " " + t.name + " " + Spot(t.position)));
        if (obstacles.Any())
        {
            screen.AppendLine("obstacles: " + string.Join(", ", obstacles));
        }
        ObstacleUpDown[] moving = GameObject.FindObjectsOfType<ObstacleUpDown>();
        if (moving.Length > 0)
        {
            screen.AppendLine("moving obstacles: " + string.Join(", ", moving.Select(m => Spot(m.transform.position))));
        }
        EndDeathSfx[] effects = GameObject.FindObjectsOfType<EndDeathSfx>();
        if (effects.Length > 0)
        {
            screen.AppendLine("effects: " + string.Join(", ", effects.Select(e => e.name + " " + Spot(e.transform.position))));
        }
        // Prints only the ads shown since the previous call.
        foreach (string ad in Advertisement.shown.Skip(adsSeen))
        {
            screen.AppendLine("ad shown: " + ad);
        }
        adsSeen = Advertisement.shown.Count;
        return screen.ToString();
    }

    /// <summary>
    /// Appends each shown child and its shown descendants to shown; a hidden child hides its whole
    /// subtree. A button is printed in brackets with its sprite name and its children, and its own
    /// Text or Dropdown is not printed. The selected dropdown option gets a star, as in levels
    /// (lvl:0*, lvl:5).
    /// </summary>
    private string Contents(Transform parent, string shown)
    {
        foreach (Transform child in parent)
        {
            GameObject part = child.gameObject;
            if (!part.activeSelf)
            {
                continue;
            }
            Text text = part.GetComponent<Text>();
            Dropdown dropdown = part.GetComponent<Dropdown>();
            Image image = part.GetComponent<Image>();
            if (part.GetComponent<Button>() != null)
            {
                shown += " [" + part.name + (image != null && image.sprite != null ? ": " + image.sprite.name : "") + Contents(child, "") + "]";
                continue;
            }
            if (text != null)
            {
                shown += " " + part.name + " \"" + text.text + "\"";
            }
            if (dropdown != null)
            {
                shown += " " + part.name + " (" + string.Join(", ", dropdown.options.Select((o, i) => i == dropdown.value ? o.text + "*" : o.text)) + ")";
            }
            shown = Contents(child, shown);
        }
        return shown;
    }

    private string Heard()
    {
        string heard = "";
        foreach (AudioSource sound in new[] { deejay.musicNuke, deejay.musicCube })
        {
            // A sound not yet seen counts from 0, so the first call reports every play so far.
            soundsHeard.TryGetValue(sound, out int before);
            if (sound.playCount > before)
            {
                heard += ", " + sound.name + " played x" + (sound.playCount - before);
            }
            soundsHeard[sound] = sound.playCount;
        }
        return heard;
    }

    private static string Cube(EnemyBehviour cube)
    {
        MeshRenderer mesh = cube.GetComponent<MeshRenderer>();
        // Colours must match exactly. When none of the four matches, FirstOrDefault gives 0 and
        // the cube prints as white.
        int colour = Enumerable.Range(0, 4).FirstOrDefault(i => LevelManager.lm.GetColors()[i].Equals(mesh.material.color));
        return colourNames[colour] + (mesh.enabled ? " mesh " : " hood ") + Spot(cube.transform.position);
    }

    private static string Spot(Vector3 point)
    {
        // Top view: y is dropped.
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", point.x, point.z);
    }

    private static string Tint(Color colour)
    {
        // Alpha is dropped.
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", colour.r, colour.g, colour.b);
    }

    private static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        // Unity calls Awake only once an object is active, so deactivating before any component is
        // added keeps scripts on inactive objects from waking.
        if (!active)
        {
            made.SetActive(false);
        }
        if (parent != null)
        {
            // false keeps the local position, rotation and scale as set, rather than the world
            // placement.
            made.transform.SetParent(parent, false);
        }
        return made;
    }

    private GameObject Canvas(string name, bool active)
    {
        GameObject canvas = Make(name, null, active);
        canvases.Add(canvas);
        return canvas;
    }

    private static Text Label(string name, GameObject parent, bool active = true)
    {
        return Make(name, parent.transform, active).AddComponent<Text>();
    }

    private GameObject Button(string command, GameObject canvas, Action click, bool active = true)
    {
        GameObject button = Make(command, canvas.transform, active);
        button.AddComponent<Button>();
        buttons[command] = (button, click);
        return button;
    }

    private static void Solid(GameObject body, int layer, float radius)
    {
        body.layer = layer;
        // Only layer 11 is tagged Enemy. Every other layer, 13 here, is tagged Obstacle.
        body.tag = layer == 11 ? "Enemy" : "Obstacle";
        body.AddComponent<SphereCollider>().radius = radius;
    }

    private static GameObject EnemyTemplate(GameObject playerObject)
    {
        GameObject cube = Make("Cube", null, false);
        Solid(cube, 11, 0.5f);
        cube.AddComponent<MeshRenderer>().material = new Material { name = "Cube" };
        // Screen prints a cube as "hood" when its mesh renderer is off.
        GameObject hood = Make("Hood", cube.transform);
        hood.AddComponent<SpriteRenderer>();
        EnemyBehviour behaviour = cube.AddComponent<EnemyBehviour>();
        behaviour.myPlayer = playerObject;
        behaviour.spriteHoody = hood;
        return cube;
    }

    private static GameObject Effect(string name, Transform parent, float seconds)
    {
        GameObject effect = Make(name, parent, false);
        effect.AddComponent<EndDeathSfx>().originalEndTime = seconds;
        return effect;
    }

    /// <summary>
    /// An edge of spawn points, 24 units from the player.
    /// </summary>
    private static GameObject Edge(string name, Func<float, Vector3> point)
    {
        GameObject edge = Make(name);
        for (int along = -12; along <= 12; along += 6)
        {
            Make(name + " " + along, edge.transform).transform.localPosition = point(along);
        }
        return edge;
    }

    /// <summary>
    /// A group around the player, turned 45° more for each index, with its easy, medium and hard
    /// obstacle in front of the player.
    /// </summary>
    private static GameObject ObstacleGroup(int index)
    {
        GameObject group = Make("Obstacles " + index);
        group.transform.localRotation = Quaternion.Euler(new Vector3(0, 45 * index, 0));
        RotateMe rotate = group.AddComponent<RotateMe>();
        GameObject[] levels = new[] { "easy", "medium", "hard" }.Select((name, i) =>
        {
            GameObject obstacle = Make(name, group.transform, false);
            // 8 units ahead in the group's turned frame. Easy, medium and hard get radius 1, 1.5
            // and 2, and all start hidden.
            obstacle.transform.localPosition = new Vector3(0, 0, 8);
            Solid(obstacle, 13, 1 + i * 0.5f);
            return obstacle;
        }).ToArray();
        rotate.easy = levels[0];
        rotate.medium = levels[1];
        rotate.hard = levels[2];
        return group;
    }

    private static GameObject Beam(string name, Transform playerTransform)
    {
        GameObject beam = Make(name, playerTransform, false);
        // Screen finds these children by the names Beam and End.
        Make("Beam", beam.transform).AddComponent<LineRenderer>();
        Make("Start", beam.transform);
        Make("End", beam.transform);
        return beam;
    }

    private static void Zone(string tag, GameObject parent, float left)
    {
        GameObject zone = Make(tag, parent.transform);
        zone.tag = tag;
        // The Rect starts at its lower left corner. Contains takes the left edge but not the
        // right, so x 540 falls in the right zone only.
        zone.AddComponent<Image>().screenRect = new Rect(left, 0, ScreenWidth / 2, ScreenHeight);
    }
}
