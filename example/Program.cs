// The engine's part, and no more: builds the scene that Unity would load from its assets, registers
// the prefabs, then runs frames and delivers the keys, contacts, animation events and button clicks
// typed on standard input, one command a line (see README.md).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds the scene once, then carries out each line of standard input as a command until input
    /// ends, flushing after each so its output appears before the next line is read.
    /// </summary>
    public static void Main(string[] args)
    {
        // The first argument picks the starting scene, 1 when none is given; an argument that is
        // not a whole number makes int.Parse throw before anything is built.
        Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Do(line);
            Console.Out.Flush();
        }
    }

    // Empties the scene and builds it anew, starting in scene number `scene` (boxleft's SceneName).
    public static void Build(int scene)
    {
        Engine.Clear();
        // A fixed seed makes the Random.Range draws come in the same order on every run, so the
        // same commands give the same output.
        UnityEngine.Random.InitState(1);
        GameObject player = Make("Player", typeof(Player), typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource), typeof(Rigidbody2D), typeof(Collider2D));
        player.tag = "Player";
        player.transform.position = new Vector3(0, -1, 0);
        // The attack trigger is the player's own collider, which starts disabled.
        player.GetComponent<Player>().AttackTrigger = player.GetComponent<Collider2D>();
        player.GetComponent<Collider2D>().enabled = false;

        Make("Canvas", typeof(Canvas));
        foreach (string name in new[] { "PlayerBl", "Playerl", "HushenBlood", "ChijiaoBlood", "MoyingBlood", "MowangBlood" })
        {
            Make(name, typeof(Image));
        }
        foreach (string name in new[] { "PlayerBlText", "PlayerBlTextM", "PlayerlText", "PlayerlTextM", "zhongshang", "HushenBloodText", "ChijiaoBloodText", "MoyingBloodText", "MowangBloodText" })
        {
            Make(name, typeof(Text));
        }
        GameObject.Find("zhongshang").GetComponent<Text>().enabled = false;
        // Alpha 0 hides these groups; Knapsack.DisplaySwitch flips its own group between 0 and 1.
        Make("zuihouyidao", typeof(CanvasGroup)).GetComponent<CanvasGroup>().alpha = 0;
        Make("Knapsack", typeof(Knapsack), typeof(CanvasGroup)).GetComponent<CanvasGroup>().alpha = 0;
        foreach (string name in new[] { "Loading", "attackx", "skill1x", "mattackx" })
        {
            Make(name, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
        }
        for (int i = 1; i <= 8; i++)
        {
            Make("Snow" + i, typeof(SpriteRenderer));
        }

        // The number is set after Make returns, and Boxright copies it from boxleft on each of its
        // Updates.
        Make("boxleft", typeof(Boxleft)).GetComponent<Boxleft>().SceneName = scene;
        Make("boxright", typeof(Boxright));
        Make("Box01", typeof(Box01));
        Make("Enemy", typeof(EnemyManager));
        Make("BaoshiT", typeof(BaoshiManager));
        Make("SceneM", typeof(AudioSource)).GetComponent<AudioSource>().Play();
        // Camera.main finds the camera by this tag, and the run command needs it after every
        // frame.
        Make("Main Camera", typeof(Camera)).tag = "MainCamera";
        Make("Background", typeof(BMove));
        Make("Effect", typeof(Animator), typeof(EffectManager));

        Type[] bosses = { typeof(Hushen), typeof(Chijiao), typeof(Moying), typeof(Mowang) };
        for (int i = 0; i < bosses.Length; i++)
        {
            // Each boss is named after its class, so commands can reach it as Hushen, Chijiao,
            // Moying or Mowang, and the four stand in a row at x = 10, 20, 30 and 40.
            Make(bosses[i].Name, bosses[i], typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource)).transform.position = new Vector3(10 * (i + 1), -1, 0);
        }

        // Make puts each of these in the scene and Engine.Prefab takes it out again, so they are
        // reachable only through Resources.Load by these paths, with their inspector fields
        // already filled.
        Engine.Prefab("Prefabs/Enemy/Shuizhiling", Make("Shuizhiling", typeof(ShuiE), typeof(Animator), typeof(SpriteRenderer)));
        Engine.Prefab("Prefabs/Enemy/Slime", Make("Slime", typeof(Slime), typeof(Animator), typeof(SpriteRenderer)));
        Engine.Prefab("Prefabs/Enemy/jingying", Make("jingying", typeof(Jingying), typeof(Animator), typeof(SpriteRenderer)));
        GameObject skill2 = Make("skill2", typeof(SpriteRenderer), typeof(Collider2D));
        skill2.tag = "PlayerSkill";
        Engine.Prefab("Prefabs/Skill/skill2", skill2);
    }

    // An object with these components and the inspector's fields set: each Animator field to the
    // object's own Animator, each AudioClip field to a placeholder clip named after the field.
    static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type type in components)
        {
            // The component types are known only at run time, so the generic AddComponent is
            // called by reflection.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        }
        // Fields are filled only after every component is added, so an Animator listed after the
        // script is still found; only public fields are set, and an Animator field gets null when
        // the object has no Animator.
        foreach (Component c in go.GetComponents().Where(c => c is MonoBehaviour))
        {
            foreach (FieldInfo f in c.GetType().GetFields())
            {
                if (f.FieldType == typeof(Animator))
                {
                    f.SetValue(c, go.GetComponent<Animator>());
                }
                if (f.FieldType == typeof(AudioClip))
                {
                    f.SetValue(c, new AudioClip { name = f.Name });
                }
            }
        }
        return go;
    }

    // Carries out one command: press, hold, release, run, send or show.
    public static void Do(string line)
    {
        // Lines of fewer than two words, a bare run or show among them, are ignored.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length < 2)
        {
            return;
        }
        if (w[0] == "press")
        {
            // A key name that KeyCode lacks makes Enum.Parse throw, and since nothing here catches
            // it, the program stops.
            Input.Press(Enum.Parse<KeyCode>(w[1]));
        }
        else if (w[0] == "hold")
        {
            Input.Hold(Enum.Parse<KeyCode>(w[1]));
        }
        else if (w[0] == "release")
        {
            Input.Release(Enum.Parse<KeyCode>(w[1]));
        }
        else if (w[0] == "run")
        {
            // Time is cut into 0.02-second frames and rounded to even on halves: run 1 gives 50
            // frames, while run 0.01 gives 0.5 and so no frame at all.
            for (int i = 0; i < Math.Round(float.Parse(w[1]) / 0.02f); i++)
            {
                Engine.Frame(0.02f);
                // After each frame the camera takes the player's x and keeps its own y and z.
                Transform camera = Camera.main.transform;
                camera.position = new Vector3(GameObject.Find("Player").transform.position.x, camera.position.y, camera.position.z);
            }
        }
        else if (w[0] == "send" && w.Length > 2)
        {
            // The form is send target method [other]: the method is called on each script of
            // target with other's Collider2D, or with null when no other is named; an other that
            // is named but missing sends nothing.
            GameObject target = Find(w[1]);
            GameObject other = w.Length > 3 ? Find(w[3]) : null;
            if (target != null && (w.Length == 3 || other != null))
            {
                target.SendMessage(w[2], other == null ? null : other.GetComponent<Collider2D>());
            }
        }
        else if (w[0] == "show")
        {
            Show(w[1]);
        }
    }

    /// <summary>
    /// Looks an object up by name and prints a notice when none matches, so callers need only check
    /// for null.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no object named " + name);
        }
        return go;
    }

    /// <summary>
    /// Prints the object's position and scale, then one line for each component but Transform with
    /// all of its fields, and last the scene asked for, or none.
    /// </summary>
    static void Show(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return;
        }
        Console.WriteLine(go.name + " position " + go.transform.position + " scale " + go.transform.localScale);
        foreach (Component c in go.GetComponents().Where(c => !(c is Transform)))
        {
            string line = c.GetType().Name + ":";
            // Walks up from the component's own type and stops at Component, so private and
            // inherited fields appear, but gameObject and name do not.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // Lists and arrays print as [a, b]; strings are left whole even though they
                    // enumerate too.
                    line += " " + f.Name + "=" + (v is IEnumerable && !(v is string) ? "[" + string.Join(", ", ((IEnumerable)v).Cast<object>()) + "]" : v);
                }
            }
            Console.WriteLine(line);
        }
        Console.WriteLine("scene asked for: " + (SceneManager.requested ?? "none"));
    }
}
