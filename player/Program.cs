// The host's part: plays Unity's role for the game on the engine stand-in, reading typed commands.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.PersistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "soccer-game");
        Player.Start();
        Player.Wait(0.5f);
        Console.WriteLine("Commands: click <path>, key <KeyCode>, swipe x1 y1 x2 y2 [seconds], wait <seconds>, show, quit");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            Console.Write(Player.Command(line));
        }
    }
}
