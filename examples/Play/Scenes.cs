// The host's part of the game: the build list, and each scene and prefab as the Unity editor would
// hold them, built in code with blank placeholder art (named sprites, fonts, materials and clips).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Add must run once before any scene loads. It fills the static fields below with templates and
/// assets, then registers five scene builders by name. Each builder makes its scene's objects from
/// scratch and wires them to these shared templates, so the player, items and waves in every scene
/// come from the objects under the Prefabs root.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The sonar parameters detect only this layer, because 1 &lt;&lt; 8 gives the mask 256. Walls,
    /// hidden props and the bird are put on it.
    /// </summary>
    public const int SonarLayer = 8;
    static Font[] fonts;
    static Mesh cube;
    static SonarDetectionParameters sonar;
    /// <summary>
    /// Each call to Hud sets numberLock and letterLock. A scene builder must call Hud before it
    /// hands either lock to an EnterPuzzle, as Quarto and Sala do.
    /// </summary>
    static GameObject player, wave, sound, unknown, entry, numberLock, letterLock;
    /// <summary>
    /// Item templates, indexed by id. PutItem clones items[id] into a scene, and GameManager gets
    /// the whole list.
    /// </summary>
    static List<GameObject> items;

    // The build list: 0 "Menu", 1 "Intro", 2 "LoadScreen", 3 "Sala", 4 "Quarto Abigail". The prefabs
    // lie under an inactive root that scene loads keep; controller names the player's script.
    public static void Add(string controller = "PlayerInputHandler")
    {
        GameObject root = new GameObject("Prefabs");
        // The root is inactive, so the templates under it stay out of play. DontDestroyOnLoad
        // keeps them when LoadScene replaces a scene, because every scene built later clones or
        // references them.
        root.SetActive(false);
        Object.DontDestroyOnLoad(root);
        // The fonts are made first because Txt gives every text fonts[0], and Hud passes both
        // fonts to the font-switching components.
        fonts = new[] { new Font("Braille"), new Font("Arial") };
        cube = Cube();
        sonar = ScriptableObject.CreateInstance<SonarDetectionParameters>();
        sonar.layerMask = 1 << SonarLayer;
        unknown = Shape("Interrogacao", root, 0, 0);
        // Both waves are built before MakePlayer, which gives the sound wave to the old
        // controllers as _space.
        wave = Wave<Showned>("Onda", root);
        sound = Wave<MakeSound>("Som", root);
        string[] names = { "Vara", "Chave", "Fita", "Foto", "Vagao", "Pena", "Anel", "Carta" };
        // This array runs parallel to names, so item i gets pick day days[i]: Foto, at index 3,
        // gets 3.
        int[] days = { 1, 1, 1, 3, 1, 2, 1, 2 };
        // ToList runs the Select at once, so all eight templates exist before any scene builder
        // clones them.
        items = names.Select((n, i) =>
        {
            GameObject g = Zone("Item" + i, root, 0, 0, 0.6f, "Item");
            g.AddComponent<Rigidbody>();
            // The sprites are blank and carry only the item's name.
            Add<Item>(g, "_id", i, "_dayPick", days[i], "_icon", new Sprite("icone " + n), "_infoIcon", new Sprite("info " + n),
                "_name", n, "_info", "Descricao de " + n);
            return g;
        }).ToList();
        entry = Go("Entrada", root);
        entry.AddComponent<Image>();
        entry.AddComponent<Button>();
        entry.AddComponent<TakeID>();
        // The player is built after the sound wave and the items, which MakePlayer and Title read.
        player = MakePlayer(root, controller);
        SceneManager.AddScene("Menu", Title);
        SceneManager.AddScene("Intro", Intro);
        SceneManager.AddScene("LoadScreen", Loading);
        SceneManager.AddScene("Sala", Sala);
        SceneManager.AddScene("Quarto Abigail", Quarto);
    }

    // Any object by name, inactive ones under an active root included.
    public static GameObject Find(string name) =>
        Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
            .SelectMany(t => t.GetComponentsInChildren<Transform>(true)).First(t => t.name == name).gameObject;

    /// <summary>
    /// A controller name other than PlayerInputHandler picks a single-script player: Player for
    /// "Player" and PlayerOld for any other name. Both get the same five fields and return without
    /// the sonar, noise or sound components. Only the default name gets the split set of scripts
    /// below.
    /// </summary>
    static GameObject MakePlayer(GameObject root, string controller)
    {
        GameObject p = Go("Player", root, 0, 0, "Player");
        p.AddComponent<Rigidbody>();
        p.AddComponent<SphereCollider>();
        // The Animator sits on the child Modelo. Only the default path fills its event table and
        // adds the clap and footstep components there.
        Animator animator = Go("Modelo", p).AddComponent<Animator>();
        if (controller != "PlayerInputHandler")
        {
            Component old = controller == "Player" ? p.AddComponent<Player>() : p.AddComponent<PlayerOld>();
            foreach ((string field, object value) in new (string, object)[] { ("_speed", 5), ("_turn", 10), ("_timer", 2), ("_jump", 1), ("_space", sound) })
                Engine.Set(old, field, value);
            return p;
        }
        p.AddComponent<PlayerInputHandler>();
        Add<PlayerMovement>(p, "_speed", 5);
        Add<PlayerNoise>(p, "intensity", 3, "wandIntesity", 6, "cooldownTime", 2);
        Add<SonarDetection>(p, "parameters", sonar);
        p.AddComponent<PlayerGameLogic>();
        animator.events["MakeSound"] = "MakeNoise";
        animator.events["IsWalking"] = "Footstep";
        animator.gameObject.AddComponent<Clap>();
        // The inner Add runs first, so the footstep player gets the AudioSource, with its
        // 0.3-second clip, on the same child.
        Add<FootstepsSoundPlayer>(animator.gameObject, "audioSource", Add<AudioSource>(animator.gameObject, "clip", Clip("passo", 0.3f)));
        return p;
    }

    /// <summary>
    /// The menu scene also creates the GameManager and the SoundManager. GameManager gets 13 quest
    /// texts (Missao 0 to Missao 12), three thoughts and five daily thoughts.
    /// </summary>
    static void Title()
    {
        // _lastPlace starts as five zeros and _item as -1. The items, fonts, unknown shape and
        // waves are the shared templates from Add.
        Add<GameManager>(Go("GameManager", null),
            "_quests", Enumerable.Range(0, 13).Select(i => "Missao " + i).ToArray(),
            "_minds", new[] { "Pensamento 1", "Pensamento 2", "Pensamento 3" },
            "_mindQuest", Enumerable.Range(0, 5).Select(i => "Pensamento do dia " + i).ToArray(),
            "_itens", items, "_fonts", fonts, "_unknown", unknown, "_space", wave, "_player", player,
            "_lastPlace", new int[5], "_item", -1, "_pointer", Quaternion.identity);
        GameObject mixer = Go("SoundManager", null);
        mixer.AddComponent<AudioSource>();
        Add<SoundManager>(mixer, "_master", new AudioMixer(), "_clips", new[] { Clip("fim", 5), Clip("intro", 30), Clip("ambiente 1", 60), Clip("ambiente 2", 60) });
        Go("EventSystem", null).AddComponent<EventSystem>();
        GameObject menu = Go("Menu", null);
        // Only Play is handed to Menu. Quit has just its own ButtonControl.
        Add<Menu>(menu, "_play", Btn("Play", menu).GetComponent<Button>());
        Btn("Quit", menu);
    }

    static void Intro()
    {
        GameObject intro = Go("Intro", null);
        // nextScene names the bedroom scene, build index 4, by its name. The video is 20 seconds
        // long.
        Add<IntroVideoManager>(intro, "videoPlayer", Add<VideoPlayer>(intro, "length", 20), "nextScene", "Quarto Abigail");
    }

    static void Loading()
    {
        GameObject screen = Go("LoadScreen", null);
        // The "Vamos la!" text starts inactive while the Carregando text is active. The transition
        // manager gets both, with a two-second minimum.
        GameObject ready = Txt("VamosLa", screen, "Vamos la!");
        ready.SetActive(false);
        Add<SceneTransitionManager>(screen, "minTime", 2, "vamosLa", ready, "carregandoText", Txt("Carregando", screen, "Carregando..."));
    }

    /// <summary>
    /// Hud comes first because it sets letterLock, which the safe's EnterPuzzle reads below. Items
    /// 0, 7 and 3 go one each under the day groups Dia1, Dia2 and Dia3.
    /// </summary>
    static void Quarto()
    {
        GameObject[] days = Hud(Vector3.zero, new Vector3(0, 0, 8));
        Walls(new Vector3(0, 0, 14), new Vector3(0, 0, -4), new Vector3(12, 0, 5), new Vector3(-12, 0, 5));
        Hidden("Abajur", 0, -2);
        PutItem(0, days[0], -4, 0);
        PutItem(7, days[1], -4, 0);
        PutItem(3, days[2], -4, 0);
        // A MoveP-tagged trigger leads to Sala with _id 1. Sala has the matching ParaQuarto zone
        // leading back.
        Add<Changer>(Zone("ParaSala", null, 0, 11, 1, "MoveP"), "_place", "Sala", "_id", 1);
        Zone("Cama", null, 4, 0, 1).AddComponent<Bed>();
        PutDoor(4, 5, 1);
        Add<EnterPuzzle>(Zone("Cofre", null, -4, 5, 1), "_puzzle", letterLock, "_id", 5);
        MeshRenderer wardrobe = Shape("Armario", null, 10, 2).GetComponent<MeshRenderer>();
        // Both Hide zones share the wardrobe's renderer: Esconde has _show false and Mostra has
        // _show true.
        Add<Hide>(Zone("Esconde", null, 8, 0, 1), "_child", new[] { wardrobe }, "_show", false);
        Add<Hide>(Zone("Mostra", null, 8, 4, 1), "_child", new[] { wardrobe }, "_show", true);
        Solid("Cadeira", null, -8, 0).AddComponent<BeShow>();
        Solid("Mesa", null, -8, 3).AddComponent<BeShow2>();
    }

    static void Sala()
    {
        // The spawns are at the origin and at (0, 0, -8). Hud also sets numberLock, which the
        // padlock below needs. Each day group gets its own flowers, Flores1 to Flores3, at local
        // (2, 0, -2).
        GameObject[] days = Hud(Vector3.zero, new Vector3(0, 0, -8));
        for (int i = 0; i < days.Length; i++)
            Shape("Flores" + (i + 1), days[i], 2, -2);
        Walls(new Vector3(0, 0, 16), new Vector3(0, 0, -18), new Vector3(22, 0, 0), new Vector3(-18, 0, 0));
        // i runs from -2 to 2, giving Vaso0 at x = -4 up to Vaso4 at x = 4. All sit at z = 9 and
        // start black.
        for (int i = -2; i <= 2; i++)
            Hidden("Vaso" + (i + 2), i * 2, 9);
        Add<Changer>(Zone("ParaQuarto", null, 0, -11, 1, "MoveP"), "_place", "Quarto Abigail", "_id", 1);
        // These four items sit at the scene root, outside any day group.
        PutItem(1, null, -6, 3);
        PutItem(4, null, 3, 3);
        PutItem(5, null, -11, -6);
        PutItem(2, null, 6, -6);
        PutDoor(-4, 5, 5);
        Add<EnterPuzzle>(Zone("Cadeado", null, 8, 6, 1), "_puzzle", numberLock, "_id", 8);
        Add<Broke>(Zone("Quebravel", null, 6, -4, 1), "_hiding", Shape("Esconderijo", null, 6, -5));
        // The box is a trigger zone tagged Box with a Rigidbody, and a child draws its cube.
        GameObject box = Zone("Caixa", null, -4, -3, 0.8f, "Box");
        box.AddComponent<Rigidbody>();
        Shape("CaixaModelo", box, 0, 0);
        box.AddComponent<Interact>();
        Sounding(Solid("Sino", null, 4, -2));
        GameObject birds = Go("Passaros", null), bird = Zone("Passaro", birds, -8, -6, 1, "Bird");
        // The bird sits on the sonar layer. Its first perch is at its own spot and its second is 6
        // units further along -x.
        bird.layer = SonarLayer;
        Add<Bird>(bird, "_speed", 3, "audioSource", Add<AudioSource>(bird, "clip", Clip("canto", 1)),
            "_places", new[] { Go("Poleiro1", birds, -8, -6), Go("Poleiro2", birds, -14, -6) });
        GameObject railway = Go("Ferrovia", null), train = Solid("Trem", railway, 20, -14);
        train.tag = "Train";
        train.AddComponent<Rigidbody>();
        Add<Train>(train, "_speed", 2);
        Sounding(train);
        // The train is deactivated only after all its components are set. The Station holds a
        // reference to it.
        train.SetActive(false);
        Add<Station>(Zone("Estacao", railway, 12, -16, 1), "_train", train);
        GameObject lever = Zone("Alavanca", railway, 12, -12, 1);
        lever.AddComponent<Handle>();
        GameObject trackB = Shape("TrilhoB", railway, 14, -12);
        // TrilhoB starts inactive while TrilhoA is active. The Desvio zone gets both tracks along
        // with the lever.
        trackB.SetActive(false);
        Add<Change>(Zone("Desvio", railway, 16, -14, 1), "_handler", lever, "_op1", Shape("TrilhoA", railway, 14, -16), "_op2", trackB);
        Add<Demonstration_MeshProcessing>(Go("Contornos", null), "g", new[] { Shape("CuboA", null, 10, 3), Shape("CuboB", null, 12, 3) }, "mat", Mat("Contorno"));
        GameObject radio = Go("Radio", null, -10, 3);
        Add<MusicChanger>(radio, "source", radio.AddComponent<AudioSource>(), "clips", new[] { Clip("radio", 30), Clip("final", 5) });
    }

    // The HUD that SceneControl uses, the spawn points, and the day's place groups, which it returns.
    static GameObject[] Hud(params Vector3[] spawns)
    {
        GameObject hud = Go("HUD", null);
        // Each gameplay scene gets its own EventSystem under the HUD, just as the menu has its
        // own.
        Go("EventSystem", hud).AddComponent<EventSystem>();
        // IconItem2, Day, Mind and Card are deactivated at the end. IconItem and Pointer, made
        // later inside the SceneControl call, stay active.
        GameObject icon2 = Img("IconItem2", hud), day = Txt("Day", hud), mind = Txt("Mind", hud), card = Img("Card", hud, "carta");
        string[] hints = { "Mova-se", "Cuidado", "Pegar", "Usar" };
        GameObject[] tips = hints.Select((h, i) => Txt("Tip" + i, hud, h)).ToArray();
        // One animation asset, at frame rate 0.5, swaps the first tip between its two walking
        // sprites.
        InterfaceAnimationParameters frames = ScriptableObject.CreateInstance<InterfaceAnimationParameters>();
        Engine.Set(frames, "_frameRate", 0.5f);
        Add<InterfaceAnimator>(tips[0], "_animParameters", frames, "_image", tips[0].AddComponent<Image>(), "_sprites", new[] { new Sprite("andar 1"), new Sprite("andar 2") });
        // Each tip gets its index, 0 to 3, in the same order as the hints.
        for (int i = 0; i < tips.Length; i++)
            Add<Tip>(tips[i], "_num", i);
        Add<ChangeFontOnMouseOver>(mind, "braile", fonts[0], "normal", fonts[1], "text", mind.GetComponent<Text>());
        GameObject quest = Txt("Quest", hud);
        Add<FontChanger>(quest, "_fonts", fonts);
        GameObject info = Go("ItemInfo", hud), bg = Go("BG", info);
        Panel(bg);

        // Pause and Options start inactive, while PauseMain stays active inside Pause.
        GameObject pause = Go("Pause", hud), main = Go("PauseMain", pause), options = Go("Options", pause), bag = Go("Bag", pause);
        foreach (string b in new[] { "Resume", "OptionsButton", "QuitButton" })
            Btn(b, main);
        Slider[] sliders = { Go("MasterVol", options).AddComponent<Slider>(), Go("FXVol", options).AddComponent<Slider>() };
        GameObject edit = Go("Edit", bag);
        Panel(edit);
        // Bag gets the shared Entrada template as _content and Edit as its detail panel.
        Add<Bag>(bag, "_handler", Go("List", bag), "_content", entry, "_edit", edit, "scrollView", bag.AddComponent<ScrollRect>());

        numberLock = Go("Lock", hud);
        GameObject[] wheels = Enumerable.Range(0, 3).Select(i => Go("Wheel" + i, numberLock)).ToArray();
        GameObject lockWin = Go("Win", numberLock);
        // The number padlock's code is 1, 2, 3. _try starts at 0, 0, 0, one slot per wheel.
        Add<Lock>(numberLock, "_psw", new[] { 1, 2, 3 }, "_try", new int[3], "_whells", wheels, "_puzzle", numberLock, "_win", lockWin);
        letterLock = Go("LetterLock", hud);
        GameObject[] letters = "ABCDEF".Select(c => Go(c.ToString(), letterLock)).ToArray();
        GameObject letterWin = Go("Win", letterLock), tryAgain = Go("TryAgain", letterLock);
        // The letter lock offers A to F and its code is C, A, F, E. A is passed as the first
        // letter.
        Add<LockAlfa>(letterLock, "_psw", new[] { "C", "A", "F", "E" }, "_puzzle", letterLock, "_win", letterWin,
            "_firstLetter", letters[0], "_lose", tryAgain);
        // Every wheel, letter and result object gets a Button.
        foreach (GameObject b in wheels.Concat(letters).Concat(new[] { lockWin, letterWin, tryAgain }))
            b.AddComponent<Button>();

        GameObject dayPlaces = Go("Dias", null);
        GameObject[] days = Enumerable.Range(1, 3).Select(i => Go("Dia" + i, dayPlaces)).ToArray();
        // _puzzle here is the number lock only. Each spawn point is a root object at its Vector3's
        // x and z, named Spawn0 onward.
        Add<SceneControl>(hud, "_iconItem", Img("IconItem", hud), "_iconItem2", icon2, "_puzzle", numberLock, "_showDay", day,
            "_pointer", Img("Pointer", hud, "ponteiro"), "_tips", tips, "_places", spawns.Select((s, i) => Go("Spawn" + i, null, s.x, s.z)).ToArray(),
            "_menus", new[] { pause, main, options }, "_dayPlaces", days, "_questTxt", quest.GetComponent<Text>(), "_sliders", sliders,
            "_itenInfo", info, "_midText", mind, "_card", card, "_showTime", 4, "_refreshTime", 6);
        // These objects are deactivated only after SceneControl has been given them, so it holds
        // references to objects that start hidden.
        foreach (GameObject g in tips.Concat(new[] { icon2, day, mind, card, info, pause, options, numberLock, letterLock, lockWin, letterWin, tryAgain }))
            g.SetActive(false);
        // The day groups stay active, and the caller parents its per-day objects under them.
        return days;
    }

    static void Panel(GameObject parent)
    {
        Img("ItemIcon", parent);
        Txt("ItemName", parent);
        Txt("Description", parent);
    }

    // A sonar-shaded group: the walls get the sonar material, and each hit on them rings on it.
    static void Walls(params Vector3[] at)
    {
        // Every wall is a child of Paredes and is marked important on SonarLayer. The sonar
        // material is set once, on the group.
        GameObject walls = Go("Paredes", null);
        walls.AddComponent<SimpleSonarShader_Parent>();
        Add<SimpleSonarShader_ExampleConfigureChildren>(walls, "SonarMaterial", Mat("Sonar"));
        for (int i = 0; i < at.Length; i++)
            Add<FadeShaderController>(Solid("Parede" + i, walls, at[i].x, at[i].z), "_isImportant", true).gameObject.layer = SonarLayer;
    }

    /// <summary>
    /// A lone solid at the root that starts black and sits on the sonar layer.
    /// </summary>
    static void Hidden(string name, float x, float z) =>
        Add<FadeShaderController>(Solid(name, null, x, z), "_startsBlack", true).gameObject.layer = SonarLayer;

    static void Sounding(GameObject g)
    {
        g.AddComponent<SonarObject>();
        // All sounding objects and the player share this one parameters asset, so they all detect
        // only SonarLayer.
        Add<SonarDetection>(g, "parameters", sonar);
    }

    static void PutItem(int id, GameObject parent, float x, float z)
    {
        GameObject g = Object.Instantiate(items[id], new Vector3(x, 0, z), Quaternion.identity);
        // The clone takes the template's name, which Find looks objects up by.
        g.name = "Item" + id;
        // A null parent leaves the clone at the root.
        g.transform.SetParent(parent?.transform);
    }

    static void PutDoor(float x, float z, int needs)
    {
        // The door's name carries the item it needs, so the Sala door is Porta5. Its two icons are
        // Aberta and Trancada.
        GameObject door = Zone("Porta" + needs, null, x, z, 1, "Door");
        Add<Door>(door, "_needItem", needs, "_icon", new[] { Img("Aberta", door, "aberta"), Img("Trancada", door, "trancada") });
    }

    static GameObject Wave<T>(string name, GameObject root) where T : Component
    {
        // A trigger cube tagged Showner, with a Rigidbody and T's _vStick set to (6, 6, 6). Onda
        // uses Showned and Som uses MakeSound.
        GameObject g = Shape(name, root, 0, 0);
        g.tag = "Showner";
        Add<SphereCollider>(g, "isTrigger", true);
        g.AddComponent<Rigidbody>();
        Add<T>(g, "_vStick", new Vector3(6, 6, 6));
        return g;
    }

    static GameObject Go(string name, GameObject parent, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        // The object is parented without keeping its world position and then placed, so x and z
        // are local to the parent and y is always 0.
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    // Adds a component, or takes the one that a RequireComponent added, and sets its fields by name.
    static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T c = g.GetComponent<T>() ?? g.AddComponent<T>();
        // Fields alternate name and value: Add<Text>(g, "text", t, "font", f) makes two Set calls,
        // at i = 0 and i = 2.
        for (int i = 0; i < fields.Length; i += 2)
            Engine.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static GameObject Zone(string name, GameObject parent, float x, float z, float radius, string tag = "Untagged")
    {
        GameObject g = Go(name, parent, x, z, tag);
        // A trigger sphere of the given radius. Tags such as Item, Door and MoveP tell the zones
        // apart.
        Add<SphereCollider>(g, "isTrigger", true, "radius", radius);
        return g;
    }

    static GameObject Shape(string name, GameObject parent, float x, float z)
    {
        GameObject g = Go(name, parent, x, z);
        Add<MeshFilter>(g, "mesh", cube);
        // Each shape gets its own material named after the object.
        Add<MeshRenderer>(g, "_material", Mat(name));
        return g;
    }

    static GameObject Solid(string name, GameObject parent, float x, float z)
    {
        GameObject g = Shape(name, parent, x, z);
        // A solid is a shape with a non-trigger sphere collider.
        g.AddComponent<SphereCollider>();
        return g;
    }

    static Material Mat(string name)
    {
        Material m = new Material(name);
        // Every material gets a white base colour and a green outline colour.
        m.SetColor("_Color", new Color(1, 1, 1));
        m.SetColor("_OutlineColor", new Color(0, 1, 0));
        return m;
    }

    static GameObject Txt(string name, GameObject parent, string text = "")
    {
        GameObject g = Go(name, parent);
        // Every text uses fonts[0], so Add must have made the fonts before any scene is built.
        Add<Text>(g, "text", text, "font", fonts[0]);
        return g;
    }

    static GameObject Img(string name, GameObject parent, string sprite = null)
    {
        GameObject g = Go(name, parent);
        // With no name the sprite is null, and Look then prints nothing for this Image.
        Add<Image>(g, "sprite", sprite == null ? null : new Sprite(sprite));
        return g;
    }

    static GameObject Btn(string name, GameObject parent)
    {
        GameObject g = Go(name, parent);
        // The Button is added inside the arguments, before ButtonControl. The label is a child
        // named Texto that shows the button's own name.
        Add<ButtonControl>(g, "_slcted", g.AddComponent<Button>(), "_text", Txt("Texto", g, name).GetComponent<Text>());
        return g;
    }

    /// <summary>
    /// Clips are blank; only the name and length are set, for example 60 seconds for each ambient
    /// track.
    /// </summary>
    static AudioClip Clip(string name, float length) => new AudioClip(name) { length = length };

    // A unit cube, four vertices a face, as an imported model has it.
    static Mesh Cube()
    {
        List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
        List<int> triangles = new List<int>();
        foreach (Vector3 n in new[] { Vector3.right, -Vector3.right, Vector3.up, -Vector3.up, Vector3.forward, -Vector3.forward })
        {
            // u and w span the face. Crossing up with a normal along y would give zero, so the two
            // y faces use forward instead.
            Vector3 u = Vector3.Cross(n.y != 0 ? Vector3.forward : Vector3.up, n), w = Vector3.Cross(n, u);
            int first = vertices.Count;
            // The corners run counterclockwise about n. The cross product of a triangle's edges
            // therefore points outward along n, which is the face normal MeshProcessor computes.
            foreach ((float a, float b) in new[] { (-1f, -1f), (1f, -1f), (1f, 1f), (-1f, 1f) })
            {
                // Each corner is n/2 ± u/2 ± w/2. For n = right, u = (0, 0, -1) and w = (0, 1, 0),
                // so the first corner is (0.5, -0.5, 0.5).
                vertices.Add((n + u * a + w * b) * 0.5f);
                normals.Add(n);
            }
            // There are two triangles per face, 12 over 24 vertices. Each cube corner appears as
            // three vertices with different normals, which MeshProcessor merges by position.
            triangles.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
        }
        return new Mesh { vertices = vertices.ToArray(), normals = normals.ToArray(), triangles = triangles.ToArray() };
    }
}
