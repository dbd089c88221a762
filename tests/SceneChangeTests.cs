/*
 * Tests the small scene-changing scripts. Each case resets EngineLoop, adds the script under test
 * by its Type through Host.Add, drives frames or clock time, and checks Host.Loaded or
 * EngineLoop.QuitRequested. The cases cover a direct call, trigger contacts from Shot- and
 * Player-tagged boxes, timers, clip sequences, a video end and narration time saved in
 * PlayerPrefs. The Type parameters let one test body check several look-alike scripts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class SceneChangeTests
{
    [Theory]
    [InlineData(typeof(Startpage))]
    [InlineData(typeof(StartPage))]
    public void TitlePageJumpsToScene1(Type script)
    {
        EngineLoop.Reset();
        // A frame runs both before and after the call, and the load is expected only after the
        // second one.
        var page = Host.Add(new GameObject("Title"), script);
        Host.Frames(1);
        Host.Call(page, "JumpToNext");
        Host.Frames(1);
        Assert.Equal(1, Host.Loaded);
    }

    /// <summary>The fields' objects start the other way round from how the hit leaves them.</summary>
    [Theory]
    [InlineData(typeof(Trigger), "S1", "self", null)]
    [InlineData(typeof(TriggerS1A), "S1A Door2", "S1", null)]
    [InlineData(typeof(TriggerS1B), "S1B Door1", "S1", null)]
    [InlineData(typeof(TriggerDoor1), "", "", 3)]
    [InlineData(typeof(TriggerDoor2), "", "", 1)]
    [InlineData(typeof(TriggerBackHome), "", "", 3)]
    public void ShotHitActsAndOtherCollidersDoNot(Type script, string shown, string hidden, int? buildIndex)
    {
        EngineLoop.Reset();
        var target = Host.Box("Option", new Vector3(0, 0, 10), true);
        var behaviour = Host.Add(target, script);
        // One object is made per public field, named after it, and "self" stands for the trigger's
        // own object. Objects listed in shown start inactive. For Trigger, S1 starts hidden and
        // self shown, and the Shot hit must swap them. An empty spec splits to one empty name that
        // matches nothing, so every object stays active.
        var objects = script.GetFields().ToDictionary(f => f.Name, f => new GameObject(f.Name));
        objects["self"] = target;
        foreach (var (name, gameObject) in objects)
        {
            // GetField returns null for "self" when the script has no such field, so the ?. skips
            // it.
            script.GetField(name)?.SetValue(behaviour, gameObject);
            gameObject.SetActive(!shown.Split(' ').Contains(name));
        }
        Host.Frames(1);
        // Contact from a Player box must change nothing and load nothing.
        Host.Box("Player", target.transform.position);
        Host.Frames(1);
        Assert.All(objects, o => Assert.Equal(!shown.Split(' ').Contains(o.Key), o.Value.activeSelf));
        Assert.Null(Host.Loaded);
        // Only a Shot box at the same spot triggers the swap and the load.
        Host.Box("Shot", target.transform.position);
        Host.Frames(1);
        Assert.All(objects, o => Assert.Equal(!hidden.Split(' ').Contains(o.Key), o.Value.activeSelf));
        Assert.Equal(buildIndex, Host.Loaded);
    }

    [Theory]
    [InlineData(typeof(LoadScene01), 0)]
    [InlineData(typeof(LoadScene02), 1)]
    public void PlayerWalkingInLoadsTheScene(Type script, int buildIndex)
    {
        EngineLoop.Reset();
        // This case is the reverse: a Shot inside the area loads nothing, and a Player does.
        Host.Add(Host.Box("Area", new Vector3(0, 0, 0), true), script);
        Host.Frames(1);
        Host.Box("Shot", new Vector3(0.5f, 0, 0));
        Host.Frames(1);
        Assert.Null(Host.Loaded);
        Host.Box("Player", new Vector3(0.5f, 0, 0));
        Host.Frames(1);
        Assert.Equal(buildIndex, Host.Loaded);
    }

    [Theory]
    [InlineData(typeof(Timerevent01), 30, 2)]
    [InlineData(typeof(Timerevent03), 30, 4)]
    [InlineData(typeof(Timerevent05), 30, 6)]
    [InlineData(typeof(Timerevent07), 30, 8)]
    [InlineData(typeof(Timerevent09), 30, 10)]
    [InlineData(typeof(Timerevent11), 30, 12)]
    [InlineData(typeof(Timerevent13), 30, 14)]
    [InlineData(typeof(Timerevent15), 30, 16)]
    [InlineData(typeof(Timerevent17), 30, 18)]
    [InlineData(typeof(Timerevent19), 30, 20)]
    [InlineData(typeof(From3To1), 4.5f, 4)]
    public void TimerLoadsItsSceneWhenTheTimeIsUp(Type script, float seconds, int buildIndex)
    {
        // Until brackets the deadline by 0.1 s. For example, From3To1 must not load at 4.4 s and
        // must have loaded scene 4 by 4.6 s.
        EngineLoop.Reset();
        Host.Add(new GameObject("Timer"), script);
        Host.Until(seconds - 0.1f);
        Assert.Null(Host.Loaded);
        Host.Until(seconds + 0.1f);
        Assert.Equal(buildIndex, Host.Loaded);
    }

    /// <summary>The source's own clip lasts 1 s, the n-th clip field n + 1 s.</summary>
    [Theory]
    [InlineData(typeof(TimerEvent), "Au02 Au03 Au04", 1)]
    [InlineData(typeof(TimerEvent2), "", 2)]
    [InlineData(typeof(TimerEvent3), "Au302 Au303 Au304 Au305 Au306 Au307 Au308 Au309 Au310", null)]
    public void NarrationPlaysItsClipsBackToBackThenMovesOn(Type script, string clipFields, int? buildIndex)
    {
        // For TimerEvent the clips last 1, 2, 3 and 4 s. They are checked at their midpoints, 0.5,
        // 2, 4.5 and 8 s, and the sequence ends at 10 s, so scene 1 must load by 10.1 s.
        EngineLoop.Reset();
        var owner = new GameObject("Narrator");
        var audio = Host.Audio(owner, 1);
        var behaviour = Host.Add(owner, script);
        var clips = clipFields.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select((field, n) => new AudioClip { name = field, length = n + 2 }).ToList();
        clips.ForEach(clip => Host.Set(behaviour, clip.name, clip));
        // The source's own clip is inserted first, because it is expected to play before any field
        // clip.
        clips.Insert(0, audio.clip);
        float start = 0;
        foreach (var clip in clips)
        {
            Host.Until(start + clip.length / 2);
            Assert.Same(clip, audio.clip);
            Assert.True(audio.isPlaying);
            start += clip.length;
        }
        Assert.Null(Host.Loaded);
        Assert.False(EngineLoop.QuitRequested);
        Host.Until(start + 0.1f);
        Assert.Equal(buildIndex, Host.Loaded);
        // A null build index means the sequence is expected to quit instead of loading.
        Assert.Equal(buildIndex == null, EngineLoop.QuitRequested);
    }

    [Fact]
    public void VideoEndLoadsTheTitle()
    {
        EngineLoop.Reset();
        var screen = new GameObject("Screen");
        // The 3 s clip must not load anything by 2.9 s, and exactly scene 0 must load by 3.1 s.
        screen.AddComponent<VideoPlayer>().clip = new VideoClip { length = 3.0 };
        screen.AddComponent<VideoTimeEvent>();
        Host.Until(2.9f);
        Assert.Null(Host.Loaded);
        Host.Until(3.1f);
        Assert.Equal(new[] { 0 }, EngineLoop.LoadedScenes);
    }

    [Theory]
    [InlineData(typeof(PathToN), "BJAudioTime", 7f)]
    [InlineData(typeof(From3To2), "AudioTime", 7f)]
    [InlineData(typeof(From3To2), "AudioTime", null)]
    public void NarrationResumesAtTheSavedTimeAndSavesItOnLeaving(Type script, string key, float? saved)
    {
        EngineLoop.Reset();
        // The null case leaves the key unset, so playback is expected to start at 0.
        if (saved != null)
        {
            PlayerPrefs.SetFloat(key, saved.Value);
        }
        var owner = new GameObject("Narrator");
        var audio = Host.Audio(owner, 600);
        var behaviour = Host.Add(owner, script);
        Host.Frames(1);
        Assert.True(audio.isPlaying);
        Assert.InRange(audio.time, saved ?? 0, (saved ?? 0) + 0.1f);
        Host.Frames(60);
        // After 60 frames of play, GoToScene must store the current audio.time under the key at
        // once; the load shows only after the next frame.
        Host.Call(behaviour, "GoToScene", 5);
        Assert.Equal(audio.time, PlayerPrefs.GetFloat(key));
        Host.Frames(1);
        Assert.Equal(5, Host.Loaded);
    }

    [Fact]
    public void BJHelpSavesTheNarrationTimeAndHelpJustLoads()
    {
        EngineLoop.Reset();
        var owner = new GameObject("Guide");
        var audio = Host.Audio(owner, 600);
        var help = owner.AddComponent<BJHelp>();
        Host.Frames(1);
        // The time is moved to 9 s so the saved BJAudioTime can be told apart from playback time.
        audio.time = 9;
        help.GoToScene(3);
        Host.Frames(1);
        Assert.Equal(9, PlayerPrefs.GetFloat("BJAudioTime"));
        Assert.Equal(3, Host.Loaded);
        // Help is checked only for its load; LoadedScenes keeps both loads in order.
        new GameObject("Guide").AddComponent<Help>().GoToScene(6);
        Host.Frames(1);
        Assert.Equal(new[] { 3, 6 }, EngineLoop.LoadedScenes);
    }
}
