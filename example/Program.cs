// Starts the host: `dotnet run --project example [tester]`, with one command a line on standard input.
using System;
using System.Linq;

var host = new Host(args.Contains("tester"));
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        var state = host.Do(line);
        if (state != null)
        {
            Console.WriteLine(state);
        }
    }
    catch (Exception e)
    {
        Console.WriteLine($"skipped \"{line}\": {e.Message}");
    }
}
