// Level 0, the menu, built in code: the objects that the menu scripts look up, hold or run on.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene in code: five main buttons shown and tagged Menu, hidden Back, name and
/// Save buttons, the logo, a hidden developers picture, hidden player-name labels and fields, a
/// gallery of twelve achievement textures, a black fade and a spinning ball. The MenuButtons
/// scripts differ only by their Type, SubType and tag. The shown flag sets which button textures
/// and texts start visible.
/// </summary>
public static class MenuLevel
{
    public static void Build()
    {
        string[] english = { "Play with the computer", "Two players", "Developers", "Settings", "Exit" };
        string[] russian = { "Играть с компьютером", "Два игрока", "Разработчики", "Настройки", "Выход" };
        // The three arrays are indexed by type, so index 4 makes Button Exit with type 4 and its
        // two labels.
        string[] names = { "Button With Computer", "Button Two Players", "Button Developers", "Button Settings", "Button Exit" };
        for (int type = 0; type < 5; type++)
            MenuButton(names[type], type, 0, english[type], russian[type], true).tag = "Menu";
        // Back and Save and back share type 6 and differ by SubType 0 and 1. The two name buttons
        // take type -1, with SubType 0 or 1 for the player.
        MenuButton("Button Back", 6, 0, "Back", "Назад", false);
        MenuButton("Button Player 1", -1, 0, "Player 1 name", "Имя игрока 1", false).tag = "Settings";
        MenuButton("Button Player 2", -1, 1, "Player 2 name", "Имя игрока 2", false).tag = "Settings";
        MenuButton("Button Save and Back", 6, 1, "Save and back", "Сохранить и назад", false);

        Picture("Developers", 11).enabled = false;
        Picture("Logo", 10);

        for (int player = 1; player <= 2; player++)
        {
            var label = new GameObject("Player" + player + "NameString");
            label.AddComponent<GUIText>().enabled = false;
            Program.Label(label, "Player " + player + " name:", "Имя игрока " + player + ":");
            // Of each pair, only the label gets Base = true; the field starts with the text Player
            // 1 or Player 2 and stays hidden.
            label.AddComponent<SetPlayerName>().Base = true;

            var field = new GameObject("Player " + player + " Name");
            var text = field.AddComponent<GUIText>();
            text.text = "Player " + player;
            text.enabled = false;
            field.AddComponent<SetPlayerName>();
            field.AddComponent<AudioSource>();
        }

        var gallery = new GameObject("Achievements").AddComponent<AchievementsGallery>();
        gallery.Achievements = new Texture2D[12];
        for (int i = 0; i < 12; i++)
            gallery.Achievements[i] = Program.Art("Achievement " + (i + 1));
        gallery.ClosedAchiviements = Program.Art("Closed");
        // Status starts as twelve zeros, one per texture above.
        gallery.AchiviementsStatus = new int[12];

        var fade = new GameObject("Fade");
        fade.AddComponent<Image>().color = Color.black;
        fade.AddComponent<Fade>();
        new GameObject("Spinning Ball").AddComponent<Rotator>();
    }

    static GameObject MenuButton(string name, int type, int subType, string english, string russian, bool shown)
    {
        var button = Program.Button(name, english, russian, shown);
        var script = button.AddComponent<MenuButtons>();
        script.Type = type;
        script.SubType = subType;
        var hover = button.AddComponent<ButtonHover>();
        hover.Normal = Program.Art("Button");
        hover.Hover = Program.Art("Button Hover");
        button.AddComponent<AudioSource>();
        return button;
    }

    static GUITexture Picture(string name, int type)
    {
        var picture = new GameObject(name);
        picture.AddComponent<MenuButtons>().Type = type;
        var texture = picture.AddComponent<GUITexture>();
        texture.texture = Program.Art(name);
        return texture;
    }
}
