// The example: starts BraveJelly as the Unity player would and runs it for a span of game time.
// dotnet run --project example -- [--platform Android|WindowsEditor] [--seconds N] [--seed N] [INPUT]
using System;
using System.IO;
using UnityEngine;

RuntimePlatform platform = RuntimePlatform.Android;
float seconds = 60;
int seed = 1;
string input = null;
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--platform": platform = Enum.Parse<RuntimePlatform>(args[++i]); break;
        case "--seconds": seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture); break;
        case "--seed": seed = int.Parse(args[++i]); break;
        default: input = args[i]; break;
    }
}
Host.Boot(platform, seed, Path.Combine(Directory.GetCurrentDirectory(), "run"));
if (input != null) Host.Script(File.ReadAllLines(input));
Host.Run(seconds, Console.WriteLine);
if (Engine.HasQuit) Console.WriteLine("quit");
