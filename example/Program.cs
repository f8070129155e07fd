// The device's part, and no more: points the Android host stand-in at a device folder, launches the
// app's launcher activity and prints the screen after every command read from standard input.
using System;
using System.IO;
using AndroidHost;

// Arguments are read as flag and value pairs. Any unrecognised argument, or a flag with no value
// after it, ends the program with exit code 2 before anything is launched.
string folder = null;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--device" && i + 1 < args.Length) folder = args[++i];
    else if (args[i] == "--android" && i + 1 < args.Length && int.TryParse(args[++i], out var major)) Device.AndroidVersion = major;
    else { Console.Error.WriteLine($"Unknown argument '{args[i]}'"); return 2; }
}
if (folder == null)
{
    Console.Error.WriteLine("Usage: example --device <folder> [--android <major>]");
    return 2;
}

// The folder is stored as an absolute path. The internal and data subfolders are created up front,
// and CreateDirectory leaves folders that already exist as they are.
Device.Folder = Path.GetFullPath(folder);
Directory.CreateDirectory(Path.Combine(Device.Folder, "internal"));
Directory.CreateDirectory(Path.Combine(Device.Folder, "data"));

const string Help = "commands: tap <id> [n] | press <button text> | type <id> <text> | pick <android path> | cancel | back | wait <id> [seconds] | quit";
try
{
    // If the launch throws, its message is printed and the program exits with 1 before any screen
    // is rendered. The VersionInfoUri setting is written only when it has no value, so a value
    // already stored is kept.
    Host.Launch(typeof(TelveZa.Resource).Assembly);
    // The update check reads its version file from this machine, never from the published address.
    if (Plugin.Settings.CrossSettings.Current.GetValueOrDefault("VersionInfoUri", (string)null) == null)
        Plugin.Settings.CrossSettings.Current.AddOrUpdateValue("VersionInfoUri", "http://127.0.0.1:8080/App_Versions_Info.json");
}
catch (Exception e)
{
    Console.WriteLine("error: " + e.Message);
    return 1;
}
Console.WriteLine(Host.Render());
Console.WriteLine(Help);

string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0) continue;
    // The line is split at most once, so the command stays apart from its rest. The rest is split
    // again into an id and the remaining text: "type name John Smith" gives words ["name", "John
    // Smith"].
    var parts = line.Split(' ', 2);
    string command = parts[0], rest = parts.Length > 1 ? parts[1].Trim() : "";
    var words = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    Console.WriteLine("> " + line);
    try
    {
        switch (command)
        {
            // A command with no id makes words[0] throw, and the catch below prints that as an
            // error; the screen is still rendered afterwards. Tap defaults its count to 0 and wait
            // defaults to 20 seconds.
            case "tap": Host.Tap(words[0], words.Length > 1 ? int.Parse(words[1]) : 0); break;
            case "press": Host.Press(rest); break;
            case "type": Host.Type(words[0], words.Length > 1 ? words[1] : ""); break;
            case "pick": Host.Pick(rest); break;
            case "cancel": Host.CancelPicker(); break;
            case "back": Host.Back(); break;
            case "wait": Host.WaitFor(words[0], words.Length > 1 ? double.Parse(words[1]) : 20); break;
            // Quit returns straight away, so no screen is rendered after it.
            case "quit": Host.Quit(); return 0;
            // An unknown command prints the help, and continue skips rendering the screen.
            default: Console.WriteLine(Help); continue;
        }
    }
    catch (Exception e) when (e is not OutOfMemoryException)
    {
        Console.WriteLine("error: " + e.Message);
    }
    Console.WriteLine(Host.Render());
}
// When standard input ends, ReadLine returns null and the host is quit the same way as with the
// quit command.
Host.Quit();
return 0;
