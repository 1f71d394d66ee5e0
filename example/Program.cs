// Does Unity's part: builds scenes and turns commands into button presses, hits and passing time.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Load rebuilds both on every scene change; button stays null in scene 0, so a hit command
    /// does nothing there.
    /// </summary>
    private static LevelLoader loader;
    private static GameObject button;

    public static void Main(string[] args)
    {
        // The clock is static and Main may run several times in one process, as the tests do, so
        // it starts from zero here.
        MonoBehaviour.time = 0;
        Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ');
            try
            {
                switch (words[0])
                {
                    case "next": loader.LoadeNext(); break;
                    case "skip": loader.Skiplevel(); break;
                    case "reload": loader.Reload(); break;
                    case "last": loader.OpenLast(); break;
                    case "scene": loader.LoadScene(int.Parse(words[1])); break;
                    case "check": loader.LevelCheck(); break;
                    case "hint": loader.AnalyticsHint(); break;
                    case "hit": button?.SendMessage("OnCollisionEnter2D", new Collision2D()); break;
                    case "wait":
                        // Invariant culture makes "0.4" parse the same in any locale. RunUntil
                        // stops early when a scene load is requested. LoadRequested then rebuilds
                        // the scene, and the loop runs the new scene's coroutines toward the same
                        // end: a load at 1.2 inside wait 2 leaves 0.8 seconds for the new scene.
                        var end = MonoBehaviour.time + float.Parse(words[1], CultureInfo.InvariantCulture);
                        do
                        {
                            MonoBehaviour.RunUntil(end);
                        }
                        while (LoadRequested());
                        break;
                    default: Console.WriteLine("Commands: next, skip, reload, last, scene N, check, hint, hit, wait SECONDS"); break;
                }
            }
            catch (Exception e)
            {
                // Bad input, such as a missing or non-numeric argument, is printed and the loop
                // goes on to the next command.
                Console.WriteLine(e);
            }
            // Commands such as next may request a load outside a wait, and it is applied here
            // before the next command.
            LoadRequested();
        }
    }

    private static bool LoadRequested()
    {
        if (SceneManager.requested is not int index)
        {
            return false;
        }
        Load(index);
        return true;
    }

    /// <summary>
    /// Scene N above 0 also gets a GameManager with levelID N−1 (scene 4 gives 3) and the button.
    /// </summary>
    private static void Load(int index)
    {
        GameObject.all.Clear();
        MonoBehaviour.StopAll();
        SceneManager.requested = null;
        new GameObject("Ads") { tag = "Ads" }.AddComponent<MainMenu2>();
        loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        loader.loading = new GameObject("Loading");
        button = null;
        if (index > 0)
        {
            new GameObject("GameManager").AddComponent<GameManager>().levelID = index - 1;
            button = new GameObject("Button");
            button.AddComponent<Animator>();
            button.AddComponent<ButtonSwith>().switcher = new GameObject("Switcher");
        }
        var objects = GameObject.all.ToArray();
        // Awake runs on every object in the snapshot before any Start does.
        Array.ForEach(objects, o => o.SendMessage("Awake"));
        Array.ForEach(objects, o => o.SendMessage("Start"));
    }
}
