using System;

/// <summary>
/// Starts the game on the menu scene and plays the commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int dataIndex = Array.IndexOf(args, "--data");
        Host.Start(dataIndex >= 0 && dataIndex + 1 < args.Length ? args[dataIndex + 1] : null);
        var host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = host.Execute(line);
            if (output == null)
                break;
            if (output.Length > 0)
                Console.WriteLine(output);
        }
    }
}
