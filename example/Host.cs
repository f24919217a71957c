// Хост вместо Unity: ставит сцены, передаёт команды игрока и печатает то, что видно на экране.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Host
{
    /// <summary>
    /// Fixed length of one frame in seconds; it is passed to every frame and converts wait times,
    /// so wait 1.5 runs 1.5 / 0.02 = 75 frames.
    /// </summary>
    private const float step = 0.02f;
    /// <summary>
    /// Set when the application quits; it ends the frame loop at once and, in Program, the command
    /// loop, and Start clears it for a new run.
    /// </summary>
    public static bool quit;

    /// <summary>
    /// Sources already reported; it is never cleared, so each source is announced once, the first
    /// time it is seen playing, however long it plays.
    /// </summary>
    private static readonly HashSet<AudioSource> heard = new HashSet<AudioSource>();
    private static readonly List<string> sounds = new List<string>();
    /// <summary>
    /// Object the pointer is over, kept so it can get exit events; Build resets it on every scene
    /// load.
    /// </summary>
    private static GameObject pointed;

    static Host()
    {
        SceneManager.sceneLoaded += (loaded, mode) => Build(loaded.name);
        Application.quitting += () => quit = true;
    }

    /// <summary>
    /// Assets run before the scene request because the builders read the nights and sprites it
    /// makes; the request is served inside a frame, so one frame runs before the screen is printed.
    /// </summary>
    public static string Start(string scene = "Menu", bool editor = false, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Application.isEditor = editor;
        Application.platform = platform;
        quit = false;
        Assets();
        SceneManager.LoadScene(scene);
        Frames(1);
        return Screen();
    }

    public static string Do(string line)
    {
        // Splitting into at most two parts keeps the rest as one name, so hold Light Button
        // targets Light Button; a bare command gets a null name.
        var words = line.Trim().Split(' ', 2);
        var name = words.Length > 1 ? words[1] : null;
        var frames = 1;
        switch (words[0])
        {
            case "click":
                Find(name)?.GetComponent<Button>()?.OnPointerClick(new PointerEventData());
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(name));
                break;
            case "hold":
                Point(name);
                // The pointer enters the object first, then its collider, or null when it has
                // none, is recorded before the button goes down.
                Physics.pointed = Find(name)?.GetComponent<Collider>();
                Input.SetMouseButton(true);
                break;
            case "release":
                Input.SetMouseButton(false);
                break;
            case "point":
            case "leave":
                Point(name);
                break;
            case "wait":
                // Seconds in invariant culture become whole frames: wait 0.5 gives 25, while wait
                // 0.01 gives 0.5, which Math.Round sends to even, so no frame runs and only sounds
                // are gathered.
                frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / step);
                break;
            default:
                return "unknown command: " + line + "\n";
        }
        Frames(frames);
        return Screen();
    }

    public static GameObject Find(string name)
    {
        // Only objects active in the hierarchy are searched, the first in scene order wins among
        // equal names, and no match gives null.
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    // Указатель уходит с прежней панели и входит на новую
    private static void Point(string name)
    {
        foreach (var handler in pointed?.GetComponents<IPointerExitHandler>() ?? new IPointerExitHandler[0])
            handler.OnPointerExit(new PointerEventData());
        pointed = name == null ? null : Find(name);
        foreach (var handler in pointed?.GetComponents<IPointerEnterHandler>() ?? new IPointerEnterHandler[0])
            handler.OnPointerEnter(new PointerEventData());
    }

    // Кадры с постоянным шагом; новая сцена сразу получает свой первый кадр (звук, начатый перед сменой сцены, тоже слышен)
    private static void Frames(int count)
    {
        for (var i = 0; i < count && !quit; i++)
        {
            // Listening before each frame catches sounds that a command or the previous frame
            // started.
            Listen();
            // Frame is repeated while it returns true, so one counted frame can cover several
            // Frame calls.
            while (PlayerLoop.Frame(step) && !quit)
            {
            }
        }
        Listen();
    }

    private static void Listen()
    {
        foreach (var source in Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying && heard.Add(source))
                sounds.Add(source.clip.name + (source.loop ? " (loop)" : ""));
    }

    private static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        foreach (var text in Object.FindObjectsOfType<TMP_Text>())
            screen.Append(text.name + ": " + text.text + "\n");
        foreach (var image in Object.FindObjectsOfType<Image>())
            screen.Append(image.name + ": [" + image.sprite?.name + "]\n");
        foreach (var slider in Object.FindObjectsOfType<Slider>())
            screen.Append(slider.name + ": " + slider.value.ToString("0.#", CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString("0.#", CultureInfo.InvariantCulture) + "\n");
        foreach (var monster in Object.FindObjectsOfType<MonsterAI>())
            screen.Append(monster.name + " at " + Object.FindObjectsOfType<MonsterPoint>(true).First(p => p.transform.position.Equals(monster.transform.position)).name + "\n");
        foreach (var player in Object.FindObjectsOfType<PlayerController>())
            screen.Append("head turned: " + player.pcam.transform.localRotation.eulerAngles.y.ToString("0.##", CultureInfo.InvariantCulture) + "\n");

        var seen = shown.Where(g => g.activeInHierarchy).Select(g => g.name)
            .Concat(Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => c.name + " view"))
            .Concat(Object.FindObjectsOfType<Light>().Where(l => l.enabled).Select(l => l.name + " light"));
        screen.Append("shown: " + string.Join(", ", seen) + "\n");
        screen.Append("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name)) + "\n");
        screen.Append("sounds: " + string.Join(", ", sounds) + "\n");
        // Clearing here means each sound is printed on one screen only.
        sounds.Clear();
        return screen.ToString();
    }
}
