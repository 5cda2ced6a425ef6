// The start: plays Level 1 on the engine stand-in for a few seconds with scripted input, as Unity would run the scene.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Runner.Reset(null);
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "Level 1")
            {
                Level1.Build();
            }
            else
            {
                // Boss Level 1: the runner arrives with its HUD.
                Level1.Interface();
                Level1.Bar("HealthBarBoss", "HealthBarBoss");
                Level1.Camera(Level1.Runner_(0));
            }
        };
        Runner.Load("Level 1");
        Runner.Run(0.5f);
        Runner.Press(KeyCode.Space);
        Runner.Run(0.3f);
        Report();
        Camera cam = Camera.main;
        Runner.Click(cam.WorldToScreenPoint(Level1.Enemy.transform.position - new Vector3(0, 1, 0)));
        for (int i = 0; i < 500 && SceneManager.GetActiveScene().name == "Level 1"; i++)
        {
            Runner.Step();
        }
        Report();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
    }

    static void Report()
    {
        Console.WriteLine("Time {0:F2} s: player at {1}, score {2}, local pinecones {3}, health {4}/{5}, accuracy {6:P0}",
            Time.time, PlatformerCharacter2D.currentPosition, Score.getScore(), Score.GetLocalPinecones(),
            PlayerHealth.GetHealth(), PlayerHealth.GetMaxHealth(), Score.getAccuracy());
    }
}
