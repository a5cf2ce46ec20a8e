// Builds the scene of each level as Unity would load it from the build's scene list, from the game's own classes.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The level last built; Frame compares it with Application.loadedLevel, which the stub's
    /// LoadLevel only sets, to learn that a script asked for another level.
    /// </summary>
    static int iLevel;

    // Empties the scene, builds the level and runs its first frame, as Unity shows a scene once loaded.
    public static void Load(int level)
    {
        // Without this the old level's objects would stay, and Find by name would return them
        // first.
        Engine.Clear();
        Application.loadedLevel = iLevel = level;
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        if (level == 0)
        {
            Press(new GameObject("ButtonSkip"), camera.AddComponent<Cinematique>().Skip);
            camera.AddComponent<CameraShake>();
        }
        else if (level == 1)
        {
            Game();
        }
        else
        {
            DeathMenu menu = new GameObject("DeathMenu").AddComponent<DeathMenu>();
            menu.GO_CurrentScore = new GameObject("CurrentScore");
            menu.GO_CurrentScore.AddComponent<Text>();
            menu.GO_BestScore = new GameObject("BestScore");
            menu.GO_BestScore.AddComponent<Text>();
            Press(new GameObject("ButtonMenu"), menu.ButtonMenu);
            Press(new GameObject("ButtonReplay"), menu.ButtonReplay);
        }
        // The tests read the pause state and the menu texts right after Load, and these are only
        // set once the scripts have run.
        Engine.Update(1 / 60f);
    }

    // One frame of 1/60 s, then the level it asked for, if another.
    public static void Frame()
    {
        Engine.Update(1 / 60f);
        // A loop, not an if: a level whose first frame asks for yet another is followed until one
        // stays.
        while (Application.loadedLevel != iLevel)
            Load(Application.loadedLevel);
    }

    /// <summary>
    /// Scripts start in the order their objects are made below, since the engine walks its object
    /// list in that order.
    /// </summary>
    static void Game()
    {
        // Prefabs stay inactive, so they get no Start, Update or contacts and Find skips them;
        // Instantiate makes active copies.
        GameObject circle = Prefab("Circle", "Untagged");
        circle.AddComponent<CircleAttack>();
        GameObject pyramid = Prefab("Pyramide", "PYRAMIDE");
        pyramid.GetComponent<CircleCollider2D>().isTrigger = true;
        GameObject enemy = Prefab("Enemy", "ENEMY");
        // Each enemy copy gets this pyramid prefab too, as Instantiate copies the field.
        enemy.AddComponent<EntityAnimation>().PrefabPyramide = pyramid;

        GameObject gui = new GameObject("GUI");
        GUIManager manager = gui.AddComponent<GUIManager>();
        // Sprites carry only names, which Show and the tests read back to tell which life picture
        // is shown.
        manager._Sprite100 = new Sprite { name = "life100" };
        manager._Sprite80 = new Sprite { name = "life80" };
        manager._Sprite60 = new Sprite { name = "life60" };
        manager._Sprite40 = new Sprite { name = "life40" };
        manager._Sprite20 = new Sprite { name = "life20" };
        manager._Sprite0 = new Sprite { name = "life0" };
        // SetParent lets the GUI's transform.Find reach these by name.
        foreach (string name in new[] { "Tuto1", "Tuto2", "ButtonTuto", "ButtonTuto2", "CercleBlanc", "PyramideLife" })
            At(name, 0, 0).AddComponent<Image>().transform.SetParent(gui.transform);
        gui.transform.Find("Tuto2").gameObject.SetActive(false);
        gui.transform.Find("PyramideLife").GetComponent<Image>().sprite = manager._Sprite100;
        Press(gui.transform.Find("ButtonTuto").gameObject, manager.Tuto);
        Press(gui.transform.Find("ButtonTuto2").gameObject, manager.Tuto2);
        manager.PanelPause = new GameObject("PanelPause");
        manager.ButtonPause = Press(new GameObject("ButtonPause"), manager.ButtonPauseFct);

        GameObject player = At("Player", 0, 0);
        player.AddComponent<CircleCollider2D>().isTrigger = true;
        PlayerManager house = player.AddComponent<PlayerManager>();
        house.PrefabCircle = circle;
        house.GUI = manager;

        // IAManager stands 8.5 units right of the house, which is at the origin.
        At("IAManager", 8.5f, 0).AddComponent<IAManager>().TabPrefabEntity = new[] { enemy };

        GameObject combo = At("Combo", -7, 4);
        combo.AddComponent<ComboManager>();
        combo.AddComponent<SpriteRenderer>();
        combo.AddComponent<ParticleSystem>();

        GameObject croco = At("Croco", -4, -2);
        IA_Croco ai = croco.AddComponent<IA_Croco>();
        ai.TabSprite = new[] { new Sprite { name = "croco0" }, new Sprite { name = "croco1" }, new Sprite { name = "croco2" }, new Sprite { name = "croco3" } };
        ai.fSpeed = 1;
        ai.Player = player.transform;
        ai.ButtonCroco = Press(new GameObject("ButtonCroco"), ai.ButtonCrocoAttack).gameObject;
        croco.AddComponent<SpriteRenderer>();
        croco.AddComponent<CircleCollider2D>().isTrigger = true;
        // The tests expect 0.35 after one pyramid is eaten and 0.3 again after the attack.
        croco.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        GameObject map = new GameObject("Map");
        map.AddComponent<MapManager>();
        map.AddComponent<SpriteRenderer>();

        // Two walls at x 5, one above and one below the house's line.
        foreach (float y in new[] { 1.5f, -1.5f })
        {
            GameObject wall = At("Wall", 5, y);
            wall.tag = "WALL";
            wall.AddComponent<WallManager>();
            // Not a trigger, so a contact with another non-trigger collider calls
            // OnCollisionEnter2D.
            wall.AddComponent<CircleCollider2D>();
        }
    }

    static GameObject At(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Prefab(string name, string tag)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<CircleCollider2D>();
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the Button so callers can keep it, as GUIManager.ButtonPause and
    /// IA_Croco.ButtonCroco do.
    /// </summary>
    static Button Press(GameObject go, System.Action onClick)
    {
        Button button = go.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }
}
