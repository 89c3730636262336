// The host's part: starts the game at a scene (GameEntrance when none is given) and plays the
// commands typed on standard input, one a line, until the input ends.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Commands.Start(args.Length > 0 ? args[0] : "GameEntrance");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Do(line);
        }
    }
}
