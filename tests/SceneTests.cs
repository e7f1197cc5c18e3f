using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's game scene with a data folder of its own, typing commands as a player.
/// </summary>
public abstract class SceneTests : IDisposable
{
    protected readonly string dataPath = Directory.CreateTempSubdirectory("cube-beam-test").FullName;
    protected GameScene scene;

    /// <summary>
    /// Starts the game; with saved, a first run changes the save and is closed before.
    /// </summary>
    protected void Launch(Action<SaveLoad> saved = null)
    {
        if (saved != null)
        {
            Launch();
            saved(scene.saveLoad);
            scene.Quit();
        }
        scene = new GameScene(dataPath, 1);
    }

    /// <summary>
    /// Closes the game and starts it again.
    /// </summary>
    protected void Restart()
    {
        scene.Quit();
        Launch();
    }

    /// <summary>
    /// Types the commands and gives what was said and the screen after them.
    /// </summary>
    protected string Do(params string[] commands)
    {
        return string.Concat(commands.Select(scene.Command)) + scene.Screen();
    }

    protected static EnemyBehviour[] Cubes()
    {
        return GameObject.FindObjectsOfType<EnemyBehviour>();
    }

    protected static int ColourOf(EnemyBehviour cube)
    {
        Color colour = cube.GetComponent<MeshRenderer>().material.color;
        return Enumerable.Range(0, 4).Single(i => LevelManager.lm.GetColors()[i].Equals(colour));
    }

    /// <summary>
    /// Presses next until the beam has the cube's colour.
    /// </summary>
    protected void BeamOnColourOf(EnemyBehviour cube)
    {
        while (scene.levelManager.IntBeam != ColourOf(cube))
        {
            Do("next");
        }
    }

    protected double Heading()
    {
        Vector3 facing = scene.player.transform.TransformDirection(Vector3.forward);
        return Math.Atan2(facing.x, facing.z) * 180 / Math.PI;
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
    }
}
