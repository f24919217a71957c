using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// Состояние движка и игры статическое: тесты идут по одному
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Сохранения тестов во временной папке, а не у игрока
    [ModuleInitializer]
    internal static void UseTemporarySaves()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "crazyvhs-tests"));
    }
}
