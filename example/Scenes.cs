/*
 * Builds both scenes in code, as their scene files would. Each builder makes objects with Make,
 * adds components and fills their fields. Install registers Menu as build index 0 and Game as
 * index 1. Objects handed to Engine.Prefab leave the live list with their children and serve only
 * as templates. Look lets a typed command aim the game's view camera.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list: the menu (0) and the game (1), each built from the scripts and wired as the
/// scene files would wire them. Particles and models are empty placeholder objects.
/// </summary>
public static class Scenes
{
    public static void Install()
    {
        // Clearing first means a second Install does not append copies and shift the indices
        // LoadScene uses.
        Engine.BuildList.Clear();
        Engine.BuildList.Add(Menu);
        Engine.BuildList.Add(Game);
        // Enemy, Marker's ship and the player ship are put on layer 8 by number; this gives that
        // layer its name.
        Engine.NameLayer(8, "Shootable");
    }

    public static void Menu()
    {
        // Each builder makes its own GameControl and SoundManager.
        Make("GameControl").AddComponent<GameControl>();
        Sounds();
        StartUI ui = Make("StartUI").AddComponent<StartUI>();
        ui.menubuttonText = Label("MenuButton", "menu", ui.transform);
        ui.levelText = Label("Level", "", ui.transform);
        ui.scoreText = Label("Score", "", ui.transform);
        // Window adds a child label named after the window, here "MenuText".
        ui.menuWindow = Window("MenuWindow", "instructions / rate app / reset / quit", ui.transform);
        ui.instructionsWindow = Window("InstructionsWindow", "look at a target to shoot it; look at a turret point to change turrets", ui.transform);
        ui.resetwindow = Window("ResetWindow", "reset all progress and settings? yes / no", ui.transform);

        // The portal sits at z 200 with a radius-30 sphere and the "Portal" tag.
        GameObject portal = Make("Portal", null, new Vector3(0, 0, 200), "Portal");
        Sphere(portal, 30);
        portal.AddComponent<PortalRotate>();
        GameObject ship = Make("SplashShip");
        ship.AddComponent<LineRenderer>();
        // LazerParticle is a template, not a live object.
        ship.AddComponent<SplashShipLazer>().particleLazer = Prefab("LazerParticle");
        ship.AddComponent<RotarShip>();
        Make("Planet", null, new Vector3(300, -100, 400)).AddComponent<Rotar>();
        Make("Cruiser", null, new Vector3(-80, 20, 150)).AddComponent<RotateShip>();
        GameObject camera = Make("MenuCamera", null, new Vector3(0, 20, -60));
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraOther>().target = ship.transform;
    }

    public static void Game()
    {
        Make("GameControl").AddComponent<GameControl>();
        Sounds();
        // Canvas holds the CanvasScaler and CameraTextView, and every game label is made as its
        // child.
        Transform canvas = Make("Canvas").transform;
        canvas.gameObject.AddComponent<CanvasScaler>();
        CameraTextView textView = canvas.gameObject.AddComponent<CameraTextView>();
        PlayerManager player = Make("PlayerManager").AddComponent<PlayerManager>();
        player.levelText = Label("Level", "", canvas);
        player.infoText = Label("Info", "", canvas);
        player.scoreText = Label("Score", "", canvas);
        player.shieldText = Label("Shield", "", canvas);
        player.portalHealthText = Label("PortalHealth", "", canvas);
        GameUI gameUI = Make("GameUI").AddComponent<GameUI>();
        gameUI.pauseButtonText = Label("PauseButton", "pause", canvas);
        gameUI.pauseImage = Make("PauseImage", canvas);
        gameUI.setupInfoWindow = Window("SetupInfoWindow", "put the phone in the headset; tilt to look around", canvas);
        gameUI.settingsWindow = Make("SettingsWindow", canvas);
        // These names are the ones the "slider" command looks up.
        Slider head = Slide("head", gameUI.settingsWindow), control = Slide("control", gameUI.settingsWindow);
        Slider stereo = Slide("stereo", gameUI.settingsWindow), text = Slide("text", gameUI.settingsWindow);
        Slider fov = Slide("fov", gameUI.settingsWindow);
        textView.textSlider = text;

        // One explosion and one alien-hit template are shared by every enemy below.
        GameObject explosion = Prefab("Explosion");
        GameObject alienHit = Prefab("AlienHit");
        GameObject asteroid = Enemy("Asteroid", explosion, 10);
        // Without this the asteroid would stay live at the origin. Its distance to the ship is 0,
        // which is less than 10 + 3, and the ship's sphere is a trigger, so the Contacts step
        // would fire OnTriggerEnter on the first frame.
        Engine.Prefab(asteroid);
        Make("AsteroidSpawn").AddComponent<AsteroidSpawn>().asteroidPrefab = new[] { asteroid };
        AlienShipSpawn aliens = Make("AlienShipSpawn").AddComponent<AlienShipSpawn>();
        // Alien itself calls Engine.Prefab, so all three ships are templates.
        aliens.alienShipPrefab = new[] { Alien("CommandShip", explosion, alienHit), Alien("Fighter", explosion, alienHit), Alien("Bomber", explosion, alienHit) };
        GameObject clone = Enemy("CloneShip", explosion, 10);
        clone.AddComponent<CloneCollision>().playerParticle = Prefab("CloneExplosion");
        clone.AddComponent<PlayerTiltMove>();
        Engine.Prefab(clone);
        Make("CloneShipSpawn").AddComponent<CloneShipSpawn>().clonePrefab = clone;

        // The portal gets no Prefab call: it stays live as a target with health, 50 in radius, 500
        // ahead.
        player.portal = Enemy("Portal", explosion, 50);
        player.portal.transform.position = new Vector3(0, 0, 500);
        player.portal.AddComponent<PortalRotate>();
        player.particlePortalEnd = Prefab("PortalEnd");

        // The only trigger sphere in the scene is the ship's, and Contacts needs one trigger per
        // pair. So enemies, whose spheres are not triggers, report hits only against the ship.
        GameObject ship = Make("SpaceShipVR", null, Vector3.zero, "Player", 8);
        Sphere(ship, 3).isTrigger = true;
        ship.AddComponent<PlayerCollision>().playerParticle = Prefab("ShipHit");
        player.gameoverObjects = new[] { Make("ShipModel", ship.transform) };
        player.particlePlayerGameover = Prefab("ShipExplosion");
        player.particleposGameover = ship.transform;

        // The chain is ship, then TurretRig, then Head, then Camera; the reticle and both eyes
        // hang under Camera. Moving or turning any link carries everything below it.
        GameObject rig = Make("TurretRig", ship.transform);
        TurretManager turrets = rig.AddComponent<TurretManager>();
        rig.AddComponent<TurretMove>();
        Cam1 cam1 = Make("Head", rig.transform).AddComponent<Cam1>();
        cam1.headSlider = head;
        cam1.controlSlider = control;
        // The "MainCamera" tag is what Look searches for.
        GameObject view = Make("Camera", cam1.transform, Vector3.zero, "MainCamera");
        view.AddComponent<Camera>();
        view.AddComponent<PlayerGun1>().particleHit = Prefab("HitParticle");
        view.AddComponent<AudioSource>();
        Make("Reticle", view.transform).AddComponent<ReticleRay>();
        GameObject left = Make("LeftEye", view.transform), right = Make("RightEye", view.transform);
        left.AddComponent<CameraStereoLeft>().stereoSlider = stereo;
        right.AddComponent<CameraStereoRight>().stereoSlider = stereo;
        // CameraViewVR sits on its own root and only refers to the eye cameras.
        CameraViewVR viewVR = Make("CameraViewVR").AddComponent<CameraViewVR>();
        viewVR.cameras = new[] { left.AddComponent<Camera>(), right.AddComponent<Camera>() };
        viewVR.fovSlider = fov;

        turrets.topTurret = Make("TopTurret", ship.transform);
        turrets.belowTurret = Make("BelowTurret", ship.transform);
        turrets.frontTurret = Make("FrontTurret", ship.transform);
        turrets.rearTurret = Make("RearTurret", ship.transform);
        turrets.turretText = Label("Turret", "", canvas);
        turrets.turretControllerText = Label("TurretController", "", canvas);
        turrets.controllerbuttonText = Label("ControlMode", "controller", canvas);
        // These are two radius-2 spheres 20 to each side of the ship, tagged so that "look
        // TurretPosition" aims at the nearest one.
        turrets.nocontrols = new[] { Marker(ship, -20), Marker(ship, 20) };
    }

    /// <summary>The player turns the view camera toward the nearest live object with that tag.</summary>
    public static bool Look(string tag)
    {
        // The menu has no object with the "MainCamera" tag, so there Look always returns false. In
        // the game, candidates are ordered by straight-line distance from the camera.
        Transform view = GameObject.FindGameObjectWithTag("MainCamera")?.transform;
        GameObject nearest = view == null ? null : GameObject.FindGameObjectsWithTag(tag).OrderBy(g => Vector3.Distance(g.transform.position, view.position)).FirstOrDefault();
        if (nearest == null)
        {
            return false;
        }
        // Only the Camera object turns, not the Head or the ship above it.
        view.LookAt(nearest.transform);
        return true;
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", int layer = 0)
    {
        // Untagged and layer 0 are the defaults.
        var g = new GameObject(name) { tag = tag, layer = layer };
        // Parent is set before localPosition, so the position is relative to the parent. Marker at
        // x 20 under a ship at the origin lands at (20, 0, 0); with no parent it is a world
        // position.
        g.transform.parent = parent;
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Prefab(string name)
    {
        // The template is an empty object taken out of play at once.
        GameObject g = Make(name);
        Engine.Prefab(g);
        return g;
    }

    static SphereCollider Sphere(GameObject g, float radius)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        return c;
    }

    static Text Label(string name, string text, Transform parent)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Window(string name, string text, Transform parent)
    {
        GameObject window = Make(name, parent);
        // "SetupInfoWindow" yields a label named "SetupInfoText".
        Label(name.Replace("Window", "Text"), text, window.transform);
        return window;
    }

    static Slider Slide(string name, GameObject window) => Make(name, window.transform).AddComponent<Slider>();

    static SoundManager Sounds()
    {
        GameObject g = Make("SoundManager");
        SoundManager sounds = g.AddComponent<SoundManager>();
        // Each field gets its own AudioSource on the same object.
        sounds.lazerplayer = g.AddComponent<AudioSource>();
        sounds.lazeralien = g.AddComponent<AudioSource>();
        sounds.impact = g.AddComponent<AudioSource>();
        sounds.buttonpressed = g.AddComponent<AudioSource>();
        sounds.success = g.AddComponent<AudioSource>();
        sounds.gameover = g.AddComponent<AudioSource>();
        return sounds;
    }

    /// <summary>A shootable target with health; the caller adds the rest.</summary>
    static GameObject Enemy(string tag, GameObject deathParticle, float radius)
    {
        // The object is named after its tag, placed at the origin, on layer 8; only the radius
        // differs between callers.
        GameObject g = Make(tag, null, Vector3.zero, tag, 8);
        Sphere(g, radius);
        g.AddComponent<EnemyHealth>().enemyDeathParticle = deathParticle;
        return g;
    }

    static GameObject Alien(string tag, GameObject deathParticle, GameObject hitParticle)
    {
        GameObject g = Enemy(tag, deathParticle, 10);
        // The LineRenderer starts disabled.
        g.AddComponent<LineRenderer>().enabled = false;
        g.AddComponent<AudioSource>();
        g.AddComponent<AlienMoveShoot>().particleAlien = hitParticle;
        Engine.Prefab(g);
        return g;
    }

    static GameObject Marker(GameObject ship, float x)
    {
        GameObject g = Make("TurretPosition", ship.transform, new Vector3(x, 0, 0), "TurretPosition");
        Sphere(g, 2);
        return g;
    }
}
