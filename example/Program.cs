using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: it loads the menu, plays one line of standard input a frame
/// and, at the end of the input or on quit, prints what is live.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
        foreach (Transform live in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Image image = live.GetComponent<Image>();
            string shown = image == null ? "" : " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " " + image.color;
            Console.WriteLine(live.gameObject.name + " " + live.gameObject.tag + " " + live.position + shown);
        }
    }

    /// <summary>
    /// One line of input: the buttons and keys held, Axis=value, click=Method for a menu button, and
    /// a last *N that plays it for N frames. '#' starts a comment; a line of only a comment plays
    /// nothing.
    /// </summary>
    public static void Play(string line)
    {
        int comment = line.IndexOf('#');
        if (comment >= 0 && line.Substring(0, comment).Trim().Length == 0)
        {
            return;
        }
        List<string> held = new List<string>();
        Dictionary<string, float> axes = new Dictionary<string, float>();
        string click = null;
        int frames = 1;
        foreach (string token in (comment >= 0 ? line.Substring(0, comment) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pair = token.Split('=');
            if (token.StartsWith("*"))
            {
                frames = int.Parse(token.Substring(1));
            }
            else if (pair.Length == 2 && pair[0] == "click")
            {
                click = pair[1];
            }
            else if (pair.Length == 2)
            {
                axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            }
            else
            {
                held.Add(token);
            }
        }
        Input.Set(held, axes);
        if (click != null)
        {
            // As the button's click would: the public method of the scene's MenuCode.
            typeof(MenuCode).GetMethod(click).Invoke(UnityEngine.Object.FindObjectOfType<MenuCode>(), null);
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Engine.Step();
        }
    }
}
