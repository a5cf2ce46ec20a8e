// The start: loads the intro at the screen size given and runs it from typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// With exactly two arguments, width then height in pixels, the screen is sized before level 0
// loads, so the intro's camera is fitted to it; int.Parse throws on anything that is not a whole
// number.
if (args.Length == 2)
{
    Screen.width = int.Parse(args[0]);
    Screen.height = int.Parse(args[1]);
}
Scenes.Load(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Runs of spaces count as one, and an empty line gives the command "", which falls through to
    // unknown.
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = word.Length > 0 ? word[0] : "";
    if (command == "frames" && word.Length == 2 && int.TryParse(word[1], out int frames))
        for (int i = 0; i < frames; i++) Scenes.Frame();
    else if (command == "click" && word.Length == 3 && float.TryParse(word[1], out float x) && float.TryParse(word[2], out float y))
    {
        // The engine clears the click after each frame, so exactly one frame runs here to let
        // PlayerManager see it.
        Input.Click(new Vector3(x, y, 0));
        Scenes.Frame();
    }
    else if (command == "key" && word.Length == 2 && Enum.TryParse(word[1], out KeyCode key))
    {
        Input.Press(key);
        Scenes.Frame();
    }
    else if (command == "button" && word.Length == 2 && GameObject.Find("Button" + word[1])?.GetComponent<Button>() is Button button)
    {
        button.onClick();
        Scenes.Frame();
    }
    else
    {
        Console.WriteLine("unknown: " + line);
        // An unknown line prints no state.
        continue;
    }
    Console.WriteLine(Show());
}

// One line of what the screen shows.
static string Show()
{
    if (Application.loadedLevel == 0)
    {
        Rect r = Camera.main.rect;
        return $"level 0 camera {r.x}, {r.y}, {r.width}, {r.height}";
    }
    if (Application.loadedLevel == 2)
        return $"level 2 score {GameObject.Find("CurrentScore").GetComponent<Text>().text} best {GameObject.Find("BestScore").GetComponent<Text>().text}";
    Transform gui = GameObject.Find("GUI").transform;
    ComboManager combo = GameObject.Find("Combo").GetComponent<ComboManager>();
    // Lives of the walls still standing, in the order their objects were made.
    string walls = string.Join(" ", GameObject.FindGameObjectsWithTag("WALL").Select(w => w.GetComponent<WallManager>().iLife));
    return $"level 1 life {GameObject.Find("Player").GetComponent<PlayerManager>().GetHouseLife()}"
        + $" sprite {gui.Find("PyramideLife").GetComponent<Image>().sprite.name} fill {gui.Find("CercleBlanc").GetComponent<Image>().fillAmount}"
        + $" score {PlayerPrefs.GetInt("CurrentScore")} combo {combo.ComboState} x{combo.ComboStateMultiplier}"
        + $" enemies {GameObject.FindGameObjectsWithTag("ENEMY").Length} walls {walls}"
        + $" eaten {GameObject.Find("Croco").GetComponent<IA_Croco>().iPyramideEaten} pause {gui.GetComponent<GUIManager>().GetPause()}";
}
