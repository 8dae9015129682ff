using System;

// The game's start: loads build index 0 and reads commands, one a line, from standard input.
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Host.Start());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Host.Run(line));
        }
    }
}
