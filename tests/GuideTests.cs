using System;
using UnityEngine;
using Xunit;

public class GuideTests
{
    static MonoBehaviour Fairy(Type script)
    {
        var fairy = new GameObject("Fairy");
        fairy.AddComponent<Animation>();
        var behaviour = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(fairy, null);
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
        foreach (var checkpoint in checkpoints)
        {
            var part = checkpoint.Split('|');
            Host.Until(float.Parse(part[0]));
            Assert.True(animation.IsPlaying(part[1]));
            Assert.False(part[2] != "" && animation.IsPlaying(part[2]));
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
        Host.Frames(1);
        trigger.SetActive(false);
        script.GetMethod("ActiveObject1").Invoke(fairy, null);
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
        Assert.Equal((10f, 2f, 30f), (dot.x, dot.y, dot.z));
    }
}
