/*
 * Runs the game from the console. It registers the scenes, loads Start, then loops until
 * EngineHost.Quit, stepping one frame and sleeping one frame time on each pass. A background
 * thread reads standard input into a concurrent queue, so the frame loop never waits for typing.
 * Each typed line is split into words and applied as a touch, a slider change or a quit.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: loads the first scene and runs frames in real time; typed lines stand in for touches.
/// </summary>
static class Program
{
    const string Help = "tap <path or name> | press <x> <y> | move <x> <y> | release | slide <path> <0..1> | quit  (screen 1080x1920, origin bottom left)";

    static void Main()
    {
        EngineHost.Output = Console.Out;
        EngineHost.Log = Console.Error;
        Scenes.Register();
        SceneManager.LoadScene("Start");
        var lines = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            // ReadLine returns null when input ends, and the queued quit then ends the frame loop
            // even if no quit was typed.
            for (string line; (line = Console.ReadLine()) != null;) lines.Enqueue(line);
            lines.Enqueue("quit");
        }) { IsBackground = true }.Start();
        while (!EngineHost.Quit)
        {
            // At most one queued line is applied per frame, so lines typed quickly are spread over
            // the following frames.
            if (lines.TryDequeue(out var line)) Touch(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            EngineHost.Step();
            Thread.Sleep(TimeSpan.FromSeconds(EngineHost.FrameTime));
        }
    }

    /// <summary>
    /// One typed line, applied between two frames.
    /// </summary>
    static void Touch(string[] a)
    {
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        try
        {
            switch (a.Length > 0 ? a[0] : "")
            {
                case "tap": EngineHost.Tap(a[1]); break;
                case "press": EngineHost.Press(new Vector2(F(1), F(2))); break;
                case "move": EngineHost.Move(new Vector2(F(1), F(2))); break;
                case "release": EngineHost.Release(); break;
                case "slide": Slider(a[1]).value = F(2); break;
                case "quit": EngineHost.Quit = true; break;
                default: Console.Error.WriteLine(Help); break;
            }
        }
        catch (Exception e) when (e is InvalidOperationException or IndexOutOfRangeException or FormatException)
        {
            Console.Error.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Throws unless the path finds an object that is active in the hierarchy and has an
    /// interactable Slider. Touch turns that exception into a printed message.
    /// </summary>
    static Slider Slider(string path) => EngineHost.Find(path) is { activeInHierarchy: true } go && go.GetComponent<Slider>() is { interactable: true } s
        ? s : throw new InvalidOperationException("Nothing to slide at " + path);
}
