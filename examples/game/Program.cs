using System;

/// <summary>
/// The start: `dotnet run --project examples/game -- --seed N`, then one command a line on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seed = Environment.TickCount;
        int at = Array.IndexOf(args, "--seed");
        if (at >= 0 && at + 1 < args.Length) seed = int.Parse(args[at + 1]);
        Console.WriteLine("seed {0}; commands: start, up, down, left, right, vent, fill, thrust, cancel, item NAME, tap X Y, hold X Y, escape, gameover, wait N, show, air", seed);
        var host = new Host(seed);
        Console.Write(host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(host.Do(line.Trim()));
        }
    }
}
