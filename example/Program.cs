// Starts the game's customization scene and plays it from commands on standard input.
using System;
using UnityEngine;
using VallaTra.Data;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var scene = Scene.Load();
            // One frame after loading steps each coroutine started during Start once, before the
            // first state is printed.
            PlayerLoop.Frame();
            Console.WriteLine("save file: " + SaveData.FilePath);
            Console.WriteLine("commands, one a line: click BUTTON | type TEXT | slide SLIDER VALUE | wait SECONDS");
            Console.WriteLine("buttons: " + string.Join(" ", scene.Buttons.Keys));
            Console.WriteLine("sliders (0 to 100): " + string.Join(" ", Scene.SliderNames));
            Console.WriteLine(scene.State());
            string line;
            // ReadLine returns null at end of input, which ends the program; blank lines are
            // skipped so Run always gets at least one word.
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                try
                {
                    Console.WriteLine(scene.Run(line.Trim()));
                }
                catch (FormatException)
                {
                    Console.WriteLine("not a number in: " + line.Trim());
                }
            }
        }
    }
}
