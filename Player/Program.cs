using System;

/// <summary>
/// The start: `dotnet run --project Player [-- SCENE]`, then commands on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Boot(args.Length > 0 ? args[0] : null);
        Host.Run(Console.In);
    }
}
