// The example host: does the Unity player's part for the game's scripts. It registers the scene builder,
// loads "menu" first and runs frames at the engine's fixed step from commands, one a line:
//   tap NAME          the mouse pressed on the UI object NAME in one frame and released in the next
//   hold NAME N       a touch on NAME held for N frames, then let go
//   key up|down|left|right N    the arrow key held for N frames
//   tilt X Y N        the device tilted (acceleration X, Y) for N frames
//   wait N            N frames with no input
//   print NAME        each object by that name: its place, rotation and what it shows
//   quit              ends it, as the end of the input does
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Host
{
    private static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
    };

    public Host()
    {
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load("menu");
    }

    // runs one command; false where it ends the program
    public bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "tap": Press(words[1], 1, false); break;
                case "hold": Press(words[1], int.Parse(words[2]), true); break;
                case "key": Key(Keys[words[1]], int.Parse(words[2])); break;
                case "tilt": Tilt(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), int.Parse(words[3])); break;
                case "wait": Frames(int.Parse(words[1])); break;
                case "print": Print(words[1]); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException)
        {
            Console.WriteLine("usage: tap NAME, hold NAME N, key up|down|left|right N, tilt X Y N, wait N, print NAME, quit");
        }
        return true;
    }

    // the mouse (tap) or a touch (hold) on NAME's place on screen for the frames, let go in the next one
    private void Press(string name, int frames, bool touch)
    {
        var ui = GameObject.Find("ui_camera").GetComponent<Camera>();
        var target = GameObject.Find(name);
        var at = target == null ? new Vector3(-1, -1, 0) : ui.WorldToScreenPoint(target.transform.position);
        if (at.x < 0 || at.y < 0 || at.x > ui.pixelWidth || at.y > ui.pixelHeight)
        {
            Console.WriteLine(name + " is not on screen");
            return;
        }
        Input.mousePosition = at;
        for (var frame = 0; frame <= frames; frame++)
        {
            var phase = frame == 0 ? TouchPhase.Began : frame < frames ? TouchPhase.Stationary : TouchPhase.Ended;
            Input.touches.AddRange(touch ? new[] { new Touch { phase = phase, position = at } } : new Touch[0]);
            Input.mouseHeld = !touch && frame < frames;
            Engine.Frame();
            Input.touches.Clear();
        }
    }

    private void Key(KeyCode key, int frames)
    {
        Input.keys.Add(key);
        Frames(frames);
        Input.keys.Remove(key);
    }

    private void Tilt(Vector3 acceleration, int frames)
    {
        Input.acceleration = acceleration;
        Frames(frames);
        Input.acceleration = Vector3.zero;
    }

    private void Frames(int frames)
    {
        for (var frame = 0; frame < frames; frame++)
        {
            Engine.Frame();
        }
    }

    private void Print(string name)
    {
        var found = Engine.objects.Where(obj => obj.name == name).ToList();
        if (found.Count == 0)
        {
            Console.WriteLine("no object " + name);
        }
        foreach (var obj in found)
        {
            var line = name + " at " + obj.transform.position + " rotation " + obj.transform.rotation;
            var text = obj.GetComponent<TextMesh>();
            var sprite = obj.GetComponent<SpriteRenderer>();
            var sound = obj.GetComponent<AudioSource>();
            line += text == null ? "" : " text \"" + text.text + "\"";
            line += sprite == null ? "" : " sprite " + sprite.sprite?.name + " enabled " + sprite.enabled + " colour " + sprite.color;
            line += sound == null ? "" : " volume " + sound.volume;
            Console.WriteLine(line);
        }
    }
}
