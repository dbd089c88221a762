using System.Linq;
using UnityEngine;

/// <summary>The host's part for the tests: objects as a scene holds them, and frames at 60 a second.</summary>
static class Host
{
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.RunFrame(1f / 60);
        }
    }

    /// <summary>Runs frames until Time.time reaches the given second.</summary>
    public static void Until(float time)
    {
        while (Time.time < time)
        {
            EngineLoop.RunFrame(1f / 60);
        }
    }

    /// <summary>The build index loaded since Reset, or null when none has loaded.</summary>
    public static int? Loaded => EngineLoop.LoadedScenes.Count > 0 ? EngineLoop.LoadedScenes.Last() : null;

    /// <summary>Two brief glances at the target, the first ended by an untagged object and the second by nothing.</summary>
    public static void Glances(Component eye, GameObject target)
    {
        foreach (var away in new[] { Box("Untagged", new Vector3(0, -5, 10)), null })
        {
            TitleMenu.Look(eye, target);
            Frames(60);
            TitleMenu.Look(eye, away);
            Frames(1);
        }
        TitleMenu.Look(eye, target);
    }

    /// <summary>An object with a box collider at the given position.</summary>
    public static GameObject Box(string tag, Vector3 position, bool isTrigger = false)
    {
        var box = new GameObject(tag) { tag = tag };
        box.transform.position = position;
        box.AddComponent<BoxCollider>().isTrigger = isTrigger;
        return box;
    }

    public static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    public static AudioSource Audio(GameObject owner, float clipLength)
    {
        var audio = owner.AddComponent<AudioSource>();
        audio.clip = new AudioClip { length = clipLength };
        return audio;
    }

    public static MonoBehaviour Add(GameObject owner, System.Type script) =>
        (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(owner, null);

    public static void Call(object script, string method, params object[] args) =>
        script.GetType().GetMethod(method).Invoke(script, args);

    /// <summary>Sets a script's field by name, as the scene's inspector values do.</summary>
    public static void Set(object script, string field, object value) =>
        script.GetType().GetField(field).SetValue(script, value);

    public static T Get<T>(object script, string field) => (T)script.GetType().GetField(field).GetValue(script);
}
