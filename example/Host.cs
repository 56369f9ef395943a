/*
 * Drives the game from text commands. Boot resets the engine, puts script statics back to their
 * launch values, installs a scene builder callback that tracks the scene number and counts loads,
 * then builds the SDK object and the first scene, with one frame after each. Do parses one command
 * and turns it into touches, keys, collider contacts, direct calls on scripts or engine messages.
 * It steps frames and answers with Status or a short message. Status finds live objects by name to
 * summarise the current scene, and it drains the recorded sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host plays the engine's part: it launches the game, runs frames, turns typed commands into touches,
// keys, contacts and button clicks, and tells what the player would see.
public class Host
{
    /// <summary>
    /// One fixed step of 1/60 s; every frame the host runs advances the engine by exactly this
    /// much, so "seconds 1" is 60 frames.
    /// </summary>
    public const float Frame = 1f / 60f;
    /// <summary>
    /// Number of the scene last built through SceneManager.Builder; Status chooses its report by
    /// it.
    /// </summary>
    public int Scene;
    // The scripts' statics as a launch finds them, put back at every launch in this process.
    private static Dictionary<FieldInfo, object> launchValues;
    /// <summary>
    /// Counts scene builds; Do compares it before and after a command to tell whether a load
    /// happened.
    /// </summary>
    private int loads;

    // A launch: fresh engine and script statics, prefs from the file, the SDKManeger's first frame (where it
    // asks to be kept across loads), then the first scene (the run unless another is named).
    public void Boot(string prefsPath, int firstScene = Scenes.Run)
    {
        Engine.Reset(prefsPath);
        // The snapshot is taken only on the first Boot in the process; later Boots reuse it.
        if (launchValues == null)
        {
            launchValues = new Dictionary<FieldInfo, object>();
            // Only MonoBehaviour types in the assembly that holds PlayerMovement are scanned; no
            // other type's statics are touched.
            foreach (Type t in typeof(PlayerMovement).Assembly.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t)))
            {
                // Running the static constructor first makes fields with initializers hold their
                // initialized values when they are read.
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) launchValues[f] = f.GetValue(null);
            }
        }
        // Restoring runs on every Boot, the first included, before any scene is built.
        foreach (KeyValuePair<FieldInfo, object> field in launchValues) field.Key.SetValue(null, field.Value);
        // Scene and loads are updated before the objects are made, so Scene already names the
        // scene while it is being built.
        SceneManager.Builder = n =>
        {
            Scene = n;
            loads++;
            Scenes.Build(n);
        };
        Engine.Build(Scenes.BuildSdk);
        Frames(1);
        Engine.Load(firstScene);
        Frames(1);
    }

    public void Frames(int n)
    {
        // Zero or a negative n runs no frames.
        for (int i = 0; i < n; i++) Engine.Step(Frame);
    }

    // Runs one command and answers with the status line, or with a short message when the command is wrong.
    public string Do(string line)
    {
        // Runs of spaces are ignored; a blank line runs no frame and only reports status.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return Status();
        int loaded = loads;
        string answer = null;
        try
        {
            switch (w[0])
            {
                case "frames": Frames(int.Parse(w[1])); break;
                // Seconds become the nearest whole frame count: 0.5 / (1/60) = 30 frames, and 0.01
                // gives 0.6, which rounds to 1.
                case "seconds": Frames((int)Math.Round(float.Parse(w[1]) / Frame)); break;
                // Three one-frame touches at x 200 that start at y 300 and move to 500 for up or
                // 100 for down, a 200-pixel drag. Any other direction fails the guard and falls to
                // unknown command.
                case "swipe" when w.Length == 2 && (w[1] == "up" || w[1] == "down"):
                    Touch(TouchPhase.Began, 300);
                    Touch(TouchPhase.Moved, w[1] == "up" ? 500 : 100);
                    Touch(TouchPhase.Ended, w[1] == "up" ? 500 : 100);
                    break;
                case "tap":
                    Touch(TouchPhase.Began, 300);
                    Touch(TouchPhase.Ended, 300);
                    break;
                case "back": Key(KeyCode.Escape); break;
                // Key names parse without regard to case; Escape is refused here, so it only comes
                // in through "back".
                case "key" when w.Length == 2 && Enum.TryParse(w[1], true, out KeyCode key) && key != KeyCode.Escape: Key(key); break;
                case "meet":
                // The rest of the line is rejoined with single spaces, so object names may contain
                // spaces.
                case "leave": answer = Contact(w[0] == "meet", string.Join(' ', w.Skip(1))); break;
                // The optional number after the button name reaches the button and defaults to 0.
                case "click" when w.Length >= 2: answer = Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 0); break;
                case "background":
                case "foreground": Engine.SendAll("OnApplicationPause", w[0] == "background"); break;
                // Only scene numbers from Home to TankDemo are accepted. If the load goes through
                // SceneManager.Builder, the check below adds a second frame.
                case "load" when w.Length == 2 && int.TryParse(w[1], out int n) && n >= Scenes.Home && n <= Scenes.TankDemo:
                    SceneManager.LoadScene(n);
                    Frames(1);
                    break;
                case "quit":
                    Engine.SendAll("OnApplicationQuit");
                    // Returns before the load check and the status line, so no further frame runs.
                    return "quit";
                default: return "unknown command: " + line;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            return "could not do \"" + line + "\": " + e.Message;
        }
        // A scene that has just loaded gets its first frame.
        if (loads != loaded) Frames(1);
        // A null answer (a click, meet or leave that went through) gets the status line instead.
        return answer ?? Status();
    }

    private void Touch(TouchPhase phase, float y)
    {
        // Replaces the touch list with a single touch, then steps one frame so scripts can read
        // it.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(200, y) } };
        Frames(1);
    }

    private void Key(KeyCode key)
    {
        Input.keysDown.Add(key);
        Frames(1);
    }

    // "NAME" is the runner's body and NAME; "A with B" two others. Of the objects with a name, the first
    // that can touch the other side now meets it; leaving parts the ones that touch.
    private string Contact(bool meet, string names)
    {
        // "Coin" gives one part, so first is Player and second is Coin; "Enemy with Ground" gives
        // Enemy and Ground.
        string[] pair = names.Split(" with ");
        string first = pair.Length > 1 ? pair[0] : "Player", second = pair[pair.Length - 1];
        List<Collider2D> a = Colliders(first), b = Colliders(second);
        if (a.Count == 0 || b.Count == 0) return "no object with a collider is called " + (a.Count == 0 ? first : second);
        // Meeting tries the pairs in order and stops at the first that Physics2D.Meet accepts;
        // leaving calls Part on every pair.
        foreach (Collider2D one in a)
            foreach (Collider2D other in b)
            {
                if (!meet) Physics2D.Part(one, other);
                else if (Physics2D.Meet(one, other)) return null;
            }
        // A meet where no pair succeeded reports the failure with the status; leave always ends
        // with null.
        return meet ? first + " and " + second + " do not touch now (ignored or switched off) | " + Status() : null;
    }

    private static List<Collider2D> Colliders(string name) =>
        GameObject.FindAll(g => g.name == name).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();

    // The scene's UI buttons.
    private string Click(string action, int n)
    {
        // GameManeger and Player are looked up with null-conditionals, so in scenes without them
        // their buttons fall to the no-button answer, while the store buttons are offered in every
        // scene.
        GameManeger game = GameObject.Find("GameManeger")?.GetComponent<GameManeger>();
        PlayerMovement runner = GameObject.Find("Player")?.GetComponent<PlayerMovement>();
        IAPPurchaser store = GameObject.Find("SDKManeger").GetComponent<IAPPurchaser>();
        Action press = action switch
        {
            "Pause" when game != null => game.Pause,
            "PlayAgain" when game != null => game.PlayAgain,
            "Home" when game != null => game.Home,
            "Revive" when runner != null => runner.Revive,
            "handlePopup" when runner != null => () => runner.handlePopup(n),
            "BuyPet" => () => DataManeger.BuyPet(n),
            "SwitchPet" => () => PetManeger.SwitchPet(n),
            "Upgrade" => () => DataManeger.PowerupManeger(n),
            "Spend" => () => DataManeger.UpdateLeaderBoard(4, n),
            "BuyCoins" => () => store.BuyConsumable(n, null),
            "BuyNoAds" => () => store.BuyNonConsumable(0),
            "Restore" => store.RestorePurchases,
            _ => null,
        };
        if (press == null) return "no button " + action + " in this scene";
        // The button runs directly, then one frame lets the scene react before the status is read.
        press();
        Frames(1);
        return null;
    }

    public string Status()
    {
        // Sounds played since the last status are joined and then cleared, so each is reported
        // once.
        string sounds = string.Join(" ", AudioSource.Played);
        AudioSource.Played.Clear();
        string line = "scene " + Scene + " | ";
        if (Scene == Scenes.Run)
        {
            PlayerMovement p = GameObject.Find("Player").GetComponent<PlayerMovement>();
            PowerUps powers = p.GetComponentInChildren<PowerUps>();
            // A popup is listed when GameObject.Find finds an object with its name.
            string[] popups = { "TutorialPopUp", "PausePopUp", "CountDown", "RevivePopUp", "BuyCoinsPopup", "Shop", "GameOverPopUp", "TapToStartText" };
            string[] active =
            {
                powers.Shield ? "Shield" : null, powers.Magnet ? "Magnet" : null, powers.power2x ? "2x" : null,
                p.Flying ? "bonus flight" : p.DepleteCoinBar ? "pet " + PetManeger.SelectedPet : null,
            };
            // Bonus flight wins over the pet entry when both flags are set. The bar shows
            // fillAmount to two decimals, and the level lists root objects tagged Platform with
            // their x.
            line += Statemachine.selectedState + (p.Alive ? "" : " (dead)")
                + " | score " + Mathf.Round(p.ScoreCount) + " | coins " + p.CoinsCount + " | health " + p.Health + "/" + p.TotalHealth
                + " | bar " + p.PowerBar.fillAmount.ToString("0.00") + " | anim " + p.anim?.state + " | pos " + (Vector2)p.transform.position
                + " | popups: " + Join(popups.Where(n => GameObject.Find(n) != null)) + " | powers: " + Join(active.Where(s => s != null))
                + " | level: " + string.Join(", ", GameObject.FindAll(g => g.tag == "Platform" && g.transform.parent == null).Select(g => g.name + " at " + g.transform.position.x));
        }
        else if (Scene == Scenes.Home)
            line += "home | coin text \"" + GameObject.Find("Main Camera").GetComponent<StarUp>().CoinText.text + "\"";
        else
        {
            // Any scene other than Run or Home is reported as the tank demo.
            GameObject tank = GameObject.Find("Tank");
            TrailRenderer_Base exhaust = GameObject.Find("Exhaust").GetComponent<TrailRenderer_Base>();
            line += "tank demo | tank " + tank.transform.position
                + " | track offset " + tank.GetComponent<TankAlwaysForward>().TrailMaterial.mainTextureOffset.x.ToString("0.00")
                + " | shell " + (GameObject.Find("Shell(Clone)") is GameObject shell ? "at " + shell.transform.position : "none")
                + " | trail points " + exhaust.Points.Count + (exhaust.Points.Count > 0 ? ", oldest smoke at " + exhaust.Points[0].Position : "");
        }
        return line + (sounds == "" ? "" : " | sounds: " + sounds);
    }

    private static string Join(IEnumerable<string> items)
    {
        // Items are comma-separated with no spaces; an empty list shows as "-".
        string s = string.Join(",", items);
        return s == "" ? "-" : s;
    }
}
