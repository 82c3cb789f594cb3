// The start: registers the two levels with the engine stand-in, ties PlayerPrefs to
// playerprefs.txt, loads the menu and runs the typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Register();
        Host.PrefsFile("playerprefs.txt");
        Host.LoadLevel(0);
        Host.Run(Console.In);
    }

    public static void Register()
    {
        Host.Register(0, MenuLevel.Build);
        Host.Register(1, GameLevel.Build);
    }

    // Art is a blank placeholder: a texture with a name.
    internal static Texture2D Art(string name) => new Texture2D { name = name };

    internal static void Label(GameObject gameObject, string english, string russian)
    {
        var localization = gameObject.AddComponent<Localization>();
        localization.EnglishText = english;
        localization.RussianText = russian;
    }

    internal static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        child.transform.localRotation = Quaternion.identity;
        return child;
    }

    // A button: its GUITexture, and a child "Text" with a centred, localized GUIText.
    internal static GameObject Button(string name, string english, string russian, bool shown)
    {
        var button = new GameObject(name);
        button.AddComponent<GUITexture>().enabled = shown;
        var text = Child(button, "Text", Vector3.zero).AddComponent<GUIText>();
        text.anchor = TextAnchor.MiddleCenter;
        text.enabled = shown;
        Label(text.gameObject, english, russian);
        return button;
    }
}
