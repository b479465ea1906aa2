// Each test starts the host from nothing, with its own data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected const float Dt = 1f / 30f;
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = DataFolder;
    }

    /// <summary>Registers a scene builder, loads it and runs a few frames so that everything has started.</summary>
    protected void Start(Action build, string name = "Test")
    {
        Host.RegisterScene(name, build);
        Application.LoadLevel(name);
        Host.Frames(3, Dt);
    }

    protected static T Live<T>(string id) where T : PlaneObject
    {
        PlaneObject found;
        ComponentManager.RetrievePlaneObject(id, out found);
        return found as T;
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
    }
}
