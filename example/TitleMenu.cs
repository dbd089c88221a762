using System.Linq;
using UnityEngine;

/// <summary>
/// The title menu scene as it holds its objects: the gaze camera with PlotMenu, five option buttons
/// with GeneralTrigger, and the shot prefab that PlotMenu fires.
/// </summary>
public static class TitleMenu
{
    public static readonly string[] Options = { "BTN1", "BTN2", "BTN3", "離開", "關於" };

    public static PlotMenu Build()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Animator>();
        var menu = camera.AddComponent<PlotMenu>();
        menu.Prefab = Shot();
        var buttons = Options.Select((option, i) => Button(option, i)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            buttons[i].AddComponent<Animator>();
        }
        (menu.Btn1, menu.Btn2, menu.Btn3, menu.Btn4, menu.Btn5) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
        menu.BtnSprites1 = Sprites(Options[0]);
        menu.BtnSprites2 = Sprites(Options[1]);
        menu.BtnSprites3 = Sprites(Options[2]);
        menu.BtnSprites4 = Sprites(Options[3]);
        return menu;
    }

    /// <summary>The shot prefab: an asset on layer 8, which the gaze ray passes.</summary>
    public static GameObject Shot()
    {
        var shot = EngineLoop.Asset(new GameObject("Shot") { tag = "Shot", layer = 8 });
        shot.AddComponent<RFX1_Target>();
        shot.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        return shot;
    }

    /// <summary>An option button, the slot-th in a row 10 units ahead of the camera.</summary>
    public static GameObject Button(string tag, int slot)
    {
        var button = new GameObject(tag) { tag = tag };
        button.transform.position = new Vector3(2 * slot - 4, 0, 10);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<BoxCollider>().isTrigger = true;
        button.AddComponent<GeneralTrigger>();
        return button;
    }

    public static Sprite[] Sprites(string option) =>
        new[] { new Sprite { name = option + " normal" }, new Sprite { name = option + " highlight" } };

    /// <summary>Turns the gaze to the option with that tag, or away from the menu when there is none.</summary>
    public static void Gaze(PlotMenu menu, string option) =>
        Look(menu, new[] { menu.Btn1, menu.Btn2, menu.Btn3, menu.Btn4, menu.Btn5 }.FirstOrDefault(b => b.tag == option));

    /// <summary>Turns the eye to the target, or to look back at nothing when there is none.</summary>
    public static void Look(Component eye, GameObject target)
    {
        var direction = target != null ? target.transform.position - eye.transform.position : new Vector3(0, 0, -1);
        eye.transform.rotation = Quaternion.LookRotation(direction);
    }

    /// <summary>Runs frames at 60 a second until a scene loads, the app quits or the time is up.</summary>
    public static void Run(float seconds)
    {
        while (Time.time < seconds && EngineLoop.LoadedScenes.Count == 0 && !EngineLoop.QuitRequested)
        {
            EngineLoop.RunFrame(1f / 60);
        }
    }
}
