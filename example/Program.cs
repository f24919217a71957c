// Запуск игры: `dotnet run --project example [Сцена] [--editor] [--platform=Android]`, команды со стандартного ввода.
using System;
using System.Linq;
using UnityEngine;

var scene = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Menu";
var platform = args.FirstOrDefault(a => a.StartsWith("--platform="))?.Substring("--platform=".Length);

Console.Write(Host.Start(scene, args.Contains("--editor"), platform == null ? RuntimePlatform.LinuxPlayer : Enum.Parse<RuntimePlatform>(platform)));

string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
    Console.Write(Host.Do(line));
