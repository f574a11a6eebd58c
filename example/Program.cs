using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine host's part: builds the scene the scripts expect and runs its frames from input
/// lines "x y held frames" (mouse in screen pixels, 1 while the left button is held, frames of 1/60 s).
/// </summary>
public static class Program
{
    public static (GameManager, FishSpawn, Connon) BuildScene()
    {
        Engine.Clear();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.moneyText = new GameObject("MoneyText").AddComponent<Text>();
        manager.levelText = new GameObject("LevelText").AddComponent<Text>();
        manager.restartBtn = new GameObject("RestartButton").AddComponent<Button>();
        var spawn = new GameObject("FishSpawn").AddComponent<FishSpawn>();
        var connon = new GameObject("Connon").AddComponent<Connon>();
        connon.transform.position = new Vector3(0, -4.5f, 0);
        return (manager, spawn, connon);
    }

    static void Main()
    {
        var (manager, spawn, connon) = BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var input = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (input.Length < 4)
            {
                continue;
            }
            Input.mousePosition = new Vector3(float.Parse(input[0]), float.Parse(input[1]), 0);
            Input.mouseButtons[0] = input[2] == "1";
            for (var i = int.Parse(input[3]); i > 0; i--)
            {
                Engine.Frame(1f / 60);
            }
            Console.WriteLine("{0} {1} restart:{2} fish:{3} angle:{4:0.0}", manager.moneyText.text, manager.levelText.text,
                manager.restartBtn.gameObject.activeSelf ? "shown" : "hidden", spawn.fishCount, connon.transform.eulerAngles.z);
        }
    }
}
