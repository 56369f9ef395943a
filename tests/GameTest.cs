using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, as the engine is, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the game through the host, with its own prefs file, as `dotnet run --project example` does.
public abstract class GameTest : IDisposable
{
    protected readonly string Prefs = Path.GetTempFileName();
    protected readonly Host Game = new Host();

    protected GameTest() => Game.Boot(Prefs);

    public void Dispose() => File.Delete(Prefs);

    protected static PlayerMovement Runner => GameObject.Find("Player").GetComponent<PlayerMovement>();
    protected static T Sdk<T>() => GameObject.Find("SDKManeger").GetComponent<T>();
    protected static bool Active(string name) => GameObject.Find(name) != null;
    protected static GameObject Find(string name) => GameObject.Find(name);

    protected string Do(params string[] commands)
    {
        string answer = null;
        foreach (string command in commands) answer = Game.Do(command);
        return answer;
    }
}
