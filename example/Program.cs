using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the host's part for the catch minigame: builds its scene from the game's scripts, steers the
/// player with the Horizontal axis given as the first argument, clicks Start and runs frames until
/// the game quits, at most 30 seconds of game time.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float axis = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0f;

        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(-0.5f, -3f, 0f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerMovement>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SpriteCatcher>();
        Box(player, 2f);
        GameObject floor = new GameObject("Floor");
        floor.transform.position = new Vector3(0f, -5f, 0f);
        floor.AddComponent<Floor>();
        Box(floor, 40f);

        // The prefab waits under an inactive holder, out of play, as an asset would.
        GameObject assets = new GameObject("Assets");
        assets.SetActive(false);
        GameObject wave = new GameObject("Wave");
        wave.transform.parent = assets.transform;
        for (int i = 0; i < 3; i++)
        {
            GameObject sprite = new GameObject("Falling Sprite " + i) { tag = "FallingSprite" };
            sprite.transform.parent = wave.transform;
            sprite.transform.position = new Vector3(2f * i, 2f + 3f * i, 0f);
            sprite.AddComponent<FallingSprite>();
            sprite.AddComponent<BoxCollider2D>();
        }

        GameObject manager = new GameObject("Game Manager");
        GameManager game = manager.AddComponent<GameManager>();
        game.objectPrefabs = new[] { wave };
        game.targetCount = 3;
        QuitGame quit = manager.AddComponent<QuitGame>();
        game.onSuccess.AddListener(() => { Console.WriteLine("Success: every sprite was caught."); quit.Quit(); });
        game.onFailure.AddListener(() => { Console.WriteLine("Failure: a sprite reached the floor."); quit.Quit(); });
        SimpleButton start = new GameObject("Start Button").AddComponent<SimpleButton>();
        start.onClick.AddListener(game.ResetState);

        bool quitting = false;
        Application.quitting += () => quitting = true;
        Host.SetAxis("Horizontal", axis);
        Host.Step(0f);
        start.gameObject.SendMessage("OnMouseDown");
        for (int frame = 0; frame < 30 * 60 && !quitting; frame++)
        {
            Host.Step(1f / 60f);
        }
        Console.WriteLine("Catches: " + game.spritesCaught);
    }

    static void Box(GameObject owner, float width)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, 1f);
    }
}
