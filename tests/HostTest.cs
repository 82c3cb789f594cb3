using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared host (no scene, no prefs, no input) with the start's levels
// registered, and reads what the game writes to the console.
public abstract class HostTest
{
    readonly StringWriter _output = new StringWriter();

    protected HostTest()
    {
        Host.Reset();
        Program.Register();
        Console.SetOut(_output);
    }

    protected string Output => _output.ToString();

    protected static void Run(string commands) => Host.Run(new StringReader(commands));

    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
