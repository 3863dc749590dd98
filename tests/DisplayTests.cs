/*
 * Builds each number display alone in a scene, feeds it values and reads back its SpriteRenderer
 * slots through Play.Digits, then checks that PosUIObj places its object at a viewport point of
 * its camera. Display<T> installs a scene builder that creates the component and its slots, starts
 * the scene and steps once; Show<T> then pushes values through that same instance in order.
 * Parallel runs are turned off for the assembly because EngineHost and Play hold static state that
 * each test replaces.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DisplayTests
{
    /// <summary>
    /// Sprites are named after their index, so a slot given Digits[d] reads back as d.
    /// </summary>
    static readonly Sprite[] Digits = Enumerable.Range(0, 10).Select(d => new Sprite { name = d.ToString() }).ToArray();

    /// <summary>A display with a digit renderer in each of its SpriteRenderer slots, awake in a scene of its own.</summary>
    static T Display<T>() where T : MonoBehaviour, new()
    {
        T display = null;
        EngineHost.SceneBuilder = name =>
        {
            display = new GameObject(name).AddComponent<T>();
            // Each public SpriteRenderer field gets its own object, found through GetFields just
            // as Play.Digits finds them, so slot order matches on both sides.
            foreach (FieldInfo slot in typeof(T).GetFields().Where(f => f.FieldType == typeof(SpriteRenderer)))
                slot.SetValue(display, new GameObject(slot.Name).AddComponent<SpriteRenderer>());
            // A display type with no public sprites field makes GetField return null, and this
            // line throws.
            typeof(T).GetField("sprites").SetValue(display, Digits);
        };
        EngineHost.Begin(typeof(T).Name, null, RuntimePlatform.LinuxPlayer, 1);
        EngineHost.Step();
        return display;
    }

    static string Show<T>(params string[] values) where T : MonoBehaviour, new()
    {
        T display = Display<T>();
        MethodInfo set = typeof(T).GetMethod("SetValue") ?? typeof(T).GetMethod("SetClock");
        // All values go to one display in turn, so a value too long for its slots leaves the
        // earlier digits: 123 on two slots still shows 20.
        return string.Join(" ", values.Select(v => { set.Invoke(display, new object[] { v }); return Play.Digits(display); }));
    }

    [Fact]
    public void NumberDisplaysRightAlignDigitsHideLeadingSlotsAndKeepDigitsOnUnknownLengths()
    {
        Assert.Equal("_7 20 20", Show<BulletController>("7", "20", "123"));
        Assert.Equal("__7 _42 100 100", Show<EnemyNumberController>("7", "42", "100", "1000"));
        Assert.Equal("__7 _42 100 100", Show<HealthController>("7", "42", "100", "1000"));
        Assert.Equal("___7 __45 _250 1200 1200", Show<GUINumberController>("7", "45", "250", "1200", "12345"));
        Assert.Equal("____7 ___45 __250 _1200 99999 99999", Show<MyMoneyController>("7", "45", "250", "1200", "99999", "123456"));

        ClockController clock = Display<ClockController>();
        clock.SetClock("03:45");
        // The clock's middle slot has no sprite, so it reads as ?.
        Assert.Equal("03?45", Play.Digits(clock));
        clock.SetText("12:59");
        Assert.Equal("12?59", Play.Digits(clock));
        clock.SetText("1:00");
        Assert.Equal("12?59", Play.Digits(clock));
    }

    [Fact]
    public void PosUIObjPinsItsObjectToTheViewportPointOfUiCam()
    {
        PosUIObj pinned = null;
        EngineHost.SceneBuilder = name =>
        {
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(1, 2, -10);
            pinned = new GameObject("Pinned").AddComponent<PosUIObj>();
            pinned.uiCam = cam.AddComponent<Camera>();
            pinned.Pos = new Vector3(0.75f, 0.25f, 0);
        };
        EngineHost.Begin("Pin", null, RuntimePlatform.LinuxPlayer, 1);
        EngineHost.Step();
        Vector3 p = pinned.transform.position;
        // 800x480 at orthographic size 5: 10 units high, 16.67 wide, centred on the camera.
        Assert.Equal(1 + 0.25f * 50f / 3f, p.x, 3);
        // Viewport y 0.25 is a quarter of the 10-unit height below centre: 2 - 2.5 = -0.5.
        Assert.Equal(2 - 0.25f * 10f, p.y, 3);
        // ViewportToWorldPoint alone would give z = -10 from the camera, yet the pin ends at 0.
        Assert.Equal(0f, p.z, 3);
    }
}
