// Сцены игры, собранные так, как их собрал бы файл сцены Unity; ассеты-заглушки (пустые клипы и спрайты).
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Filled anew by Assets on each Start; Menu reads both, and Game takes its editor night from
    /// the first story night.
    /// </summary>
    public static GameScriptable[] storyNights;
    public static GameScriptable[] challengeNights;

    /// <summary>
    /// Objects that Screen names while they are active; each Build clears it, so only the current
    /// scene's objects are reported.
    /// </summary>
    private static readonly List<GameObject> shown = new List<GameObject>();
    private static Sprite wifiOn, wifiOff;
    private static UniversalRenderPipelineAsset urpAsset;

    private static void Assets()
    {
        // Five story nights, Night 1 to Night 5, each with nightName equal to its asset name.
        storyNights = Enumerable.Range(1, 5).Select(n => Night("Night " + n)).ToArray();
        var blackout = Night("Blackout");
        blackout.difficulty = "Hard";
        blackout.medal = "blackout";
        blackout.disableLightning = true;
        var calm = Night("Calm");
        calm.enable_hard_monsters = false;
        challengeNights = new[] { blackout, calm };

        Resources.Register("AudioSystem/AudioSource", new GameObject("AudioSource", typeof(AudioSource)));
        // Medal sprites are registered under Medals/ for default_night, template and each
        // non-empty challenge medal, so Blackout adds blackout.
        foreach (var medal in new[] { "default_night", "template" }.Concat(challengeNights.Select(n => n.medal).Where(m => m != "")))
            Resources.Register("Medals/" + medal, new Sprite { name = medal });
        wifiOn = new Sprite { name = "wifi_on" };
        wifiOff = new Sprite { name = "wifi_off" };
        urpAsset = ScriptableObject.CreateInstance<UniversalRenderPipelineAsset>();
    }

    private static GameScriptable Night(string name)
    {
        var night = ScriptableObject.CreateInstance<GameScriptable>();
        night.nightName = night.name = name;
        return night;
    }

    private static void Build(string scene)
    {
        // Clearing the list and the pointer first keeps the old scene's objects out of the screen
        // and out of pointer exit events.
        shown.Clear();
        pointed = null;
        // Scenes other than these four get no objects, and Win gets only its manager.
        if (scene == "Menu")
            Menu();
        else if (scene == "Game")
            Game();
        else if (scene == "Lose")
            Lose();
        else if (scene == "Win")
            Add<WinManager>("Win");
    }

    private static void Menu()
    {
        Add<SaveLoad>("SaveLoad");
        var menu = Add<MenuManager>("Menu");
        // The music starts while the scene is built, so the first menu screen lists menu_theme
        // (loop).
        var music = Add<AudioSource>("Menu Music");
        music.clip = Clip("menu_theme");
        music.loop = true;
        music.Play();

        menu.nightsText = Text("Nights");
        // Listeners run in the order given, so the click sound plays before PlayStory runs.
        var play = Button("Play", null, menu.ClickSound, menu.PlayStory);
        menu.playButtonText = Text("Play Label", play);
        menu.storyNights = storyNights;
        menu.medalsParent = Make("Medals Panel");
        // The medal template sits under an inactive Templates object, so it is neither listed nor
        // found by name; a copy placed under Medals Panel keeps its own active flag and shows.
        menu.medalPrefab = Add<Image>("Medal", Make("Templates", active: false)).gameObject;
        menu.medalsText = Text("Medals Label", null, "Medals").gameObject;

        // The list starts inactive, so the challenge panels and their Play buttons inside it stay
        // hidden and cannot be clicked by name until Challenges activates it.
        var list = Make("Challenges list", active: false);
        var challenges = Button("Challenges", null, menu.ClickSound, () => list.SetActive(true));
        menu.challengesButton = challenges.GetComponent<Button>();
        menu.challengesButtonText = Text("Challenges Label", challenges, "Challenges");
        menu.challengesLockerText = Text("Locker Text", null, "Complete the story to unlock").gameObject;
        menu.buttonClickSound = Clip("click");
        menu.menuSoundtrack = music.gameObject;
        Button("Exit", null, menu.ClickSound, menu.Exit);

        // Each challenge night gets a panel named after it, with name, difficulty and medal
        // children and a button such as Play Blackout.
        foreach (var night in challengeNights)
        {
            var panel = Add<ChallengePanel>(night.nightName, list);
            panel.gameScriptable = night;
            panel.nameText = Text(night.nightName + " Name", panel.gameObject);
            panel.difficultyText = Text(night.nightName + " Difficulty", panel.gameObject);
            panel.image = Add<Image>(night.nightName + " Medal", panel.gameObject);
            Button("Play " + night.nightName, panel.gameObject, menu.ClickSound, panel.Play);
        }
    }

    private static void Game()
    {
        var manager = Add<GameManager>("GameManager");
        manager.editorGame = storyNights[0];
        manager.lamps = new[] { Add<Light>("Lamp 1").gameObject, Add<Light>("Lamp 2").gameObject };
        // Camera 3 is listed as broken, matching the third camera below, which has no object to
        // show.
        manager.brokenCamerasId = new[] { 3 };

        var pc = Add<PlayerController>("Player");
        pc.pcam = Add<Camera>("Head Camera").gameObject;
        pc.postproc_player = Shown("Postprocess Player");
        pc.postproc_camera = Shown("Postprocess Camera");
        pc.maskUi = Shown("Mask Overlay");
        pc.gasText = Text("Gas");
        // The clock is a TextMeshPro rather than a TextMeshProUGUI, yet Screen lists it too
        // because both derive from TMP_Text.
        pc.timeText = Add<TextMeshPro>("Clock");
        pc.energyText = Text("Energy");
        pc.usageText = Text("Usage");
        pc.alertGenerator = new[] { Shown("Generator Alert") };
        pc.alertFuse = new[] { Shown("Fuse Alert") };
        pc.alertSignal = new[] { Shown("Signal Alert") };
        pc.startNightName = Shown("Night Intro");
        pc.startNightNameText = Text("Night Name", pc.startNightName);
        pc.wifiOnSprite = wifiOn;
        pc.wifiOffSprite = wifiOff;
        pc.urpAsset = urpAsset;
        pc.cameraChange = Clip("camera_change");
        pc.maskSound = Clip("mask");
        pc.laptopSound = Clip("laptop");
        pc.generatorEnergySound = Clip("generator");
        pc.fuseRepairSound = Clip("fuse_repair");
        pc.signalRepairSound = Clip("signal_repair");

        // Everything under the laptop screen is built while it is active and is hidden together
        // with it when the laptop is switched off below.
        var laptop = pc.laptopUi = Shown("Laptop Screen");
        pc.shumAnim = Add<Animator>("Static", laptop);
        pc.noSignalUi = Shown("No Signal", laptop);
        pc.generatorEnergyBar = Add<Slider>("Generator Bar", laptop);
        pc.signalRepairBar = Add<Slider>("Signal Repair Bar", laptop);
        pc.wifiImage = Add<Image>("Wifi", laptop);
        pc.wifiText = Text("Wifi Text", laptop);
        var generator = Button("Generator", laptop, pc.AddGeneratorEnergy);
        var fuse = Button("Fuse", laptop, pc.RepairFuse);
        pc.fuseRepair = fuse.GetComponent<Button>();
        pc.signalRepair = Button("Signal", laptop, pc.RepairSignal).GetComponent<Button>();
        pc.camInteractable = new[] { generator, fuse };
        // The fuse button starts hidden and appears only after Cam 2 is clicked.
        fuse.SetActive(false);

        // Камеры наблюдения: на первой генератор, на второй щиток со светом, третья сломана
        var interactables = new[] { generator, fuse, null };
        for (var i = 0; i < 3; i++)
        {
            var camera = Make("Camera " + (i + 1));
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();
            var controller = camera.AddComponent<CameraContorller>();
            controller.camID = i + 1;
            controller.haveLight = i == 1;
            if (controller.haveLight)
                camera.AddComponent<Light>();
            camera.AddComponent<LowResCamera>();
            var shownWith = interactables[i];
            // camera and shownWith are declared inside the loop, so each button keeps its own
            // pair: Cam 1 switches to Camera 1 and shows the generator, Cam 2 shows the fuse, Cam
            // 3 shows nothing.
            Button("Cam " + (i + 1), laptop, () => pc.ChangeCamera(camera), () => shownWith?.SetActive(true));
        }
        // Camera 1 is a top-level active object, so Find reaches it.
        pc.selectedCamera = Find("Camera 1");
        pc.selCameraID = 1;
        laptop.SetActive(false);

        Button("Mask", null, pc.ToggleMask);
        // Opening the laptop plays its sound, and opening or closing it always takes the mask off.
        Button("Laptop", null, () =>
        {
            laptop.SetActive(!laptop.activeSelf);
            if (laptop.activeSelf)
                pc.EnableLaptopSound();
            pc.SetMaskState(false);
        });

        foreach (var (side, rotTo) in new[] { ("Look Left", -1), ("Look Right", 1) })
        {
            var panel = Add<HeadRotationPanel>(side);
            panel.pc = pc;
            panel.rotTo = rotTo;
        }

        var lightButton = Add<LightButton>("Light Button");
        // The box collider lets hold Light Button record a collider for this object.
        lightButton.gameObject.AddComponent<BoxCollider>();
        lightButton.lightSource = Add<Light>("Lamp Light");
        lightButton.energy_usage = 1;

        // Путь монстров: коридоры до комнаты игрока и обратно
        var points = new[] { "Hall", "Corridor", "Door", "Player Room" }.Select((name, i) =>
        {
            var point = Add<MonsterPoint>(name);
            // Points sit at x = 0, 1, 2, 3 in this order, so each has a distinct position by which
            // Screen names the monster standing on it.
            point.transform.position = new Vector3(i, 0f, 0f);
            point.modelVisualize = Make(name + " Model", point.gameObject);
            return point;
        }).ToArray();
        points[3].isPlayerRoom = true;
        // Each point leads to the next and the last wraps round: Player Room at index 3 goes to (3
        // + 1) % 4 = 0, the Hall.
        for (var i = 0; i < points.Length; i++)
            points[i].nextPoints = new[] { points[(i + 1) % points.Length].transform };

        var monster = Add<MonsterAI>("Monster");
        // The normal monster starts in the Hall, the hard one a step further on in the Corridor.
        monster.startPoint = points[0];
        monster.loseHint = "Put the mask on when it comes in.";
        var hardMonster = Add<MonsterAI>("Hard Monster");
        hardMonster.startPoint = points[1];
        hardMonster.hardMonster = true;
        hardMonster.loseHint = "It is faster than the others.";
    }

    private static void Lose()
    {
        var lose = Add<LoseManager>("Lose");
        lose.hintText = Text("Hint");
        lose.textTimer = 3f;
        // Screamer clips are stored in lose id order 0, 1, 2.
        lose.screamerSoundByLoseId = new[] { Clip("screamer_monster"), Clip("screamer_power"), Clip("screamer_mask") };
        lose.screamerSource = Add<AudioSource>("Screamer");
    }

    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // The parent is set before the active flag, and a null parent leaves the object at the top
        // level.
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    private static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    // Объект, о котором экран сообщает, когда он виден
    private static GameObject Shown(string name, GameObject parent = null)
    {
        // It is built like any other object but also listed for the screen's shown line.
        var obj = Make(name, parent);
        shown.Add(obj);
        return obj;
    }

    private static TextMeshProUGUI Text(string name, GameObject parent = null, string text = "")
    {
        var label = Add<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Listeners are added, and later invoked, in argument order; with none the button does nothing
    /// when clicked.
    /// </summary>
    private static GameObject Button(string name, GameObject parent, params Action[] onClick)
    {
        var button = Add<Button>(name, parent);
        foreach (var call in onClick)
            button.onClick.AddListener(call);
        return button.gameObject;
    }

    private static AudioClip Clip(string name)
    {
        // 3 * 44100 = 132300 mono samples at 44100 Hz make a three-second clip.
        return AudioClip.Create(name, 3 * 44100, 1, 44100, false);
    }
}
