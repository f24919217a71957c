using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Состояние движка и игры статическое: тесты идут по одному
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Сохранения тестов во временной папке, а не у игрока
    [ModuleInitializer]
    internal static void UseTemporarySaves()
    {
        // This runs before any test, and persistentDataPath reads the variable on every access, so
        // all saves land in the temporary folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "crazyvhs-tests"));
    }

    // Новый запуск игры через хост: статика как при старте процесса, файл сохранения или никакого
    public static string Start(string save = null, string scene = "Menu", bool editor = false, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Globals.currentNight = 1;
        Globals.medals = new List<string>();
        Globals.storyCompleted = Globals.storyMode = false;
        Globals.gamescr = null;
        SaveLoad.isDataLoaded = false;
        // A fixed seed makes the random values repeat from run to run.
        Random.InitState(1);
        // Any earlier test's saves, the editor's included, are removed.
        foreach (var file in Directory.GetFiles(Application.persistentDataPath))
            File.Delete(file);
        if (save != null)
            File.WriteAllText(SavePath(editor), save);
        return Host.Start(scene, editor, platform);
    }

    public static string SavePath(bool editor = false)
    {
        return Path.Combine(Application.persistentDataPath, editor ? "saveDataDev.json" : "saveData.json");
    }

    // Сохранение обычным JSON
    public static string Save(int night, bool storyCompleted = false, string medals = "")
    {
        // This is plain unencrypted JSON, and medals are passed as already quoted, comma-separated
        // paths.
        return "{\"currentNight\":" + night + ",\"medals\":[" + medals + "],\"storyCompleted\":" + (storyCompleted ? "true" : "false") + "}";
    }

    // Сюжетная ночь 1 с изменёнными настройками
    public static string Night(Action<GameScriptable> tweak = null)
    {
        Start();
        // Changes are made after Start but before Play, so the night starts with them.
        tweak?.Invoke(Host.storyNights[0]);
        return Do("click Play");
    }

    // Что игра написала в лог
    public static string Log(Action action)
    {
        var console = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            // The console is restored even if the action throws.
            Console.SetError(console);
        }
        return log.ToString();
    }

    // Команды игрока по очереди; возвращает последний экран
    public static string Do(params string[] commands)
    {
        // With no commands this returns an empty screen.
        var screen = "";
        foreach (var command in commands)
            screen = Host.Do(command);
        return screen;
    }

    public static T Get<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }
}
