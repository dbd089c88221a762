/*
 * Drives game scripts through the stub engine under xUnit: each test first resets EngineLoop's
 * static state, builds the objects a script reads, advances time through Host's Frames and Until
 * calls and asserts on what the script changed. GuideTests covers the fairy animation scripts
 * through a shared Fairy builder, and the laser dot of BuildingFind; SignAndAnimationTests covers
 * the building sign, tap-sped animations, eye speed, the countdown text and XR tracking. Because
 * the stub defers Awake and Start to the next frame, tests run at least one frame before acting on
 * a script's setup.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    /// <summary>
    /// Builds the fairy under test: an object named Fairy with an Animation and the script, plus
    /// one new GameObject for each public TriggerObject field from 1 to 4 that the script declares;
    /// GetField returning null lets one builder serve scripts with different sets of those fields.
    /// </summary>
    static MonoBehaviour Fairy(Type script)
    {
        var fairy = new GameObject("Fairy");
        fairy.AddComponent<Animation>();
        var behaviour = Host.Add(fairy, script);
        for (int i = 1; i <= 4; i++)
        {
            if (script.GetField("TriggerObject" + i) != null)
            {
                Host.Set(behaviour, "TriggerObject" + i, new GameObject("Trigger" + i));
            }
        }
        return behaviour;
    }

    /// <summary>Each checkpoint: second|clip playing|clip not playing|triggers shown|triggers hidden.</summary>
    [Theory]
    [InlineData(typeof(FairyAni1), "21|run||3|124", "23|fly inplace|run|124|3")]
    [InlineData(typeof(FairyAni2), "11|fly inplace||34|12", "13|fly forward|fly inplace|1|2", "21|fly inplace|fly forward|12|")]
    [InlineData(typeof(FairyAni3), "6|fly inplace||12|", "8|fly forward|fly inplace|1|2", "13|fly inplace|fly forward|1|2")]
    public void FairyPlaysItsSequenceOnce(Type script, params string[] checkpoints)
    {
        EngineLoop.Reset();
        var fairy = Fairy(script);
        var animation = fairy.GetComponent<Animation>();
        // Checkpoints run in order on one clock, so each sees what the earlier seconds left; for
        // "21|run||3|124" the test goes to second 21, expects run playing, checks no clip as
        // stopped, and expects TriggerObject3 active and TriggerObject1, 2 and 4 inactive.
        foreach (var checkpoint in checkpoints)
        {
            var part = checkpoint.Split('|');
            Host.Until(float.Parse(part[0]));
            Assert.True(animation.IsPlaying(part[1]));
            // An empty field skips this check. The stub Animation still reports a replaced clip as
            // playing for 0.3 s after the CrossFade, so the check holds only once that fade has
            // run out.
            Assert.False(part[2] != "" && animation.IsPlaying(part[2]));
            // Each character of the field is one trigger number, joined to "TriggerObject" to name
            // the field read back.
            foreach (var shown in part[3])
            {
                Assert.True(Host.Get<GameObject>(fairy, "TriggerObject" + shown).activeSelf);
            }
            foreach (var hidden in part[4])
            {
                Assert.False(Host.Get<GameObject>(fairy, "TriggerObject" + hidden).activeSelf);
            }
        }
    }

    [Theory]
    [InlineData(typeof(FairyAni2))]
    [InlineData(typeof(FairyAni3))]
    public void ActiveObject1ShowsTriggerObject1(Type script)
    {
        EngineLoop.Reset();
        var fairy = Fairy(script);
        var trigger = Host.Get<GameObject>(fairy, "TriggerObject1");
        // One frame lets the script's Awake and Start run; hiding the trigger after that means
        // only the ActiveObject1 call can make it active again.
        Host.Frames(1);
        trigger.SetActive(false);
        Host.Call(fairy, "ActiveObject1");
        Assert.True(trigger.activeSelf);
    }

    [Fact]
    public void LaserDotSitsOnTheCameraRayThroughTheAim()
    {
        EngineLoop.Reset();
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(10, 2, 0);
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;
        var finder = new GameObject("Finder").AddComponent<BuildingFind>();
        finder.cam = camera;
        finder.Aim = new GameObject("Aim");
        finder.Aim.transform.position = new Vector3(400, 300, 0);
        finder.LaserDot = new GameObject("LaserDot");
        Host.Frames(1);
        var dot = finder.LaserDot.transform.position;
        // The aim at (400, 300) is the centre of the 800 by 600 screen, so under the identity
        // rotation the camera ray leaves (10, 2, 0) straight along +z; (10, 2, 30) is 30 units
        // along it.
        Assert.Equal((10f, 2f, 30f), (dot.x, dot.y, dot.z));
    }
}

public class SignAndAnimationTests
{
    [Theory]
    [InlineData(typeof(ObjectDetect), "Hospital", "Build_Hospital")]
    [InlineData(typeof(ObjectDetect3), "BuildingA", "Build_A")]
    public void SignShowsTheBuildingThatEntersAndTheCampusOnExit(Type script, string tag, string sprite)
    {
        EngineLoop.Reset();
        var detector = Host.Add(Host.Box("Player", new Vector3(0, 0, 0), true), script);
        var sign = new GameObject("BuildingName").AddComponent<UnityEngine.UI.Image>();
        Host.Set(detector, "BuildingName", sign.gameObject);
        // Each public Sprite field gets a sprite named after the field, so the sign's sprite name
        // shows which field the script chose, as the Build_ and BeijingCampus names asserted
        // below.
        foreach (var field in script.GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            field.SetValue(detector, new Sprite { name = field.Name });
        }
        // This first frame wakes and starts the detector before any building exists, so the
        // building's overlap is new in the next frame's physics step and reads as an enter.
        Host.Frames(1);
        Host.Box(tag, new Vector3(0.5f, 0, 0));
        Host.Frames(1);
        Assert.Equal(sprite, sign.sprite.name);
        var lake = Host.Box("Lake", new Vector3(-0.5f, 0, 0));
        Host.Frames(1);
        Assert.Equal(sprite, sign.sprite.name);
        // The lake's exit, with the building box still in place, is expected on its own to bring
        // back the campus sprite.
        lake.transform.position = new Vector3(-5, 0, 0);
        Host.Frames(1);
        Assert.Equal("BeijingCampus", sign.sprite.name);
    }

    [Theory]
    [InlineData(typeof(AniSpeed3), 7)]
    [InlineData(typeof(AniSpeed4), 9)]
    [InlineData(typeof(AniSpeed5), 11)]
    [InlineData(typeof(AniSpeed6), 13)]
    [InlineData(typeof(AniSpeed7), 15)]
    [InlineData(typeof(AniSpeed8), 17)]
    [InlineData(typeof(AniSpeed9), 19)]
    public void TapsSpeedTheAnimationThatLoadsItsSceneOncePlayed(Type script, int buildIndex)
    {
        EngineLoop.Reset();
        var owner = new GameObject("Picture");
        var animator = owner.AddComponent<Animator>();
        animator.stateLength = 2;
        Host.Add(owner, script);
        Input.Press("Fire1");
        Host.Frames(1);
        // Precision 4 compares the floats to four decimal places. The two expectations differ by
        // 0.3 − 2 × 0.023, across the frames after the up press.
        Assert.Equal(1.2f - 0.023f, animator.speed, 4);
        Input.Press("up");
        Host.Frames(2);
        Assert.Equal(1.5f - 3 * 0.023f, animator.speed, 4);
        // Fire1 is tapped every 30 frames until a build index loads, capped at 10 s; until then
        // the state's normalizedTime, which the stub Animator raises by deltaTime × speed / 2 per
        // frame here, must stay under 1.
        while (Host.Loaded == null && Time.time < 10)
        {
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);
            Input.Press("Fire1");
            Host.Frames(30);
        }
        Assert.Equal(buildIndex, Host.Loaded);
    }

    [Fact]
    public void EyeSpeedFollowsTheRiseSinceStart()
    {
        EngineLoop.Reset();
        var eye = new GameObject("Eye");
        var animator = eye.AddComponent<Animator>();
        eye.AddComponent<EyeSpeed>();
        eye.transform.position = new Vector3(0, 1, 0);
        Host.Frames(1);
        // The object rises 10 units between the two frames, and that rise is expected to give
        // speed 2.
        eye.transform.position = new Vector3(0, 11, 0);
        Host.Frames(1);
        Assert.Equal(2, animator.speed);
    }

    [Fact]
    public void CountdownTicksEachSecondAndStopsAtTimeUp()
    {
        EngineLoop.Reset();
        var countdown = new GameObject("Countdown").AddComponent<Reciprocal>();
        countdown.time_UI = new GameObject("Text").AddComponent<UnityEngine.UI.Text>();
        // Each check falls 0.05 s past a whole second so the tick due at that second has run; the
        // check at 33 s shows the text stays put after time up.
        Host.Until(1.05f);
        Assert.Equal("29", countdown.time_UI.text);
        Host.Until(29.05f);
        Assert.Equal("1", countdown.time_UI.text);
        Host.Until(30.05f);
        Assert.Equal("time\nup", countdown.time_UI.text);
        Host.Until(33);
        Assert.Equal("time\nup", countdown.time_UI.text);
    }

    [Fact]
    public void HeadTrackingTurnsXROn()
    {
        EngineLoop.Reset();
        new GameObject("Rig").AddComponent<NegateTracking>();
        Host.Frames(1);
        // EngineLoop.Reset set XRSettings.enabled to false, so true here comes from the script's
        // first frame.
        Assert.True(UnityEngine.XR.XRSettings.enabled);
    }
}
