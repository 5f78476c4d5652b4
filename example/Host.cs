// Does the host's part: the loader starts the plug-in, then the engine runs one second of menu frames.
#:project ../src/MenuFpsUnlock.csproj
#:property PublishAot=false
using System.Reflection;
using UnityEngine;

if (args.Length > 0) PlayerPrefs.SetInt("FPSLimit", int.Parse(args[0]));
if (args.Length > 1) QualitySettings.vSyncCount = int.Parse(args[1]);

const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
typeof(MenuFpsUnlock.Plugin).GetMethod("Awake", Private)!.Invoke(new MenuFpsUnlock.Plugin(), null);
var update = typeof(FejdStartup).GetMethod("Update", Private)!;
var menu = new FejdStartup();
for (int frame = 0; frame < 60; frame++, Time.unscaledTime += 1f / 60) update.Invoke(menu, null);

Console.WriteLine($"targetFrameRate {Application.targetFrameRate}, vSyncCount {QualitySettings.vSyncCount}");
