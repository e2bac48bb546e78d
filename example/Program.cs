using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene, then reads one command a line until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while((line = Console.ReadLine()) != null)
            Run(line, Console.Out);
    }

    // axis NAME V, press KEY, click NAME, run N or show; anything else gets one line of error.
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if(command == "axis" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            Engine.SetAxis(words[1], value);
        else if(command == "press" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
            Engine.Press(key);
        else if(command == "click" && words.Length == 2)
        {
            // The mouse clicks where the object is drawn; nothing happens when it is out of view.
            GameObject target = GameObject.Find(words[1]);
            if(target != null && Engine.InView(target.transform.position))
                Engine.Click(target.transform.position);
        }
        else if(command == "run" && words.Length == 2 && int.TryParse(words[1], out int frames))
            for(int i = 0; i < frames; i++)
                Engine.Frame();
        else if(command == "show" && words.Length == 1)
            output.Write(Engine.Show());
        else
            output.WriteLine("error: unknown line: " + line);
    }
}
