using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the games service are static, as in one running program: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example host afresh, with no settings saved and nobody signed in, and reads what it prints.
public abstract class Play
{
    private readonly StringWriter printed = new StringWriter();
    private readonly Host host;

    protected Play()
    {
        // The prefs and the signed-in user are static, so they are reset before each new host.
        PlayerPrefs.DeleteAll();
        Social.localUser = new LocalUser();
        // Output is redirected before the host is made, so everything it prints is captured.
        Console.SetOut(printed);
        host = new Host();
    }

    // runs the commands as typed and gives what they printed
    protected string Run(params string[] commands)
    {
        return Printed(() => Array.ForEach(commands, command => host.Run(command)));
    }

    protected string Printed(Action action)
    {
        // The buffer is cleared so each call returns only its own output.
        printed.GetStringBuilder().Clear();
        action();
        return printed.ToString();
    }

    protected string StartGame(string drink)
    {
        return Run("tap button_play", "tap button_ok", "tap difficulty_" + drink);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    protected static void Put(string name, float x, float y)
    {
        GameObject.Find(name).transform.position = new Vector3(x, y, 0);
    }

    /// <summary>
    /// GameController lives on the camera object.
    /// </summary>
    protected static GameController Controller { get { return Get<GameController>("camera"); } }
}
