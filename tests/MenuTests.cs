/*
 * These tests check the menu level: button layout, the credits and settings panels, editing player
 * names, quitting, localization, hover, achievements and the opening fade. Each test loads level
 * 0, drives it with Host commands, and reads GUITexture and GUIText state, PlayerPrefs, console
 * sound lines or the drawn GUI listing. The helpers reach a button's image on the named object and
 * its label on that object's child named Text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 0, the menu, as the start builds it.
public class MenuTests : HostTest
{
    static bool Shown(string name) => GameObject.Find(name).GetComponent<GUITexture>().enabled;

    static GUIText Label(string name) => GameObject.Find(name).transform.FindChild("Text").GetComponent<GUIText>();

    static bool LabelShown(string name) => Label(name).enabled;

    static string Field(string name) => Get<GUIText>(name).text;

    [Fact]
    public void MenuButtonsLayOutTheirSlotsLabelsLogoAndCredits()
    {
        Host.LoadLevel(0);
        // One short wait lets the menu lay out its buttons before their insets are read.
        Run("wait 0.02");

        Assert.Equal(new Rect(285, 420, 230, 50), Get<GUITexture>("Button With Computer").pixelInset);
        Assert.Equal(new Rect(285, 180, 230, 50), Get<GUITexture>("Button Exit").pixelInset);
        var label = Label("Button Exit");
        // The label is centred on its button: 285 + 230 / 2 = 400 and 180 + 50 / 2 = 205.
        Assert.Equal(new Vector2(400, 205), label.pixelOffset);
        Assert.Equal("Exit", label.text);
        // The Settings panel's name buttons reuse the main menu's slots, so Player 1 sits where
        // With Computer does.
        Assert.Equal(new Rect(285, 420, 230, 50), Get<GUITexture>("Button Player 1").pixelInset);
        Assert.Equal(new Rect(285, 360, 230, 50), Get<GUITexture>("Button Player 2").pixelInset);
        Assert.Equal(new Rect(80, 450, 640, 100), Get<GUITexture>("Logo").pixelInset);
        Assert.Equal(new Rect(200, 100, 400, 400), Get<GUITexture>("Developers").pixelInset);
    }

    [Fact]
    public void CreditsHideTheMenuAndBackBringsItBack()
    {
        Host.LoadLevel(0);
        // No wait is needed here, because the click's effect on the panels is checked immediately.
        Run("click Button Developers");

        Assert.False(Shown("Button Settings") || LabelShown("Button Settings"));
        Assert.True(Shown("Developers") && Shown("Button Back") && LabelShown("Button Back"));

        Run("click Button Back");
        Assert.True(Shown("Button Settings") && LabelShown("Button Settings"));
        Assert.False(Shown("Developers") || Shown("Button Back"));
    }

    [Fact]
    public void SettingsEditAndStoreThePlayerNames()
    {
        Host.LoadLevel(0);
        Run("click Button Settings");
        Assert.True(Shown("Button Player 1") && Shown("Button Player 2") && Shown("Button Back"));
        Assert.False(Shown("Button Exit"));

        Run("click Button Player 1");
        Assert.True(Get<GUIText>("Player1NameString").enabled && Get<GUIText>("Player 1 Name").enabled);
        Assert.True(Shown("Button Save and Back"));
        Assert.False(Shown("Button Player 1") || Shown("Button Back") || Get<GUIText>("Player 2 Name").enabled);

        // Half a second of Backspace removes five of the eight characters of "Player 1"; a further
        // second clears the rest before "Ann" is typed.
        Run("hold Backspace 0.5");
        Assert.Equal("Pla", Field("Player 1 Name"));
        Run("hold Backspace 1\ntype A\ntype nn");
        Assert.Equal("Ann", Field("Player 1 Name"));

        Run("click Button Save and Back");
        Assert.Equal("Ann", PlayerPrefs.GetString("Player1Name"));
        // Saving also stores the untouched second name with its default.
        Assert.Equal("Player 2", PlayerPrefs.GetString("Player2Name"));
        Assert.True(Shown("Button Player 1") && Shown("Button Back"));
        Assert.False(Shown("Button Save and Back") || Get<GUIText>("Player 1 Name").enabled);

        Host.LoadLevel(0);
        Run("wait 0.02");
        Assert.Equal("Ann", Field("Player 1 Name"));
    }

    [Fact]
    public void NameFieldTakesNoLetterPastTenAndBackspaceStopsAtEmpty()
    {
        Host.LoadLevel(0);
        // Return adds no character, and "Player 2" plus "ab" already makes ten characters, so the
        // typed "c" is dropped.
        Run("click Button Settings\nclick Button Player 2\nkey Return\ntype ab\ntype c");
        Assert.Equal("Player 2ab", Field("Player 2 Name"));

        Run("hold Backspace 2");
        // Sounds are counted once the field is emptied; more Backspace must add none.
        int sounds = Output.Split('\n').Count(l => l.StartsWith("sound: Player 2 Name"));
        Run("hold Backspace 0.5");
        Assert.Equal("", Field("Player 2 Name"));
        Assert.Equal(sounds, Output.Split('\n').Count(l => l.StartsWith("sound: Player 2 Name")));

        // Of twelve letters typed into the empty field, only the first ten are kept.
        Run("type abcdefghijkl");
        Assert.Equal("abcdefghij", Field("Player 2 Name"));
    }

    [Fact]
    public void ExitQuitsAndTheStartEnds()
    {
        // Program.Main reads its commands from standard input; after Exit the host is quitting,
        // and the Settings click that follows leaves the name buttons hidden.
        System.Console.SetIn(new StringReader("wait 0.02\nclick Button Exit\nclick Button Settings\n"));
        Program.Main();

        Assert.True(Host.Quitting);
        Assert.False(Shown("Button Player 1"));
    }

    [Fact]
    public void LocalizationPicksTheLanguageAndSwapsOnlyGivenTextures()
    {
        PlayerPrefs.SetInt("Language", 1);
        Host.LoadLevel(0);
        // Localization swaps only a texture it is given: Logo gets the Russian one, while
        // Developers, given none, keeps its own.
        GameObject.Find("Logo").AddComponent<Localization>().RussianTexture = new Texture2D { name = "Логотип" };
        GameObject.Find("Developers").AddComponent<Localization>();
        Run("wait 0.02");
        Assert.Equal("Выход", Label("Button Exit").text);
        Assert.Equal("Логотип", Get<GUITexture>("Logo").texture.name);
        Assert.Equal("Developers", Get<GUITexture>("Developers").texture.name);

        PlayerPrefs.SetInt("Language", 0);
        Host.LoadLevel(0);
        GameObject.Find("Logo").AddComponent<Localization>().RussianTexture = new Texture2D { name = "Логотип" };
        Run("wait 0.02");
        Assert.Equal("Exit", Label("Button Exit").text);
        Assert.Equal("Logo", Get<GUITexture>("Logo").texture.name);
    }

    [Fact]
    public void HoverShowsTheHoverTextureAndPlaysTheSound()
    {
        Host.LoadLevel(0);
        // Hovering swaps in the hover texture and plays the button's sound; moving to another
        // button restores the first one's texture.
        Run("wait 0.02\nhover Button Settings");
        Assert.Equal("Button Hover", Get<GUITexture>("Button Settings").texture.name);
        Assert.Contains("sound: Button Settings", Output);

        Run("hover Button Exit");
        Assert.Equal("Button", Get<GUITexture>("Button Settings").texture.name);
        Assert.Equal("Button Hover", Get<GUITexture>("Button Exit").texture.name);
    }

    [Fact]
    public void AchievementsPanelOpensTheEarnedPlaces()
    {
        PlayerPrefs.SetInt("Ach2", 1);
        PlayerPrefs.SetInt("Ach12", 1);
        Host.LoadLevel(0);
        Run("wait 0.02");

        string listing = Host.Listing();
        Assert.Contains("box \"Achievements: \" at (530, 120, 280, 350)", listing);
        Assert.Contains("draw Closed at (550, 150, 64, 64)", listing);
        Assert.Contains("draw Achievement 2 at (630, 150, 64, 64)", listing);
        // Slots step 80 pixels from x 550 and run down to y 390; the two earned achievements leave
        // 10 of the 12 slots closed.
        Assert.Contains("draw Achievement 12 at (710, 390, 64, 64)", listing);
        Assert.Equal(10, listing.Split('\n').Count(l => l.StartsWith("draw Closed")));
    }

    [Fact]
    public void FadeClearsTheBlackImageOverSixSecondsAndRotatorSpins()
    {
        Host.LoadLevel(0);
        Run("wait 3");
        // After three of the six seconds the fade is at half alpha, while the spinning ball has
        // turned 7.5 degrees.
        Assert.Equal(0.5f, Get<Image>("Fade").color.a, 2);
        Assert.NotEqual(Vector3.zero, GameObject.Find("Fade").transform.position);
        Assert.Equal(7.5f, GameObject.Find("Spinning Ball").transform.localEulerAngles.y, 2);
        Assert.Equal(70, Application.targetFrameRate);

        Run("wait 3");
        Assert.Equal(0f, Get<Image>("Fade").color.a, 2);
    }
}
