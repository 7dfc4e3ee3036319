// Tests play the start as a player would, one at a time, with the engine's state reset before each.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected PlayTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Runs the typed commands and returns what they printed.</summary>
    protected string Play(params string[] commands) => Printed(() => { foreach (string command in commands) Host.Command(command); });

    protected string Printed(Action act)
    {
        int from = output.GetStringBuilder().Length;
        act();
        return output.ToString().Substring(from);
    }

    /// <summary>Boots, waits until the menu is up and returns all that was printed.</summary>
    protected string ToMenu(bool news = false)
    {
        Host.Boot(news);
        Play("wait 6");
        return output.ToString();
    }

    protected static Transform Find(string name) => Engine.Find(name).transform;
}
