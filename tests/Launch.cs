using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch of the start: every static of the game and of the stand-ins back
/// to its first value (as the engine's domain reload does), then the host's scene.
/// </summary>
public abstract class Launch
{
    protected readonly StringWriter log = new StringWriter();
    private Scene scene;

    protected Launch()
    {
        ResetAll();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.SetOut(log);
    }

    /// <summary>
    /// Launches again with what PlayerPrefs kept.
    /// </summary>
    protected void Relaunch()
    {
        FieldInfo prefs = typeof(PlayerPrefs).GetField("values", BindingFlags.Static | BindingFlags.NonPublic);
        object kept = prefs.GetValue(null);
        ResetAll();
        prefs.SetValue(null, kept);
        scene = null;
    }

    protected Scene S
    {
        get { return scene ?? (scene = new Scene()); }
    }

    protected static GameData Data
    {
        get { return Singleton<GameData>.instance; }
    }

    protected static System.Collections.Generic.List<EntityBase> Entities
    {
        get { return SingletonBehaviour<BattleFieldManager>.instance.Entities; }
    }

    protected static float CurrentTime
    {
        get { return SingletonBehaviour<BattleFieldManager>.instance.CurrentTime; }
    }

    protected static T Field<T>(object target, string name)
    {
        return (T)Engine.Field(target.GetType(), name).GetValue(target);
    }

    private static void ResetAll()
    {
        Reset(typeof(GameObject).Assembly);
        Reset(typeof(GameData).Assembly);
    }

    private static unsafe void Reset(Assembly assembly)
    {
        Type[] types = assembly.GetTypes();
        foreach (Type type in types.SelectMany(t => t.IsGenericTypeDefinition ? types.Select(a => Close(t, a)) : new[] { t }).Where(t => t != null && !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            if (type.TypeInitializer != null && !type.IsGenericType)
            {
                // Runs the field initializers again; reflection's Invoke would not.
                ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        }
    }

    private static Type Close(Type definition, Type argument)
    {
        try
        {
            return definition.MakeGenericType(argument);
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            S.Run(line);
        }
    }

    /// <summary>
    /// Replaces the spawn rows with these.
    /// </summary>
    protected void Rows(params CreaterData[] rows)
    {
        Engine.Set(S.Get<BulletCreater>("BulletCreater"), "rows", rows);
    }

    protected void FramesUntil(TimeStateEnum state)
    {
        for (int i = 0; i < 1000 && Data.TimeState != state; i++)
        {
            Run("frames 1");
        }
        Assert.Equal(state, Data.TimeState);
    }

    /// <summary>
    /// A game whose rewind time is spent, ended by a bullet aimed at the player.
    /// </summary>
    protected void PlayToGameOver()
    {
        Rows(new CreaterData { StartTime = 0, EndTime = 99, Interval = 0.5f, TargetBullet = 1 });
        Run("click start", "click skip");
        Data.SetCurrentTimeBackChange(0);
        FramesUntil(TimeStateEnum.End);
    }

    protected string Text(string name)
    {
        return S.Get<UnityEngine.UI.Text>(name).text;
    }

    protected bool Shown(string name)
    {
        return S.Objects[name].activeInHierarchy;
    }
}
