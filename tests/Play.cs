using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Runs the player's own scenes on the engine stand-in, with what they print kept in Log.</summary>
static class Play
{
    public static readonly List<string> Log = new List<string>();

    /// <summary>The scene each CurrentLevel value loads; null where nothing is loaded.</summary>
    public static readonly Xunit.TheoryData<string, string> SceneOfEachLevel = new Xunit.TheoryData<string, string>
    {
        { "LV1", "GamePlay" }, { "LV2", "GamePlayLV2" }, { "LV3", "GamePlayLV3" }, { "LV4", "GamePlayLV4" },
        { "LV5", "GamePlayLV5" }, { "LV6", "GamePlayLV6" }, { "LV7", "GamePlayLV7" }, { "LV8", "GamePlayLV8" }, { "LV0", null },
    };

    public static string LastScene() { return Log.Last(l => l.StartsWith("scene: ")).Substring(7); }

    /// <summary>Loads the scene with no prefs file; no frame has run yet, so saved values can still be set.</summary>
    public static void Start(string scene, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Log.Clear();
        EngineHost.Output = Log.Add;
        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.Begin(scene, null, platform, 7);
    }

    public static GameObject Find(string name, string tag = "Untagged")
    {
        return EngineHost.ActiveObjects().FirstOrDefault(o => o.name == name && o.tag == tag);
    }

    public static bool Active(string name) { return Find(name) != null; }

    public static Vector2 At(string name, string tag = "Untagged") { return EngineHost.ScreenPoint(Find(name, tag)); }

    public static void Click(string name, string tag = "Untagged")
    {
        Vector2 p = At(name, tag);
        EngineHost.Click(p.x, p.y);
    }

    /// <summary>The sprite or texture the object shows.</summary>
    public static string Shows(string name)
    {
        GameObject o = Find(name);
        GUITexture g = o.GetComponent<GUITexture>();
        return g != null ? g.texture.name : o.GetComponent<SpriteRenderer>().sprite.name;
    }

    /// <summary>A number display's slots left to right: the digit shown, or "_" where the slot is hidden.</summary>
    public static string Digits(MonoBehaviour display)
    {
        return string.Concat(display.GetType().GetFields().Where(f => f.FieldType == typeof(SpriteRenderer))
            .Select(f => (SpriteRenderer)f.GetValue(display))
            .Select(r => !r.enabled ? "_" : r.sprite == null ? "?" : r.sprite.name));
    }
}
