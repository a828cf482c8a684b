/*
 * Builds the catch, reset and drag minigames from bare objects and trigger boxes, runs them on
 * Host frames and checks scores, events, activity and positions. Trigger and Falling make the two
 * sides of each overlap: a trigger box that carries a script, and a plain 1 by 1 sprite box.
 */
using UnityEngine;
using Xunit;

public class MinigameTests : SceneTest
{
    static GameObject Trigger<T>(string name, Vector3 position, Vector2 size) where T : MonoBehaviour, new()
    {
        GameObject trigger = new GameObject(name);
        trigger.transform.position = position;
        trigger.AddComponent<T>();
        BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        return trigger;
    }

    static GameObject Falling(float x, float y)
    {
        GameObject sprite = new GameObject("falling") { tag = "FallingSprite" };
        sprite.transform.position = new Vector3(x, y, 0f);
        sprite.AddComponent<FallingSprite>();
        sprite.AddComponent<BoxCollider2D>();
        return sprite;
    }

    [Fact]
    public void CatchScoresUntilTheGameIsDecidedAndRestartClearsTheScore()
    {
        GameManager game = new GameObject("game").AddComponent<GameManager>();
        game.targetCount = 2;
        int successes = 0, failures = 0;
        game.onSuccess.AddListener(() => successes++);
        game.onFailure.AddListener(() => failures++);
        GameObject player = new GameObject("player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerMovement>();
        // The floor box spans x from -20 to 20. A 1 by 1 sprite at x -5 overlaps it once its
        // centre is within one unit of y -3.
        Trigger<Floor>("floor", new Vector3(0f, -3f, 0f), new Vector2(40f, 1f));
        GameObject catcher = Trigger<SpriteCatcher>("catcher", new Vector3(0f, 0f, 0f), new Vector2(1f, 1f));
        // Parenting keeps the catcher's world position of (0, 0, 0), so it then sits on the player
        // and moves with it.
        catcher.transform.parent = player.transform;
        AudioSource sound = catcher.AddComponent<AudioSource>();
        GameObject first = Falling(3f, 3f);

        Host.SetAxis("Horizontal", 1f);
        Run(0.6f, 0.1f);
        // After 0.6 s at full right axis the player is expected at x 3, the column where the first
        // sprite falls.
        Assert.Equal(3f, player.transform.position.x, 3);
        Host.SetAxis("Horizontal", 0f);
        Run(0.4f, 0.1f);
        Assert.Equal(1, game.spritesCaught);
        Assert.False(first.activeSelf);
        Assert.True(sound.isPlaying);
        Falling(3f, 2f);
        Run(2f, 0.1f);
        // The second catch meets the target count of 2, so success is expected exactly once.
        Assert.Equal((2, 1, 0), (game.spritesCaught, successes, failures));

        // Once the game is decided, a catch adds nothing, and a sprite reaching the floor is
        // hidden without a failure.
        Falling(3f, 2f);
        GameObject dropped = Falling(-5f, 2f);
        Run(2f, 0.1f);
        Assert.False(dropped.activeSelf);
        Assert.Equal((2, 1, 0), (game.spritesCaught, successes, failures));

        // The restart zeroes the score. The drop that follows fails the game, and the later catch
        // is not counted.
        game.RestartGame();
        Assert.Equal(0, game.spritesCaught);
        Falling(-5f, 2f);
        Run(2f, 0.1f);
        Falling(3f, 2f);
        Run(2f, 0.1f);
        Assert.Equal((0, 1, 1), (game.spritesCaught, successes, failures));
    }

    [Fact]
    public void ResetPutsObjectsBackAndReopensTheGameWithItsCopies()
    {
        GameObject parent = new GameObject("parent"), child = new GameObject("child");
        parent.transform.position = new Vector3(1f, 0f, 0f);
        child.transform.parent = parent.transform;
        // At world (2, 1) under a parent at (1, 0), the child keeps a local position of (1, 1),
        // which the reset must restore.
        child.transform.position = new Vector3(2f, 1f, 0f);
        ParticleSystem sparks = child.AddComponent<ParticleSystem>();
        GameObject assets = new GameObject("assets");
        assets.SetActive(false);
        GameObject prefab = Falling(5f, 5f);
        prefab.transform.parent = assets.transform;
        GameManager game = new GameObject("game").AddComponent<GameManager>();
        game.objectPrefabs = new[] { prefab, prefab };
        game.targetCount = 1;
        int successes = 0;
        game.onSuccess.AddListener(() => successes++);
        ObjectResetter resetter = new GameObject("resetter").AddComponent<ObjectResetter>();
        Set(resetter, "objectsToReset", new[] { parent, game.gameObject });
        Host.Step(0.1f);
        GameObject[] copies = Get<GameObject[]>(game, "initialObjects");
        Assert.False(copies[0].activeSelf);

        parent.transform.position = new Vector3(4f, 4f, 0f);
        // Quaternion (0, 0, 1, 0) is a half turn about z. Together with the scale, the hidden
        // child, a winning catch (target 1) and a destroyed copy, every kind of state is changed
        // before the reset.
        parent.transform.rotation = new Quaternion(0f, 0f, 1f, 0f);
        parent.transform.localScale = new Vector3(2f, 2f, 2f);
        child.SetActive(false);
        game.SpriteCaught();
        Object.Destroy(copies[1]);
        resetter.ResetObjects();

        Assert.Equal((new Vector3(1f, 0f, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f)), (parent.transform.position, parent.transform.rotation, parent.transform.localScale));
        Assert.True(child.activeSelf);
        Assert.Equal(new Vector3(2f, 1f, 0f), child.transform.position);
        Assert.True(sparks.isPlaying);
        Assert.Equal(0, game.spritesCaught);
        // copies is the array read before the reset, and the destroyed second copy compares equal
        // to null. This therefore needs live, active objects at the origin in that same array.
        Assert.All(copies, copy => Assert.True(copy != null && copy.activeSelf && copy.transform.position.Equals(Vector3.zero)));
        game.SpriteCaught();
        Assert.Equal(2, successes);
    }

    [Fact]
    public void DraggedSpritesFlyOffAndTheLastOneGoneFiresTheEvent()
    {
        new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        MiniGameManager manager = new GameObject("manager").AddComponent<MiniGameManager>();
        int allMoved = 0;
        manager.onAllSpritesMoved.AddListener(() => allMoved++);
        GameObject[] sprites = { new GameObject("one") { tag = "DraggableSprite" }, new GameObject("two") { tag = "DraggableSprite" } };
        sprites[1].transform.position = new Vector3(0f, 2f, 0f);
        foreach (GameObject sprite in sprites)
        {
            sprite.AddComponent<DraggableSprite>();
        }
        Host.Step(0.25f);

        // The camera sees 60 pixels a unit around the screen's centre at (400, 300).
        void Drag(GameObject sprite, float x, float y)
        {
            sprite.SendMessage("OnMouseDown");
            Host.SetMousePosition(new Vector3(400f + 60f * x, 300f + 60f * y, 0f));
            sprite.SendMessage("OnMouseDrag");
            sprite.SendMessage("OnMouseUp");
        }

        Drag(sprites[0], 1f, 0f);
        Run(1f, 0.25f);
        Assert.Equal(new Vector3(1f, 0f, 0f), sprites[0].transform.position);
        // Dropped at x 3.5, the sprite is expected to move 2 units further in the next second and
        // be gone within 2.5 s more. The event stays unfired while the other sprite remains.
        Drag(sprites[0], 3.5f, 0f);
        Run(1f, 0.25f);
        Assert.Equal(new Vector3(5.5f, 0f, 0f), sprites[0].transform.position);
        Run(2.5f, 0.25f);
        // The stub's == treats a destroyed object as null, so this passes even though the array
        // still holds the reference.
        Assert.True(sprites[0] == null);
        Assert.Equal(0, allMoved);

        // Dragging the last sprite to y 4.5 and waiting 5.5 s is expected to destroy it and fire
        // the all-moved event once.
        Drag(sprites[1], 0f, 4.5f);
        Run(5.5f, 0.25f);
        Assert.True(sprites[1] == null);
        Assert.Equal(1, allMoved);
    }
}
