// The start: plays the engine's part for the game's scripts. It builds the two scenes, loads the main
// one, then reads key lines from standard input, runs the frames and prints the state after each line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var keys = new Dictionary<string, KeyCode>
{
    ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow,
    ["space"] = KeyCode.Space, ["x"] = KeyCode.X, ["z"] = KeyCode.Z, ["1"] = KeyCode.Alpha1, ["4"] = KeyCode.Alpha4,
};
Scenes.Register();
SceneManager.LoadScene("Zelda");

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    bool wait = words.Length == 2 && words[0] == "wait";
    if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && !int.TryParse(words[1], out frames))
        || frames < 0 || !(wait || (keys.ContainsKey(words[0]))))
    {
        Console.WriteLine("usage: left|right|up|down|space|x|z|1|4 [frames], or wait <frames>");
        continue;
    }
    if (wait)
    {
        Host.Step(frames);
    }
    else
    {
        Host.Hold(keys[words[0]]);
        Host.Step(frames);
        Host.Release(keys[words[0]]);
    }
    string Hud(string name) => GameObject.Find(name)?.GetComponent<Text>().text;
    var hearts = Enumerable.Range(0, 4).Select(i => GameObject.Find("Heart" + i).GetComponent<Image>()).Where(h => h.enabled);
    Console.WriteLine($"scene {SceneManager.GetActiveScene().name} | player {GameObject.Find("Player")?.transform.position} | "
        + $"{Hud("HP")} rupees {Hud("Rupees")} keys {Hud("Keys")} bombs {Hud("Bombs")} | hearts {string.Join(" ", hearts.Select(h => h.sprite?.name))} | "
        + $"camera {Camera.main.transform.position}");
}
