// Starts the game's main scene and plays Unity's part: one command a line on standard input, the screen after each.
using System;
using System.Globalization;

MainScene scene = new MainScene();
Console.WriteLine(scene.screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line.Trim());
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    { scene.wait(seconds); }
    else if (words.Length != 1 || !scene.command(words[0]))
    {
        Console.WriteLine("commands: " + MainScene.commandNames);
        continue;
    }
    Console.WriteLine(scene.screen());
}
