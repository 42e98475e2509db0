/*
 * Plays the engine's part from standard input. It installs both scene builders, loads scene 0,
 * runs two frames and prints the screen. Then it reads one command a line until input ends or the
 * app quits. Run turns each command's words into engine or input calls, and Print shows every
 * active Text and Slider after each command.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part: loads scene 0 of the build list, then runs typed commands, one a line,
// and prints the screen after each.
Scenes.Install();
SceneManager.LoadScene(0);
// LoadScene only sets a pending index. The first frame builds and awakens the scene at its end,
// and the second calls Start and then Update, so the first print shows started scripts.
Engine.Frame();
Engine.Frame();
Print();
string line;
// Stops when Application.Quit has set Quitting, or when ReadLine gives null at the end of input.
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries lets repeated spaces pass; a blank line gives zero words and is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    try
    {
        Console.WriteLine(Run(words));
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        // A missing argument throws IndexOutOfRangeException, and a bad number or an unknown verb
        // throws FormatException. Any other exception still ends the program.
        Console.WriteLine("unknown command: " + line);
    }
    if (!Engine.Quitting)
    {
        Print();
    }
}

static string Run(string[] words)
{
    // The invariant culture makes "0.5" parse with a dot on any machine locale.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words[0])
    {
        case "click":
            // Click returns how many enabled, active scripts had a public parameterless method of
            // that name; zero means the click reached nothing.
            if (Engine.Click(words[1]) == 0)
            {
                return "nothing has " + words[1];
            }
            // The press happens within a frame; the next shows what it started.
            Engine.Frame();
            Engine.Frame();
            return "clicked " + words[1];
        case "wait":
            // Run rounds seconds times 60, so "wait 0.5" steps 30 frames.
            Engine.Run(Number(1));
            return "waited " + words[1] + " s";
        case "tilt":
            Input.acceleration = new Vector3(Number(1), Number(2), Number(3));
            return "tilted";
        case "look":
            return Scenes.Look(words[1]) ? "looking at " + words[1] : "no live " + words[1] + " to look at";
        case "hold":
        case "release":
            // A held button counts as down from the next frame on, so GetButtonDown is true in
            // that one frame only.
            Input.SetButton(words[1], words[0] == "hold");
            return words[0] + " " + words[1];
        case "axis":
            Input.SetAxis(words[1], Number(2));
            return "axis " + words[1];
        case "slider":
            // The first active slider with that name, in creation order.
            Slider slider = Engine.All<Slider>().Find(s => s.name == words[1]);
            if (slider == null)
            {
                return "no slider " + words[1];
            }
            slider.value = Number(2);
            return "slider " + words[1];
    }
    throw new FormatException();
}

static void Print()
{
    // Texts first, then sliders, each in creation order; the colour shows as r,g,b,a.
    foreach (Text t in Engine.All<Text>())
    {
        Console.WriteLine($"{t.name}: {t.text} ({t.color.r},{t.color.g},{t.color.b},{t.color.a})");
    }
    foreach (Slider s in Engine.All<Slider>())
    {
        Console.WriteLine($"{s.name}: {s.value}");
    }
    Console.WriteLine();
}
