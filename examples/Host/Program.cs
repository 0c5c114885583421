using System;

/// <summary>
/// The console host. Usage: Host [--seed N]; then one command a line on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int index = Array.IndexOf(args, "--seed");
        int? seed = index >= 0 && index + 1 < args.Length ? int.Parse(args[index + 1]) : (int?)null;
        GameHost.Launch("PlayerPrefs.txt", seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!GameHost.Run(line))
            {
                break;
            }
        }
    }
}
