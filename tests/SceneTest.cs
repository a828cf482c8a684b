using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test builds its objects in a fresh scene and drives them with frame steps.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest() => Host.NewScene();

    protected static void Run(float seconds, float deltaTime)
    {
        for (int i = 0; i < Math.Round(seconds / deltaTime); i++)
        {
            Host.Step(deltaTime);
        }
    }

    // Sets a serialized private field, as the inspector would; Get reads a private field.
    protected static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    protected static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    static FieldInfo Field(object target, string field) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

    protected static string ErrorsOf(Action action)
    {
        TextWriter error = Console.Error;
        StringWriter captured = new StringWriter();
        Console.SetError(captured);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
        }
        return captured.ToString();
    }
}
