// The scene builder: the plainest code form of the four Unity levels (menu, settings, about, game).
// It makes the objects that the scripts find by name (shared/levels.md), with their components, parents,
// boxes and the Inspector values that the scripts leave public. Art is a blank named Sprite.
// The screen shows x -7.5 to 7.5 and y -5 to 5 around the ui_camera; pages off screen stand at y 200.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Layer 5 is the one that LayerMask.NameToLayer("UI") returns. Physics2D.Raycast only hits
    /// boxes on the layers in its mask, and Contacts only pairs boxes on the same layer, so buttons
    /// never touch the cars, walls or drink on layer 0.
    /// </summary>
    private const int UI = 5;

    /// <summary>
    /// Engine.Load calls this after clearing the level, so every object here is new. Each level
    /// gets both cameras, the controller with its sprites, and the music object. An unknown level
    /// name gets only these shared objects.
    /// </summary>
    public static void Build(string level)
    {
        // Both cameras stand at the origin, 10 back. The tag is what Camera.main looks for, and
        // the controller's uiCamera is the one that Host.Press maps names to screen points with.
        var main = Make("camera", null, 0, 0, -10);
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        var controller = main.AddComponent<GameController>();
        controller.uiCamera = Make("ui_camera", null, 0, 0, -10).AddComponent<Camera>();
        // There are 11 sprites, time_0 to time_10, and top_bar starts on the last one.
        controller.timeSprite = Enumerable.Range(0, 11).Select(i => new Sprite("time_" + i, 15, 1)).ToArray();
        controller.wineSprite = new Sprite("wine", 0.6f, 0.6f);
        controller.beerSprite = new Sprite("beer", 0.6f, 0.6f);
        controller.vodkaSprite = new Sprite("vodka", 0.6f, 0.6f);
        controller.topBarWineSprite = new Sprite("top_bar_wine", 1, 1);
        controller.topBarBeerSprite = new Sprite("top_bar_beer", 1, 1);
        controller.topBarVodkaSprite = new Sprite("top_bar_vodka", 1, 1);
        var music = Make("external", null, 0, 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<external>();

        if (level == "menu")
        {
            main.AddComponent<menu>();
            Button("button_play", null, 0, 2, 3, 1);
            Button("button_settings", null, 0, 0.5f, 3, 1);
            Button("button_about", null, 0, -1, 3, 1);
            Button("button_highscore", null, -3, -3, 2.5f, 1);
            Button("button_achievements", null, 3, -3, 2.5f, 1);
            Hidden("button_play_inactive", "play_loader", "button_settings_inactive", "settings_loader", "button_about_inactive", "about_loader");
        }
        else if (level == "settings")
        {
            // i from 0 to 5 makes the names 0, 20, ... 100 at x -5, -3, ... 5. For example, i = 3
            // gives button_music_60 and button_sound_60 at x 1, at y 3 and y 1.5.
            for (var i = 0; i <= 5; i++)
            {
                Button("button_music_" + i * 20, null, i * 2 - 5, 3, 1.5f, 1);
                Button("button_sound_" + i * 20, null, i * 2 - 5, 1.5f, 1.5f, 1);
            }
            Button("button_rotation_off", null, -2, 0, 1.5f, 1);
            Button("button_rotation_on", null, 2, 0, 1.5f, 1);
            Button("link_freesfx", null, -4, -2, 3, 1);
            Button("link_freesound", null, 0, -2, 3, 1);
            Button("link_freesound_license", null, 4, -2, 3, 1);
            Button("link_assetstore", null, -2, -3.5f, 3, 1);
            Button("link_assetstore_license", null, 2, -3.5f, 3, 1);
            Button("button_back_to_menu", null, -6, -4.5f, 2, 0.8f);
            Hidden("button_back_inactive", "back_loader");
        }
        else if (level == "about")
        {
            Button("button_back_to_menu", null, -6, -4.5f, 2, 0.8f);
            Hidden("button_back_inactive", "back_loader");
        }
        else if (level == "game")
        {
            Game(controller);
        }
    }

    /// <summary>
    /// The follow script shares the main camera's object with GameController.
    /// </summary>
    private static void Game(GameController controller)
    {
        var follow = controller.gameObject.AddComponent<camera>();
        follow.distanceX = 2;
        follow.distanceY = -1;

        // the street: random_objects at the origin, the fence around the lanes, slots, oil places and the beer's places
        Make("random_objects", null, 0, 0, 0);
        Make("background_over1", null, 0, 0, 0).AddComponent<SpriteRenderer>().sprite = new Sprite("background_over1", 30, 30);
        // The two side walls are 1 wide and 27.5 tall around y -4.75, so they span y -18.5 to 9.
        // The top and bottom walls are 35 wide around x 5, so they span x -12.5 to 22.5. All are
        // on layer 0 with the cars.
        Box(Make("wall", null, -12, -4.75f, 0), 1, 27.5f);
        Box(Make("wall", null, 22, -4.75f, 0), 1, 27.5f);
        Box(Make("wall", null, 5, 8.5f, 0), 35, 1);
        Box(Make("wall", null, 5, -18, 0), 35, 1);
        // All six cars and the three oil places start stacked at the origin. Start and Update run
        // before Contacts in each frame, so scripts can move them before any overlap is reported.
        for (var i = 1; i <= 6; i++)
        {
            Box(Make("car" + i, null, 0, 0, 0), 2, 1).AddComponent<AudioSource>();
        }
        for (var i = 1; i <= 3; i++)
        {
            Box(Make("oil" + i, null, 0, 0, 0), 1, 1).AddComponent<AudioSource>();
        }

        // the player's car and the drink, where GameController.reset puts them
        var player = Box(Make("car", null, -9.959678f, 7.022499f, 0), 0.8f, 0.8f);
        player.AddComponent<AudioSource>();
        player.AddComponent<car>().engine_sound = new AudioClip { name = "engine" };
        player.AddComponent<collider>();
        // The oil track starts at y -100, below the bottom wall at y -18.
        var track = Make("oil_track", null, 0, -100, 0);
        track.AddComponent<SpriteRenderer>().sprite = new Sprite("oil_track", 0.8f, 0.3f);
        player.AddComponent<oil_track>().OilTrackTransform = track.transform;
        // Children keep their place relative to the player's car, because Transform.position adds
        // the parent's position.
        Make("car_sprite", player, 0, 0, 0).AddComponent<SpriteRenderer>().sprite = new Sprite("car", 0.8f, 0.5f);
        Make("car_collider", player, 0, 0, 0);
        // The arrow is 1 above arrow_container, which sits on the car, so it stays at the car's
        // place plus (0, 1).
        Make("arrow", Make("arrow_container", player, 0, 0, 0), 0, 1, 0).AddComponent<SpriteRenderer>().sprite = new Sprite("arrow", 0.3f, 0.3f);
        // The car at (-9.96, 7.02) and the beer at (-4.73, 7.07) are about 5.2 apart in x. Their
        // boxes overlap only under (0.8 + 0.6) / 2 = 0.7, so no contact is reported at load.
        var drink = Box(Make("beer", null, -4.729897f, 7.069278f, 0), 0.6f, 0.6f);
        drink.AddComponent<AudioSource>();
        // No sprite is set here, so its bounds have size zero until a script sets one.
        Make("beer_sprite", drink, 0, 0, 0).AddComponent<SpriteRenderer>();

        // the pages
        var gameOver = Make("game_over", null, 0, 200, 0);
        gameOver.AddComponent<AudioSource>();
        Text("game_over_text", gameOver, 0, 3);
        Text("game_over_reason", gameOver, 0, 2);
        Text("highscore_text", gameOver, 0, 1);
        Button("button_try_again", gameOver, -3, -1, 2.5f, 1);
        Button("button_choose_difficulty", gameOver, 0, -1, 2.5f, 1);
        Button("button_back_to_menu", gameOver, 3, -1, 2.5f, 1);
        Button("button_highscore", gameOver, -1.5f, -2.5f, 2.5f, 1);
        Button("button_achievements", gameOver, 1.5f, -2.5f, 2.5f, 1);
        var difficulty = Make("difficulty", null, 0, 0, 0);
        string[] drinks = { "wine", "beer", "vodka" };
        for (var i = 0; i < 3; i++)
        {
            // i from 0 to 2 puts wine, beer and vodka at x -4, 0 and 4, each with its 2 by 2
            // button at y 1 and its record text below at y -1.
            Button("difficulty_" + drinks[i], difficulty, i * 4 - 4, 1, 2, 2);
            Text("record_text_" + drinks[i], difficulty, i * 4 - 4, -1);
        }
        Button("button_ok", Make("tutorial", null, 0, 200, 0), 0, -3, 2, 1);
        var ui = Make("ui", null, 0, 0, 0);
        foreach (var name in new[] { "button_forward", "button_backward", "button_left", "button_right" })
        {
            // All four control buttons stand at the ui object's origin. A ray there hits the first
            // box made, button_forward, unless a script moves them.
            Button(name, ui, 0, 0, 1.5f, 1.5f);
        }
        // Find returns the first object by that name, and this level has only one button_forward.
        Make("forward", GameObject.Find("button_forward"), 0, 0, 0).AddComponent<SpriteRenderer>().sprite = new Sprite("forward", 1.5f, 1.5f);
        var topBar = Make("top_bar", null, 0, 4.5f, 0);
        topBar.AddComponent<SpriteRenderer>().sprite = controller.timeSprite[10];
        // The text sits 6 left of the bar, at world (-6, 4.5), and starts at "0".
        Text("top_bar_text", topBar, -6, 0).text = "0";
        Make("top_bar_sprite", topBar, -7, 0, 0).AddComponent<SpriteRenderer>();
        for (var i = 1; i <= 4; i++)
        {
            for (var j = 1; j <= 3; j++)
            {
                // i sets x to -6, -2, 2 or 6, and j sets y to -1, 0 or 1. For example, over_l2_t3
                // stands at (-2, 1). Each gets a plain Renderer, not a sprite.
                Make("over_l" + i + "_t" + j, null, i * 4 - 10, j - 2, 0).AddComponent<Renderer>();
            }
        }
    }

    private static GameObject Make(string name, GameObject parent, float x, float y, float z)
    {
        // The GameObject constructor adds the object to Engine.objects, which is where Find, Boxes
        // and the frame's scripts look.
        var made = new GameObject(name);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        // The coordinates are relative to the parent, or are world coordinates for a root object.
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// This returns the object itself so that calls can be chained, as in
    /// Box(Make(...)).AddComponent.
    /// </summary>
    private static GameObject Box(GameObject obj, float width, float height)
    {
        obj.AddComponent<Collider2D>().size = new Vector2(width, height);
        return obj;
    }

    // a UI button: a box on the UI layer, with its sprite
    private static void Button(string name, GameObject page, float x, float y, float width, float height)
    {
        var button = Box(Make(name, page, x, y, 0), width, height);
        button.layer = UI;
        // The sprite takes the button's name and the same size as its box.
        button.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
    }

    private static TextMesh Text(string name, GameObject page, float x, float y)
    {
        // The text starts empty, so a printed page shows "" until a script fills it in.
        return Make(name, page, x, y, 0).AddComponent<TextMesh>();
    }

    // sprites that stay hidden until their button is pressed
    private static void Hidden(params string[] names)
    {
        foreach (var name in names)
        {
            // These hidden sprites are root objects at the origin with no box, so a tap or ray
            // never lands on them.
            Make(name, null, 0, 0, 0).AddComponent<SpriteRenderer>().enabled = false;
        }
    }
}
