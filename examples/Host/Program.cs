using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The Unity player's part: registers the scenes and prefabs, loads GameStart, runs frames and
/// delivers a player's actions, one a line (see README).
/// </summary>
public static class Host
{
    public const float kFrame = 1f / 30f;

    public static void Main(string[] args)
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Console.WriteLine(Do(line));
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Registers the scenes and prefabs and loads GameStart, as the player does at launch.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Application.LoadLevel("GameStart");
        Engine.RunFrame(kFrame);
    }

    /// <summary>
    /// Runs one action and returns what it did; every action but frames and show is followed by a
    /// frame, as the player keeps running them.
    /// </summary>
    public static string Do(string action)
    {
        // The rest of the line is kept as typed: a name may start with a space.
        string[] words = action.TrimStart().TrimEnd('\r', '\n').Split(' ', 3);
        string verb = words[0];
        string target = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : null;
        string result;
        switch (verb)
        {
            case "load":
                Application.LoadLevel(target);
                result = "loading " + target;
                break;
            case "open":
                UIStateManager.share.ToState(target);
                result = "opened " + target;
                break;
            case "click":
                // Object names may hold spaces ("Button - Upgrade").
                target = rest == null ? target : target + " " + rest;
                Find(target).SendMessage("OnClick");
                result = "clicked " + target;
                break;
            case "type":
                Find(target).GetComponent<UIInput>().value = rest ?? string.Empty;
                result = target + " = " + rest;
                break;
            case "frames":
                int n = int.Parse(target);
                for (int i = 0; i < n; i++)
                {
                    Engine.RunFrame(kFrame);
                }
                return "ran " + n + " frames";
            case "swipe":
                Swipe(target);
                result = "swiped " + target;
                break;
            case "tap":
                Touch(TouchPhase.Began, Vector2.zero);
                Touch(TouchPhase.Ended, Vector2.zero);
                result = "tapped";
                break;
            case "enter":
            case "exit":
                Find(target).SendMessage(verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit", PlayerCollider());
                result = verb + " " + target;
                break;
            case "drag":
                Find(target).SendMessage("OnDrag", new Vector2(float.Parse(rest), 0f));
                result = "dragged " + target + " by " + rest;
                break;
            case "send":
                string[] message = rest.Split(new[] { ' ' }, 2);
                Find(target).SendMessage(message[0], message.Length > 1 ? message[1] : null);
                result = "sent " + rest + " to " + target;
                break;
            case "show":
                return Show();
            default:
                return "unknown action: " + verb;
        }
        Engine.RunFrame(kFrame);
        return result;
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    static Collider PlayerCollider()
    {
        return PlayerShoot.instance.GetComponentInChildren<Collider>();
    }

    static void Swipe(string dir)
    {
        Vector2 d = dir == "left" ? Vector2.left : dir == "right" ? Vector2.right : dir == "up" ? Vector2.up : Vector2.down;
        Touch(TouchPhase.Began, Vector2.zero);
        Touch(TouchPhase.Moved, d * 100f);
        Touch(TouchPhase.Ended, d * 100f);
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// One frame with a single finger at the screen's centre plus offset.
    /// </summary>
    static void Touch(TouchPhase phase, Vector2 offset)
    {
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Vector2 last = Input.touches.Length > 0 ? Input.touches[0].position : centre;
        Touch t = new Touch();
        t.fingerId = 0;
        t.phase = phase;
        t.position = centre + offset;
        t.deltaPosition = t.position - last;
        Input.touches = new[] { t };
        Engine.RunFrame(kFrame);
        if (phase == TouchPhase.Ended)
        {
            Input.touches = new Touch[0];
        }
    }

    /// <summary>
    /// The loaded scene, the open screen, the active labels, sprites and inputs, and in the level
    /// the player's position and lane.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + Application.loadedLevelName);
        foreach (GameObject root in Engine.Roots.ToList())
        {
            foreach (SceneState state in root.GetComponentsInChildren<SceneState>())
            {
                sb.AppendLine("screen: " + state.name);
            }
            foreach (UIInput input in root.GetComponentsInChildren<UIInput>())
            {
                sb.AppendLine("input " + input.name + ": " + input.value);
            }
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
            {
                sb.AppendLine("label " + label.name + ": " + label.text);
            }
            foreach (UISprite sprite in root.GetComponentsInChildren<UISprite>())
            {
                sb.AppendLine("sprite " + sprite.name + ": " + sprite.spriteName);
            }
        }
        if (PlayerShoot.instance != null)
        {
            sb.AppendLine("player: " + PlayerShoot.instance.transform.position + " lane " + PlayerShoot.instance.CurrentLane);
        }
        return sb.ToString().TrimEnd();
    }
}
