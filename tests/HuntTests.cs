/*
 * Tests a gaze-driven hunt: a Collector on the camera is pointed at tagged boxes with
 * TitleMenu.Look, frames run through Host, and the assertions check when a find counts, what the
 * Board shows, when the Door appears and what the door and menu signs do. Build makes a fresh
 * scene after each EngineLoop.Reset. The first test then builds a second scene in the same run, to
 * check that the board saved in PlayerPrefs is read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests
{
    /// <summary>The hunt scene: the gaze camera first, then the Board, the door and two targets.</summary>
    static (Collector hunt, UpdateBoard board) Build(int slots)
    {
        var hunt = new GameObject("Camera").AddComponent<Collector>();
        var board = new GameObject("Board").AddComponent<UpdateBoard>();
        // 33 boxes and markers match bBuilding's 33 entries; the tests expect the 行政樓 target at
        // index 6.
        board.Box = Enumerable.Range(0, 33).Select(i => new GameObject("Box" + i)).ToArray();
        board.Marker = Enumerable.Range(0, 33).Select(i => new GameObject("Marker" + i)).ToArray();
        hunt.Aim = new GameObject("Aim");
        hunt.Aim.AddComponent<SpriteRenderer>();
        hunt.AimSprites = TitleMenu.Sprites("aim");
        // The first test builds 2 slots and expects the Door to show once FoundNo reaches 2.
        hunt.Btn = Enumerable.Range(0, slots).Select(i => new GameObject("Btn" + i)).ToArray();
        hunt.Door = Host.Box("DOOR1", new Vector3(0, 0, -10));
        hunt.Door.SetActive(false);
        hunt.bBuilding = new bool[33];
        hunt.Board = board.gameObject;
        Host.Box("行政樓", new Vector3(0, 0, 10));
        Host.Box("主選單", new Vector3(10, 0, 0));
        return (hunt, board);
    }

    /// <summary>
    /// First throws if no object carries the tag.
    /// </summary>
    static GameObject Find(string tag) => Object.FindObjectsOfType<GameObject>().First(o => o.tag == tag);

    [Fact]
    public void HeldBuildingIsMarkedAndTheDoorSavesTheBoard()
    {
        EngineLoop.Reset();
        var (hunt, board) = Build(2);
        TitleMenu.Look(hunt, Find("行政樓"));
        // 101 frames at 1/60 s do not yet count the find; the 102nd frame does.
        Host.Frames(101);
        Assert.Equal(0, hunt.FoundNo);
        Host.Frames(1);
        Assert.False(hunt.Btn[0].activeSelf);
        Assert.True(hunt.bBuilding[6]);
        Assert.False(board.Box[6].activeSelf);
        Assert.True(board.Marker[6].activeSelf);
        Assert.Equal(1, hunt.FoundNo);
        // Another 204 frames on the same building add nothing, so a found building is not counted
        // twice.
        Host.Frames(204);
        Assert.Equal(1, hunt.FoundNo);
        Assert.False(hunt.Door.activeSelf);
        TitleMenu.Look(hunt, Host.Box("校醫院", new Vector3(-10, 0, 0)));
        Host.Frames(102);
        Assert.Equal(2, hunt.FoundNo);
        Assert.True(hunt.Door.activeSelf);

        // B0 is preset to 1 so the door's save can be seen writing it back as 0 while B6 becomes
        // 1.
        PlayerPrefs.SetInt("B0", 1);
        TitleMenu.Look(hunt, hunt.Door);
        Host.Frames(102);
        Assert.Equal(1, Host.Loaded);
        Assert.Equal(1, PlayerPrefs.GetInt("B6"));
        Assert.Equal(0, PlayerPrefs.GetInt("B0", -1));

        (hunt, board) = Build(1);
        // One frame in the rebuilt scene is enough for the saved board to be restored; Marker 0
        // stays hidden because B0 was saved as 0.
        Host.Frames(1);
        Assert.True(hunt.bBuilding[6]);
        Assert.True(board.Marker[6].activeSelf);
        Assert.False(board.Box[6].activeSelf);
        Assert.False(board.Marker[0].activeSelf);
    }

    [Fact]
    public void AimMissesNullSlotsDoorAndMenuFollowTheirRules()
    {
        EngineLoop.Reset();
        var (hunt, _) = Build(2);
        // With slot 0 null, the first find must not fail and must leave Btn[1] shown.
        hunt.Btn[0] = null;
        var aim = hunt.Aim.GetComponent<SpriteRenderer>();
        TitleMenu.Look(hunt, Find("行政樓"));
        Host.Frames(60);
        // The aim shows sprite 1 while on a target and sprite 0 ten frames after looking away.
        Assert.Same(hunt.AimSprites[1], aim.sprite);
        TitleMenu.Look(hunt, null);
        Host.Frames(10);
        Assert.Same(hunt.AimSprites[0], aim.sprite);
        // The glances break the gaze twice, so the final hold starts from zero and still needs 102
        // frames.
        Host.Glances(hunt, Find("行政樓"));
        Host.Frames(101);
        Assert.Equal(0, hunt.FoundNo);
        Host.Frames(1);
        Assert.Equal(1, hunt.FoundNo);
        Assert.True(hunt.Btn[1].activeSelf);
        Assert.False(hunt.Door.activeSelf);

        // Holding on 主選單 quits instead of loading a scene.
        TitleMenu.Look(hunt, Find("主選單"));
        Host.Frames(102);
        Assert.True(EngineLoop.QuitRequested);
        Assert.Null(Host.Loaded);
    }
}
