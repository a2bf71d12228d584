/*
 * Drives the game from text commands. Command-line flag pairs pick the data folder, platform,
 * device id and signed-in player, Engine is reset, the scene builders are registered, Splash is
 * loaded and one frame is stepped. Each line from standard input then has anything after '#'
 * dropped, is split into words and goes to Execute, until input ends or the application asks to
 * quit. Tap and show share Find, which resolves names against Engine.AllObjects. Tap calls a
 * public method found by reflection, and Argument converts its one optional argument.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: loads Splash, runs frames, and turns typed commands into the taps,
/// stick moves and keys a player gives.
/// </summary>
public static class Program
{
    /// <summary>
    /// Time step of 1/30 handed to every Engine.Frame and Engine.Run call made here.
    /// </summary>
    const float FrameLength = 1f / 30f;

    public static void Main(string[] args)
    {
        string platform = "Editor", device = null, player = null;
        string data = Path.Combine(Path.GetTempPath(), "ar-slingshot");
        // Flags are read in pairs, so a last word with no value after it is ignored, and an
        // unknown flag still consumes the next word: --x 1 --platform Android still picks Android.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform") platform = args[i + 1];
            else if (args[i] == "--device") device = args[i + 1];
            else if (args[i] == "--player") player = args[i + 1];
            else if (args[i] == "--data") data = args[i + 1];
        }
        Engine.Reset(data);
        // Android and Ios pick those platforms, and anything else, including the default Editor,
        // becomes LinuxEditor. This must be set before Splash loads, because BuildSplash reads it
        // to set the PlayFabManager platform flags.
        Application.platform = platform == "Android" ? RuntimePlatform.Android : platform == "Ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxEditor;
        // Without --device the current identifier is left as it is, while the player name below is
        // assigned even when it is null.
        if (device != null) SystemInfo.deviceUniqueIdentifier = device;
        Social.devicePlayer = player;
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Engine.Frame(FrameLength);
        while (!Application.quitRequested)
        {
            // The prompt is written only at an interactive console, so piped scripts print no
            // prompts.
            if (!Console.IsInputRedirected) Console.Write("> ");
            string line = Console.ReadLine();
            // ReadLine gives null at end of input, which ends the loop even when no quit was
            // requested.
            if (line == null) break;
            // For example "tap Play  Start # go" becomes [tap, Play, Start], and a blank or
            // comment-only line becomes an empty array, which Execute ignores.
            Execute(line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void Execute(string[] words)
    {
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(words[1]), FrameLength);
                break;
            case "tap":
                Tap(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "stick":
                // Sets the TCK axis named Joystick to x then y, as in stick 0.5 -1.
                TCKInput.SetAxis("Joystick", new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "key":
                // Key names match without regard to case, so key escape gives KeyCode.Escape.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "show":
                GameObject target = words.Length > 1 ? Find(words[1]) : null;
                // With a name, only that object's subtree is printed, or a message if nothing has
                // the name; with no name, every root object is printed.
                if (words.Length > 1 && target == null) Console.WriteLine("no object named " + words[1]);
                else if (target != null) Show(target.transform, "");
                else foreach (GameObject root in Engine.AllObjects.Where(go => go.transform.parent == null)) Show(root.transform, "");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes 0.5 parse the same under any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>The active object of that name if there is one, else an inactive one.</summary>
    static GameObject Find(string name)
    {
        // OrderBy is stable, so among objects of equal activity the order of Engine.AllObjects
        // decides. The result is null when no object has the name.
        return Engine.AllObjects.Where(go => go.name == name).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    /// <summary>Calls the method on the object or one of its components, as a wired button does.</summary>
    static void Tap(string objectName, string methodName, string argument)
    {
        GameObject target = Find(objectName);
        if (target == null)
        {
            Console.WriteLine("no object named " + objectName);
            return;
        }
        // The GameObject is searched first, then its components in GetComponents order. A public
        // instance method qualifies, inherited ones included, when its name matches and it takes
        // no parameters without an argument, or exactly one with one.
        var candidates = new object[] { target }.Concat(target.GetComponents<Component>())
            .SelectMany(owner => owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1))
                .Select(m => new { owner, method = m }));
        // The first candidate wins, so when several owners or overloads match, the argument is
        // converted to the parameter type of whichever comes first.
        var call = candidates.FirstOrDefault();
        if (call == null)
        {
            Console.WriteLine("no method " + methodName + " on " + objectName);
            return;
        }
        object[] args = argument == null ? new object[0] : new[] { Argument(call.method.GetParameters()[0].ParameterType, argument) };
        try
        {
            call.method.Invoke(call.owner, args);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown inside the called method arrive wrapped; the inner one is logged
            // and the command loop goes on.
            Debug.LogException(e.InnerException);
        }
    }

    static object Argument(Type type, string word)
    {
        // A GameObject parameter is resolved by name through Find, giving null when nothing
        // matches.
        if (type == typeof(GameObject)) return Find(word);
        if (type == typeof(string)) return word;
        if (type == typeof(bool)) return bool.Parse(word);
        // Other types are parsed as a float and converted, and Convert rounds half to even, so an
        // int parameter given 2.5 receives 2 and given 2.6 receives 3.
        return Convert.ChangeType(Number(word), type, CultureInfo.InvariantCulture);
    }

    static void Show(Transform transform, string path)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!transform.gameObject.activeInHierarchy) return;
        // Paths start with a slash: child Hud under root Canvas prints as /Canvas/Hud.
        path = path + "/" + transform.name;
        string line = path;
        Text text = transform.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Image image = transform.GetComponent<Image>();
        // Fill is printed with two decimals, so 0.5 shows as fill=0.50.
        if (image != null) line += " sprite=" + (image.sprite != null ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        RawImage rawImage = transform.GetComponent<RawImage>();
        Renderer renderer = transform.GetComponent<Renderer>();
        // A RawImage's texture is used in preference to a Renderer's when an object has both.
        Texture texture = rawImage != null ? rawImage.material.mainTexture : renderer != null ? renderer.material.mainTexture : null;
        if (texture != null) line += " texture=" + texture.GetType().Name + " " + texture.width + "x" + texture.height;
        WebCamTexture webCam = texture as WebCamTexture;
        if (webCam != null && webCam.isPlaying) line += " playing";
        Button button = transform.GetComponent<Button>();
        if (button != null) line += button.interactable ? " interactable" : " not-interactable";
        Console.WriteLine(line);
        foreach (Transform child in transform) Show(child, path);
    }
}
