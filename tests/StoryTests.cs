/*
 * Tests the story scripts that put choices in front of a gaze camera. Build wires a scene from a
 * compact spec string, and Pick holds the gaze until the shot lands. The assertions cover stage
 * order, the Status field, the count of RFX1_Target objects, the menu sign and each door tag's
 * build index. The tests tell whether leaving saved the narration time by reading AudioTime from
 * PlayerPrefs against 13 s or 0.5 s.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// A story scene: the gaze camera with the script, its narration and the shot prefab; the buttons
    /// of each stage ("stage/stage", options by comma) in the order of Btn1, Btn2, ..., the later
    /// stages hidden. Each option's GeneralTrigger hides another option of its stage and shows the
    /// next stage. A "*" marks the option to pick (else the first); a "-" leaves its Btn slot empty.
    /// </summary>
    static (MonoBehaviour plot, GameObject[][] stages) Build(Type script, string spec)
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<Animator>();
        Host.Audio(camera, 600);
        var plot = Host.Add(camera, script);
        Host.Set(plot, "Prefab", TitleMenu.Shot());
        int slot = 0;
        // slot advances only for real buttons, and the '*' is stripped from the tag.
        // "對老師笑,*拿出書,-/教十出口" yields Btn1 and Btn2 with slots 0 and 1, a null Btn3, and Btn4 with
        // slot 2.
        var buttons = spec.Replace('/', ',').Split(',').Select(tag => tag == "-" ? null : TitleMenu.Button(tag.TrimStart('*'), slot++)).ToArray();
        for (int i = 0; i < buttons.Length; i++)
        {
            Host.Set(plot, "Btn" + (i + 1), buttons[i]);
            // Only scripts that declare BtnSprites{n} get one; a "-" slot gets an empty array.
            if (script.GetField("BtnSprites" + (i + 1)) != null)
            {
                Host.Set(plot, "BtnSprites" + (i + 1), buttons[i] == null ? new Sprite[0] : TitleMenu.Sprites(buttons[i].tag));
            }
        }
        int end = 0;
        // end advances by each stage's option count, so "宿舍樓/起床,繼續睡/DOOR2,DOOR1" slices buttons
        // 0..1, 1..3 and 3..5; null slots are then dropped.
        var stages = spec.Split('/').Select(stage => buttons[end..(end += stage.Split(',').Length)].Where(b => b != null).ToArray()).ToArray();
        for (int s = 0; s < stages.Length; s++)
        {
            var next = s + 1 < stages.Length ? stages[s + 1] : new GameObject[0];
            foreach (var button in stages[s])
            {
                // Only the first stage starts shown.
                button.SetActive(s == 0);
                var trigger = button.GetComponent<GeneralTrigger>();
                trigger.AudioObject = camera;
                // HideObject1 is null when a stage has a single option; at most three next-stage
                // buttons fit the trigger fields.
                trigger.HideObject1 = stages[s].FirstOrDefault(other => other != button);
                (trigger.TriggerObject1, trigger.TriggerObject2, trigger.TriggerObject3) =
                    (next.ElementAtOrDefault(0), next.ElementAtOrDefault(1), next.ElementAtOrDefault(2));
            }
        }
        return (plot, stages);
    }

    /// <summary>Holds the gaze on the button until the shot has hit it, or a scene loads.</summary>
    static void Pick(MonoBehaviour plot, GameObject button)
    {
        TitleMenu.Look(plot, button);
        // The 400-frame cap ends the hold if the shot never hits.
        for (int frame = 0; frame < 400 && button.activeSelf && Host.Loaded == null; frame++)
        {
            Host.Frames(1);
        }
    }

    /// <summary>
    /// Status is read by reflection under the field name the script declares.
    /// </summary>
    static int Status(MonoBehaviour plot) => Host.Get<int>(plot, "Status");

    [Theory]
    [InlineData(typeof(Plot1), "宿舍樓/起床,繼續睡/DOOR2,DOOR1", 7, true)]
    [InlineData(typeof(Plot1), "宿舍樓/起床,*繼續睡/DOOR2,*DOOR1", 8, true)]
    [InlineData(typeof(Plot3), "教十楼/從後門,*從前門", 5, true)]
    [InlineData(typeof(Plot4), "教八樓/接了過來,*拒絕了她/DOOR3", 11, true)]
    [InlineData(typeof(Plot5), "食堂/*上課,逃課/DOOR1B", 13, true)]
    [InlineData(typeof(Plot6), "教九樓/MM,*好哥們/DOOR2B", 15, true)]
    [InlineData(typeof(Plot7), "足球場/為球隊說話,為社團說話,*買了個瓜/主選單", 0, false)]
    [InlineData(typeof(Plot10), "電容,*電感,電阻/教十出口", 9, true)]
    [InlineData(typeof(Plot10), "對老師笑,*拿出書,-/教十出口", 9, true)]
    public void OptionsOpenInStageOrderUntilTheDoorLoads(Type script, string spec, int buildIndex, bool saves)
    {
        EngineLoop.Reset();
        // AudioTime is preset to 12 s so the resume can be checked and a later save shows as more
        // than 13 s; saves=false cases must leave it at 12.
        PlayerPrefs.SetFloat("AudioTime", 12);
        var (plot, stages) = Build(script, spec);
        Host.Frames(1);
        var narration = plot.GetComponent<AudioSource>();
        Assert.True(narration.isPlaying);
        Assert.InRange(narration.time, 12, 12.1f);
        for (int s = 0; s < stages.Length; s++)
        {
            // The option to pick is the starred one, or else the stage's first.
            var pick = stages[s].FirstOrDefault(b => spec.Contains("*" + b.tag)) ?? stages[s][0];
            Pick(plot, pick);
            if (s + 1 < stages.Length)
            {
                Assert.False(pick.activeSelf);
                // The stage's other option, if any, must be hidden too.
                Assert.False(pick.GetComponent<GeneralTrigger>().HideObject1?.activeSelf ?? false);
                Assert.All(stages[s + 1], next => Assert.True(next.activeSelf));
            }
        }
        Assert.Equal(buildIndex, Host.Loaded);
        Assert.Equal(saves, PlayerPrefs.GetFloat("AudioTime") > 13);
    }

    [Theory]
    [InlineData(typeof(Plot2), 100, 38)]
    [InlineData(typeof(PlotVideo), 200, 0)]
    public void OneChoiceHeldFiresAtBtn1(Type script, int hold, int buildIndex)
    {
        EngineLoop.Reset();
        // With hold 100 for Plot2, Status stays 0 through 101 frames after the glances and turns 1
        // on the 102nd; PlotVideo needs 202 frames.
        var (plot, stages) = Build(script, script == typeof(Plot2) ? "DOOR2TO1" : "BACKHOME");
        Host.Glances(plot, stages[0][0]);
        Host.Frames(hold + 1);
        Assert.Equal(0, Status(plot));
        Host.Frames(1);
        Assert.Equal(1, Status(plot));
        Host.Frames(120);
        Assert.Equal(buildIndex, Host.Loaded);
    }

    [Fact]
    public void LaterOptionsWaitForTheirStageAndAPickLocksItsStage()
    {
        EngineLoop.Reset();
        var (plot, stages) = Build(typeof(Plot1), "宿舍樓/起床,繼續睡/DOOR2,DOOR1");
        Host.Frames(1);
        // A later-stage door forced visible must not fire, spawn a shot or change Status.
        stages[2][0].SetActive(true);
        TitleMenu.Look(plot, stages[2][0]);
        Host.Frames(200);
        Assert.Equal(0, Status(plot));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<RFX1_Target>());
        Pick(plot, stages[0][0]);
        Pick(plot, stages[1][0]);
        Assert.Equal(2, Status(plot));
        // The sibling of a picked option, shown again, must not fire: Status stays 2 and exactly
        // one RFX1_Target exists.
        stages[1][1].SetActive(true);
        TitleMenu.Look(plot, stages[1][1]);
        Host.Frames(200);
        Assert.Equal(2, Status(plot));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<RFX1_Target>());
        Assert.Null(Host.Loaded);
    }

    [Theory]
    [InlineData(typeof(Plot1), "宿舍樓/起床,繼續睡/DOOR2,DOOR1", 0)]
    [InlineData(typeof(Plot2), "DOOR2TO1", 0)]
    [InlineData(typeof(Plot3), "教十楼/從後門,從前門", 0)]
    [InlineData(typeof(Plot4), "教八樓/接了過來,拒絕了她/DOOR3", 0)]
    [InlineData(typeof(Plot5), "食堂/上課,逃課/DOOR1B", 0)]
    [InlineData(typeof(Plot6), "教九樓/MM,好哥們/DOOR2B", 0)]
    [InlineData(typeof(Plot10), "電容,電感,電阻/教十出口", 0)]
    [InlineData(typeof(Plot7), "足球場/為球隊說話,為社團說話,買了個瓜/DOOR", null)]
    public void MenuSignHeldLoadsTheTitleAtAnyStage(Type script, string spec, int? buildIndex)
    {
        EngineLoop.Reset();
        var (plot, _) = Build(script, spec);
        var sign = Host.Box("主選單", new Vector3(0, 5, 10));
        Host.Frames(1);
        // Status is forced to 3 to show that the sign works at any stage; Plot7 is expected to
        // load nothing.
        Host.Set(plot, "Status", 3);
        Host.Glances(plot, sign);
        Host.Frames(101);
        Assert.Null(Host.Loaded);
        Host.Frames(1);
        Assert.Equal(buildIndex, Host.Loaded);
    }

    [Theory]
    [InlineData("DOOR1", 8, true)]
    [InlineData("DOOR1B", 13, true)]
    [InlineData("DOOR2", 7, true)]
    [InlineData("DOOR2B", 15, true)]
    [InlineData("DOOR2TO1", 38, true)]
    [InlineData("DOOR3", 11, true)]
    [InlineData("從後門", 6, true)]
    [InlineData("從前門", 5, true)]
    [InlineData("教十出口", 9, false)]
    [InlineData("BACKHOME", 0, false)]
    [InlineData("主選單", 0, false)]
    public void ShotAtADoorLoadsItsScene(string tag, int buildIndex, bool saves)
    {
        EngineLoop.Reset();
        var narration = Host.Audio(new GameObject("Narration"), 600);
        narration.Play();
        var door = TitleMenu.Button(tag, 0);
        door.GetComponent<GeneralTrigger>().AudioObject = narration.gameObject;
        // 30 frames of narration come first, so a saved AudioTime exceeds 0.5 s (31 frames are
        // about 0.52 s), while the default -1 marks no save.
        Host.Frames(30);
        Host.Box("Player", door.transform.position);
        Host.Frames(1);
        Assert.Null(Host.Loaded);
        Host.Box("Shot", door.transform.position);
        Host.Frames(1);
        Assert.Equal(buildIndex, Host.Loaded);
        Assert.Equal(saves, PlayerPrefs.GetFloat("AudioTime", -1) > 0.5f);
    }
}
