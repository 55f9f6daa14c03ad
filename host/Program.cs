// The start: does the Unity player's part and no more. It builds the scenes (Scenes.cs), loads Intro, and plays
// the typed commands of ../shared/JOBS.md from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Game
    {
        public static void Main()
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null) Run(line);
        }

        public static void Start()
        {
            Scenes.Register();
            Engine.Start("Intro");
        }

        public static void Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            // The name is everything after the command word, inner spaces kept: "show  Main
            // Camera" gives "Main Camera".
            string name = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "click":
                    Scenes.Click(name);
                    break;
                case "press":
                    Engine.Press(Number(words[1]), Number(words[2]));
                    break;
                case "release":
                    Engine.Release();
                    break;
                case "wait":
                    // Seconds are rounded to whole frames of Engine.frameTime. With 0.02 that is
                    // "wait 1" = 50 frames and "wait 0.01" = 0 frames.
                    for (int i = (int)Math.Round(Number(words[1]) / Engine.frameTime); i > 0; i--) Engine.Frame();
                    break;
                case "show":
                    GameObject go = Engine.Find(name);
                    if (go == null) Console.WriteLine(name + " not found");
                    else Show(go, "");
                    break;
                case "prefs":
                    foreach (var pref in Engine.Prefs()) Console.WriteLine(pref.Key + "=" + pref.Value);
                    break;
                default:
                    Console.WriteLine("Unknown command " + words[0]);
                    break;
            }
            // This runs after every command, not only after frames, so a scene load asked for by a
            // click happens before the next command is read.
            Engine.Settle();
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same under every locale.
        /// </summary>
        static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        static void Show(GameObject go, string indent)
        {
            Console.WriteLine($"{indent}{go.name} {(go.activeInHierarchy ? "active" : "inactive")} position {go.transform.position} rotation {go.transform.eulerAngles}");
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text text) Console.WriteLine($"{indent}  Text \"{text.text}\" {text.color}");
                if (c is Slider slider) Console.WriteLine($"{indent}  Slider {slider.value:0.00}");
                if (c is Image image) Console.WriteLine($"{indent}  Image {image.sprite?.name} {image.color}{(image.enabled ? "" : " hidden")}");
                if (c is AudioSource audio) Console.WriteLine($"{indent}  AudioSource {(audio.isPlaying ? "playing" : "stopped")} volume {audio.volume:0.00} pitch {audio.pitch:0.00} one-shots {audio.oneShots}");
            }
            // Children are printed depth first, two more spaces of indent per level.
            for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
