/*
 * Assembles one level's objects and components as a scene would, wires their references to each
 * other, and then plays the level from text commands. The constructor resets the engine's static
 * state, creates every object and plays one frame, so each behaviour gets its Awake, Start and a
 * first Update. Command turns one line into frames, a click or a message sent to a named object.
 * Main feeds it standard input and prints Status after each line.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The example host: builds one level as its scene would, then plays it from commands on standard input.
public class Level
{
    public ScriptControlGame game;
    public GameObject uiDie, uiFinal, set, pj, animal, bubbles, sound;
    public Rigidbody2D rb;
    public Animator animator;
    public AudioSource music, audio;

    public Level(int number)
    {
        // This call must come first. It empties the static scene list that each new GameObject
        // joins, so calling it any later would drop this level's objects.
        Engine.Load();
        GameObject control = new GameObject("Control");
        game = control.AddComponent<ScriptControlGame>();
        control.AddComponent<ScriptFPS>();
        music = control.AddComponent<AudioSource>();
        music.clip = Clip("music");
        music.Play();
        game.camara = new GameObject("Camera").AddComponent<Camera>();
        game.UIDie = uiDie = new GameObject("UIDie");
        game.UIFinal = uiFinal = new GameObject("UIFinal");
        uiDie.SetActive(false);
        uiFinal.SetActive(false);
        game.set = set = new GameObject("Set");
        ScriptSet scrSet = set.AddComponent<ScriptSet>();
        scrSet.scrControlGame = game;
        scrSet.finalPosition = new Vector3(-40, 0, 0);
        pj = new GameObject("PJ");
        rb = pj.AddComponent<Rigidbody2D>();
        animator = pj.AddComponent<Animator>();
        audio = pj.AddComponent<AudioSource>();
        pj.AddComponent<BoxCollider2D>();
        pj.AddComponent<CapsuleCollider2D>();
        ScriptPJ scrPJ = pj.AddComponent<ScriptPJ>();
        scrPJ.scrControlGame = game;
        scrPJ.jumpSound = Clip("jump");
        scrPJ.soundSmoke = Clip("smoke");
        scrPJ.soundDie = Clip("die");
        scrPJ.soundLevelWin = Clip("win");
        // The value 2 picks ScriptGame2, and any other number gives ScriptGame1.
        if (number == 2) control.AddComponent<ScriptGame2>().scrPJ = scrPJ;
        else control.AddComponent<ScriptGame1>().scrPJ = scrPJ;
        // Other returns this same object for the tag "Animal" instead of making a new one.
        scrPJ.animal = animal = new GameObject("Animal") { tag = "Animal" };
        animal.AddComponent<Animator>();
        animal.AddComponent<BoxCollider2D>();
        animal.AddComponent<ScriptAnimal>();
        scrPJ.GOGeneratorSmoke = new GameObject("GeneratorSmoke");
        scrPJ.GOGeneratorSmoke.AddComponent<ScriptGeneratorSmoke>().smokePrefab = new GameObject("Smoke");
        bubbles = new GameObject("Bubbles");
        bubbles.AddComponent<ScriptParallax>().bubbles = bubbles.AddComponent<RawImage>();
        sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        ScriptSound scrSound = sound.AddComponent<ScriptSound>();
        scrSound.soundRace = Clip("race");
        scrSound.bubblePops = Clip("pop");
        new GameObject("Privacy").AddComponent<ScriptPrivacy>();
        // Runs Awake and Start on everything added above, then one Update, which leaves Time.time
        // at 1/60 s.
        Engine.Frame();
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Any tag other than "Animal" adds a new object to the scene on each call. That object gets a
    /// BoxCollider2D so the enter and exit commands find a Collider2D.
    /// </summary>
    GameObject Other(string tag)
    {
        if (tag == "Animal") return animal;
        GameObject other = new GameObject(tag) { tag = tag };
        other.AddComponent<BoxCollider2D>();
        return other;
    }

    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A line without exactly two or three words gets an empty command, so words[1] is never
        // read out of range. That is why a lone "click" is matched on the whole line.
        string command = words.Length == 2 || words.Length == 3 ? words[0] : "";
        // Rounds seconds times 60 to whole frames, so "wait 4.8" plays 288 frames and "wait 0.005"
        // plays none. The invariant culture reads the decimal point the same way in every locale.
        // A number that fails to parse falls through to the unknown-command message.
        if (command == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--) Engine.Frame();
        else if (line.Trim() == "click")
        {
            // The press lasts exactly one frame, because Frame clears the button at its end.
            Input.PressLeftButton();
            Engine.Frame();
        }
        else if (command == "hit") pj.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Other(words[1]) });
        else if (command == "leave") pj.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = Other(words[1]) });
        else if (command == "enter") pj.SendMessage("OnTriggerEnter2D", Other(words[1]).GetComponent<Collider2D>());
        else if (command == "exit") pj.SendMessage("OnTriggerExit2D", Other(words[1]).GetComponent<Collider2D>());
        else if (command == "send" && words.Length == 3 && GameObject.Find(words[1]) is GameObject target) target.SendMessage(words[2]);
        else Console.WriteLine("unknown command: " + line);
    }

    public string Status()
    {
        // The invariant culture keeps the decimal point as "." in every locale.
        return FormattableString.Invariant($"{Time.time:0.00}s {game.gameState} set x {set.transform.position.x:0.00} velocity {rb.velocity.x:0.00},{rb.velocity.y:0.00} kinematic {rb.isKinematic} gravity {rb.gravityScale} uv y {bubbles.GetComponent<RawImage>().uvRect.y:0.000} fps {Application.targetFrameRate}");
    }

    static void Main(string[] args)
    {
        Level level = new Level(args.Length > 0 && args[0] == "2" ? 2 : 1);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            level.Command(line);
            Console.WriteLine(level.Status());
        }
    }
}
