using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one global state, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is one launch of the game: prefs of its own, kept apart from a player's, and the
// console captured; the launch quits at the end.
public abstract class Launch : IDisposable
{
    static readonly string Prefs = Path.GetTempFileName();

    protected StringWriter output = new StringWriter();

    protected Launch()
    {
        PlayerPrefs.file = Prefs;
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    // Starts the example as `dotnet run --project example -- ARGS` does, then runs the commands
    protected string Start(string args, params string[] commands)
    {
        Example.Start(args.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        return Do(commands);
    }

    // Runs the commands as if typed; returns what was printed since the last call
    protected string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Example.Command(command);
        }
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    public void Dispose()
    {
        Engine.Quit();
    }
}
