global using static SceneBuilder;
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and empty PlayerPrefs, as a fresh start of the game.
/// </summary>
public abstract class World
{
    protected World()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>An active object at the path with the given components.</summary>
    protected static GameObject Add(string path, params Type[] components)
    {
        GameObject go = SceneBuilder.Make(path, components);
        go.SetActive(true);
        return go;
    }

    protected static T Add<T>(string path) where T : Component
    {
        return Add(path, typeof(T)).GetComponent<T>();
    }

    protected static Service MainCamera()
    {
        return Add<Service>("Main Camera");
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
    }

    protected static string LastCall()
    {
        return AndroidJavaObject.Calls[AndroidJavaObject.Calls.Count - 1];
    }

    /// <summary>The runner game's colour changer, with ten colours, on a model of three renderers.</summary>
    protected static ChangerColor Changer()
    {
        GameObject go = SceneBuilder.Make("Changer", typeof(ChangerColor));
        ChangerColor changer = go.GetComponent<ChangerColor>();
        changer.body = Add<SkinnedMeshRenderer>("Model/Body").gameObject;
        changer.clothing = Add<SkinnedMeshRenderer>("Model/Clothing").gameObject;
        changer.hair = Add<MeshRenderer>("Model/Hair").gameObject;
        changer.lockBtn = Add("Changer/Lock");
        changer.videoBtn = Add("Changer/Video");
        changer.buttonAudio = Add<AudioSource>("Changer/Audio");
        changer.color = new Color[10];
        for (int i = 0; i < 10; i++)
        {
            changer.color[i] = new Color(i / 10f, 0, 0);
        }
        go.SetActive(true);
        return changer;
    }
}
