using System;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine and plays it from commands typed one a line, until quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Commands.Start();
        Console.WriteLine(Commands.Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            string answer = Commands.Run(line);
            if (answer.Length > 0)
                Console.WriteLine(answer);
        }
        Engine.Quit();
        Console.WriteLine("saved");
    }
}
