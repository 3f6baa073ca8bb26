using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the scripts. Builds scene 0, then reads one command a line
/// until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start("playerprefs.txt");
        Console.WriteLine("Commands: tap NAME, drag NAME TARGET, key Escape, wait SECONDS, look, quit");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Host.Run(line));
        }
    }
}
