/*
 * Clears the engine, then makes every object the scripts look up, setting the references between
 * them through public fields. The objects are the camera, ground, walls, block, enemy, the whistle
 * prefab, the player, the dog and two menus. Make is the base helper, taking a name, an optional
 * sprite, a world position and a parent. Solid, Text, Button and Choice add colliders, labels and
 * click handlers on top of it. Order matters where one object refers to another: the whistle and
 * its label exist before Engine.Prefab removes them, and the camera exists before the command menu
 * takes it.
 */
using UnityEngine;

/// <summary>
/// Builds in code the scene that the engine would load: the names, tags, children and public fields
/// that the scripts look up. Art is blank placeholder sprites, named for what they show.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Layer 8 is the ground layer. The player's mask 1 &lt;&lt; 8 = 256 lets its ground check find
    /// Ground and Block, but not the walls or the enemy, which are left on layer 0.
    /// </summary>
    const int groundLayer = 8;

    public static void Build()
    {
        // Emptying the engine first keeps objects from an earlier Build out of the scene.
        // GameObject.Find returns the first live match, so a stale copy would shadow the new one.
        Engine.Reset();
        GameObject camera = Make("Main Camera", null, 0, 0, -10);

        // A 20 by 2 box at y -5 has its top at -4, so a 1-high body centred at -3.5, as the
        // player, dog and enemy are, rests exactly on it.
        Solid(Make("Ground", "Ground", 0, -5), 20, 2).gameObject.layer = groundLayer;
        Solid(Make("LeftWall", null, -9.4f, 0), 1, 12);
        Solid(Make("RightWall", null, 9.4f, 0), 1, 12);
        Solid(Make("Block", "Block", -2, -3.75f), 1, 0.5f).gameObject.layer = groundLayer;
        GameObject enemy = Make("Enemy", "Enemy", 6.5f, -3.5f);
        enemy.tag = "Enemy";
        Solid(enemy, 1, 1).isTrigger = true;

        GameObject whistle = Make("Whistle", "Bubble", 0, 0, -1);
        whistle.AddComponent<AudioSource>().clip = new AudioClip { name = "Whistle" };
        whistle.AddComponent<CommandBubble>();
        Text("Text", whistle, 0, 0, "");
        // Prefab takes the whistle and its Text child out of the scene, so only Instantiate copies
        // appear. Each copy's AudioSource wakes and plays the Whistle clip.
        Engine.Prefab(whistle);

        GameObject player = Make("Player", "Player", -6, -3.5f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().mass = 0.5f;
        Solid(player, 0.8f, 1);
        Player playerScript = player.AddComponent<Player>();
        // Half a unit below the player's centre, at the bottom of its 1-high box; as a child it
        // keeps that offset while the player moves.
        playerScript.GroundCheck = Make("GroundCheck", null, -6, -4, 0, player).transform;
        playerScript.whatIsGround = 1 << groundLayer;
        playerScript.Whistle = whistle;
        playerScript.Whistle2 = new AudioClip { name = "Whistle2" };
        playerScript.DogAttributes = AttributeMenu();

        GameObject dog = Make("Dog", "Dog", 3, -3.5f);
        dog.tag = "Dog";
        dog.transform.localScale = new Vector3(11, 11, 1);
        dog.AddComponent<Rigidbody2D>().mass = 2;
        // Size is multiplied by localScale, so 1/11 at scale 11 gives a 1 by 1 box, and the
        // trigger below is 2.2 by 1.1. Physics moves the body with its first non-trigger collider,
        // so this one must come first.
        Solid(dog, 1 / 11f, 1 / 11f);
        Solid(dog, 0.2f, 0.1f).isTrigger = true;
        Make("QuestionMark", "QuestionMark", 3, -2.5f, 0, dog).SetActive(false);
        dog.AddComponent<Dog>();

        CommandMenu(camera);
    }

    static void CommandMenu(GameObject camera)
    {
        // At y 100 it lies more than view.y (5) from the camera, so it stays unseen and
        // unclickable until moved. Its z of -1 puts its buttons ahead of z 0 colliders when a
        // click picks the lowest z.
        GameObject root = Make("CommandMenu", null, 0, 100, -1);
        root.tag = "Command";
        CommandMenu menu = root.AddComponent<CommandMenu>();
        menu.Camera = camera;
        menu.Lines = new GameObject[10];
        for(int i = 0; i < menu.Lines.Length; i++)
            menu.Lines[i] = Text("Line" + i, root, 0, 104 - 0.9f * i, "");
        menu.Arrow = Make("Arrow", "Arrow", -1.5f, 104, -1, root);
        menu.Arrow.AddComponent<Blink>();

        menu.SideBar = Make("SideBar", null, 5.25f, 100, -1);
        string[] commands = { "Walk", "Run", "Leap", "Stay", "Bite", "Go" };
        for(int i = 0; i < commands.Length; i++)
            Button(commands[i], menu.SideBar, 5.25f, 103 - 1.2f * i, root);

        menu.NumberMenu = Make("NumberMenu", null, 5.5f, 100, -1);
        Text("Command", menu.NumberMenu, 5.5f, 101, "");
        Text("Number", menu.NumberMenu, 5.5f, 100, "0");
        Button("Plus", menu.NumberMenu, 7, 100, root);
        Button("Minus", menu.NumberMenu, 4, 100, root);
        Button("Ok", menu.NumberMenu, 5.5f, 99, root);

        menu.LeapMenu = Make("LeapMenu", null, 5, 100, -1);
        Button("Up", menu.LeapMenu, 5, 101, root);
        Button("Right", menu.LeapMenu, 5, 99, root);
    }

    // Placed where it shows while in use; MenuScript parks it out of view until then.
    static GameObject AttributeMenu()
    {
        GameObject root = Make("DogAttributes", null, -5, 1, -1);
        MenuScript menu = root.AddComponent<MenuScript>();
        menu.Header = "Dog";
        // The size choices stand for the scales 5.5, 11 and 20 that MenuScript gives the dog.
        menu.Variables = new[] { "Size", "Color", "Mood" };
        menu.Choices1 = new[] { "small", "medium", "large" };
        menu.Choices2 = new[] { "brown", "black", "white" };
        menu.Choices3 = new[] { "calm", "happy", "angry" };
        menu.GrayButton = new Sprite { name = "GrayButton" };
        menu.SelectedButton = new Sprite { name = "SelectedButton" };
        menu.HeaderObj = Text("Header", root, -5, 3.4f, "");
        menu.VariableObj = new GameObject[3];
        for(int i = 0; i < 3; i++)
            menu.VariableObj[i] = Choice(menu.Variables[i], root, -5, 2.2f - 1.2f * i);
        menu.SubMenu = Make("SubMenu", null, -1, 1, -1);
        menu.ChoiceObj = new GameObject[3];
        for(int i = 0; i < 3; i++)
            menu.ChoiceObj[i] = Choice("Choice" + (i + 1), menu.SubMenu, -1 + 2.2f * i, 1);
        return root;
    }

    static GameObject Make(string name, string sprite, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        // Parenting after the position is set keeps the world position, so x, y and z are world
        // coordinates, not offsets from the parent.
        obj.transform.parent = parent?.transform;
        if(sprite != null)
            obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return obj;
    }

    static Collider2D Solid(GameObject obj, float width, float height)
    {
        Collider2D box = obj.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static GameObject Text(string name, GameObject parent, float x, float y, string text)
    {
        GameObject obj = Make(name, null, x, y, parent.transform.position.z, parent);
        obj.AddComponent<TextMesh>().text = text;
        return obj;
    }

    // A button is a trigger, so that bodies pass through it, with its name as its label.
    static void Button(string type, GameObject parent, float x, float y, GameObject hub)
    {
        GameObject button = Text(type, parent, x, y, type);
        Solid(button, 1.6f, 1).isTrigger = true;
        CommandClick click = button.AddComponent<CommandClick>();
        click.CommandHub = hub;
        click.type = type;
    }

    static GameObject Choice(string name, GameObject parent, float x, float y)
    {
        GameObject obj = Make(name, "GrayButton", x, y, -1, parent);
        Text("Choice", obj, x + 1, y, "");
        return obj;
    }
}
