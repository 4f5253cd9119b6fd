// The start: registers the scenes, opens the title screen and reads one command a line from
// standard input until it ends or the game quits. An optional argument names the folder for the
// player's data (PlayerPrefs, high scores, usr.llf and the user's sounds and card backs).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) Application.persistentDataPath = args[0];
        var host = new Host(Console.Out);
        host.Start();
        Console.WriteLine("Commands: show, click NAME, select NAME INDEX, toggle NAME, tap N, drag DX DY, wait SECONDS, quit");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
    }
}
