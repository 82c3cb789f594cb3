// Level 1, the game, built in code: the table, the balls, the cameras and the cue, the HUD prefabs
// and the achievement popups that the game scripts look up, hold or run on.
using UnityEngine;

/// <summary>
/// Builds the game level's scene in code: a 24 by 12 cloth with six trigger pockets, the cue ball
/// with fifteen balls racked opposite it, an overhead camera and twelve hidden achievement popups.
/// Templates for the place marker, the HUD texts and the HUD buttons are made in the scene, then
/// taken out with Host.Prefab before the scripts on CamPos store them. The main camera and the cue
/// hang under CamPos, and the popups array ends up in that camera's AchievementsManager.
/// </summary>
public static class GameLevel
{
    /// <summary>
    /// English and Russian are parallel arrays: popup i reads index i of both, so each must keep
    /// twelve titles in popup order.
    /// </summary>
    static readonly string[] English =
    {
        "First stroke", "10 strokes", "100 strokes", "First win", "10 wins", "100 wins",
        "First loss", "10 losses", "100 losses", "First ball in a pocket", "50 balls in pockets", "100 balls in pockets"
    };

    static readonly string[] Russian =
    {
        "Первый удар", "10 ударов", "100 ударов", "Первая победа", "10 побед", "100 побед",
        "Первое поражение", "10 поражений", "100 поражений", "Первый шар в лузе", "50 шаров в лузах", "100 шаров в лузах"
    };

    public static void Build()
    {
        // The cloth is 24 by 12 with its top at y 0; the pockets sit at its corners and the middles of its long sides.
        var cloth = new GameObject("Cloth") { tag = "Grid" };
        cloth.transform.position = new Vector3(0, -0.5f, 0);
        cloth.AddComponent<BoxCollider>().size = new Vector3(24, 1, 12);
        for (int i = 0; i < 6; i++)
        {
            var pocket = new GameObject("Pocket " + (i + 1));
            // x = -12 + 12 * (i % 3) gives -12, 0 or 12, and z is -6 for i below 3, else 6; for
            // example i = 4 gives (0, 0, 6), the middle of the far long side.
            pocket.transform.position = new Vector3(-12 + 12 * (i % 3), 0, i < 3 ? -6 : 6);
            pocket.AddComponent<BoxCollider>().isTrigger = true;
            pocket.AddComponent<GetBallsShit>();
        }

        var spot = new Vector3(-6, 0.3f, 0);
        Ball("Ball Main", "MainBall", spot);
        // Rows 0 to 4 hold 1 to 5 balls, numbered 1 to 15. Balls in a row are 0.6 apart (one
        // diameter) and centred on z 0, so row 2 gives z -0.6, 0 and 0.6. Rows step 0.52 in x,
        // about 0.6 × cos 30°, so each ball nests between two balls of the row before.
        for (int row = 0, number = 1; row < 5; row++)
            for (int i = 0; i <= row; i++, number++)
                Ball("Ball " + number, "Ball", new Vector3(6 + row * 0.52f, 0.3f, (i - row / 2f) * 0.6f));
        new GameObject("MarkerForPlaceTarget").transform.position = new Vector3(spot.x, 0, spot.z);

        var tableCamera = new GameObject("TableCamera");
        tableCamera.transform.position = new Vector3(0, 20, 0);
        tableCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        tableCamera.AddComponent<Camera>();

        var popups = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            popups[i] = new GameObject("Achievement " + (i + 1));
            var text = popups[i].AddComponent<GUIText>();
            text.anchor = TextAnchor.MiddleCenter;
            // The popups stack 20 pixels apart, from y 100 for the first to y 320 for the twelfth.
            text.pixelOffset = new Vector2(Screen.width / 2, 100 + 20 * i);
            Program.Label(popups[i], "Achievement: " + English[i], "Достижение: " + Russian[i]);
            popups[i].SetActive(false);
        }

        // PlaceTarget, GUITextObject and GUITextureObject are built in the scene, then Host.Prefab
        // takes them out below. After that they remain only as templates in the CameraController
        // and Interface fields.
        var placeTarget = new GameObject("PlaceTarget");
        var graphics = Program.Child(placeTarget, "Graphics", new Vector3(0, 0.3f, 0));
        graphics.AddComponent<Light>();
        graphics.AddComponent<Renderer>();
        var textObject = new GameObject("GUITextObject");
        textObject.AddComponent<GUIText>();
        var textureObject = new GameObject("GUITextureObject");
        textureObject.AddComponent<GUITexture>();

        // CamPos follows the cue ball; the camera behind and above it looks at the ball, and the cue
        // in front of the camera aims along its right axis.
        var camPos = new GameObject("CamPos");
        camPos.transform.position = spot;
        // A 90° turn about y points CamPos's forward along +x, from the cue ball at x -6 toward
        // the rack.
        camPos.transform.rotation = Quaternion.Euler(0, 90, 0);
        camPos.AddComponent<CameraController>().PlaceTarget = Host.Prefab(placeTarget);
        var hud = camPos.AddComponent<Interface>();
        hud.GUITextObject = Host.Prefab(textObject);
        hud.GUITextureObject = Host.Prefab(textureObject);
        hud.GUIButtonMenuObject = GameButton("Button Menu", 0, "Menu", "Меню");
        hud.GUIButtonReplayObject = GameButton("Button Replay", 1, "Replay", "Заново");
        hud.ScoreBG = Program.Art("ScoreBG");
        hud.MoveTexture = Program.Art("MoveTexture");
        hud.ForceBG = Program.Art("ForceBG");
        hud.ForceFG = Program.Art("ForceFG");
        hud.WinBG = Program.Art("WinBG");
        camPos.AddComponent<MouseLook>();
        camPos.AddComponent<AudioSource>();

        // Local (0, 1, -3) under that turn puts the camera 3 behind and 1 above the ball, at world
        // (-9, 1.3, 0).
        var mainCamera = Program.Child(camPos, "Main Camera", new Vector3(0, 1, -3));
        var cue = Program.Child(mainCamera, "Cue", new Vector3(0, 0, 2.4f));
        cue.transform.localRotation = Quaternion.Euler(0, -90, 0);
        Program.Child(cue, "Position", Vector3.zero);
        var camera = Program.Child(mainCamera, "Camera", Vector3.zero);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AchievementsManager>().AchievementsPopup = popups;
    }

    /// <summary>
    /// The 0.3 radius matches the 0.3 height the callers pass, so balls start resting on the cloth
    /// top at y 0. Each ball gets its own AudioSource and its own new Impact clip.
    /// </summary>
    static void Ball(string name, string tag, Vector3 position)
    {
        var ball = new GameObject(name) { tag = tag };
        ball.transform.position = position;
        ball.AddComponent<SphereCollider>().radius = 0.3f;
        ball.AddComponent<Rigidbody>().drag = 2;
        ball.AddComponent<AudioSource>();
        ball.AddComponent<OtherBall>().Impact = new AudioClip { name = "Impact" };
    }

    static GameObject GameButton(string name, int type, string english, string russian)
    {
        var button = Program.Button(name, english, russian, true);
        button.GetComponent<GUITexture>().texture = Program.Art("Button");
        button.AddComponent<GameButtons>().Type = type;
        return Host.Prefab(button);
    }
}
