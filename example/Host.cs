// Stand-in for the Unity player: runs the frame loop on the engine stand-in, takes the typed
// commands of ../README.md as input and prints the screen as text. The tests drive it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace Example
{
    public class Host
    {
        static Dictionary<FieldInfo, object> initialStatics;
        static Host current;
        readonly Assets assets = new Assets();
        int errorsShown;

        public bool Ended { get; private set; }

        // A new host is a fresh start of the game: the scripts' static fields go back to their
        // initial values, and the engine to an empty world.
        public Host(string prefsFile = null)
        {
            RestoreStatics();
            if (prefsFile != null) PlayerPrefs.file = prefsFile;
            Engine.Reset();
            Engine.sceneBuilder = index => Scenes.Build(index, assets);
            Engine.physicsStep = Touch;
            if (current == null) Application.quitting += () => current.Ended = true;
            current = this;
            Engine.LoadScene(0);
            Engine.Frame();
        }

        static void RestoreStatics()
        {
            IEnumerable<FieldInfo> fields = typeof(MenuFunctions).Assembly.GetTypes()
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<"));
            if (initialStatics == null)
                initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
            foreach (var pair in initialStatics)
                pair.Key.SetValue(null, pair.Value is Array a ? a.Clone() : pair.Value);
        }

        // The hero touches whatever Npc stands within one unit, as Unity's physics would report.
        static void Touch()
        {
            foreach (PlayerController hero in UnityEngine.Object.FindObjectsOfType<PlayerController>())
                foreach (GameObject npc in Engine.Active().Where(g => g.CompareTag("Npc")).ToList())
                    if ((hero.transform.position - npc.transform.position).magnitude <= 1.001f)
                        Engine.Send(hero.gameObject, "OnCollisionStay2D", new Collision2D(npc));
        }

        public string Do(string line)
        {
            try { return Run(line); }
            catch (FormatException) { return $"cannot read a number in '{line.Trim()}'\n"; }
        }

        string Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string rest = string.Join(" ", words.Skip(1));
            string output = "";
            int frames = 1;
            GameObject target;
            switch (words[0])
            {
                case "scene":
                    Engine.LoadScene(int.Parse(rest));
                    break;
                case "click":
                case "rclick":
                    if ((target = Find(rest, ref output)) != null)
                        EventSystem.Click(target, words[0] == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right);
                    break;
                case "drag":
                    if ((target = Find(rest, ref output)) != null) EventSystem.Drag(target);
                    break;
                case "hover":
                    if ((target = Find(rest, ref output)) != null) EventSystem.Hover(target);
                    break;
                case "key":
                    if (!Enum.GetNames<KeyCode>().Contains(rest)) return $"cannot read key '{rest}'\n";
                    Input.keysDown.Add(Enum.Parse<KeyCode>(rest));
                    break;
                case "action":
                    object value = words.Length >= 4 ? new Vector2(Number(words[2]), Number(words[3])) : null;
                    PlayerInput.Perform(words[1], value);
                    break;
                case "set":
                    if ((target = Find(string.Join(" ", words.Skip(1).SkipLast(1)), ref output)) != null) SetValue(target, words.Last());
                    break;
                case "wait":
                    frames = Math.Max(1, (int)Math.Round(Number(rest) / Time.deltaTime));
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(rest));
                    break;
                case "show":
                    output = Show(rest);
                    break;
                case "quit":
                    Ended = true;
                    return "";
                default:
                    return $"unknown command: {words[0]}\n";
            }
            for (int i = 0; i < frames && !Ended; i++) Engine.Frame();
            foreach (string error in Engine.errors.Skip(errorsShown))
                output += "error: " + error.Split('\n')[0] + "\n";
            errorsShown = Engine.errors.Count;
            return output;
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        // PATH is an object's name or names joined by '/', matched against the end of an active
        // object's path; "#2" picks the second match.
        static GameObject Find(string path, ref string output)
        {
            int index = 1, hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out index)) path = path.Substring(0, hash);
            else index = 1;
            GameObject found = Engine.FindByPath(path).Skip(index - 1).FirstOrDefault();
            if (found == null) output += $"no active object '{path}'" + (index > 1 ? $" #{index}" : "") + "\n";
            return found;
        }

        static void SetValue(GameObject target, string value)
        {
            if (target.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
            else if (target.GetComponent<Scrollbar>() is Scrollbar bar) bar.value = Number(value);
            else if (target.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) dropdown.value = int.Parse(value);
        }

        public string Show(string path = "")
        {
            var text = new StringBuilder();
            string none = "";
            GameObject start = path.Length > 0 ? Find(path, ref none) : null;
            if (path.Length > 0 && start == null) return none;
            foreach (GameObject root in start != null ? new List<GameObject> { start } : Engine.roots.Where(r => r.activeInHierarchy).ToList())
                ShowTree(root, 0, text);
            text.Append($"-- scene {Engine.sceneIndex} | screen {Screen.width}x{Screen.height} {Screen.fullScreenMode}");
            text.Append($" | locale {UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale}");
            text.Append(" | mixer " + string.Join(", ", assets.Mixer.levels.Select(l => $"{l.Key} {l.Value.ToString("0.0", CultureInfo.InvariantCulture)} dB")));
            text.Append(" | sounds: " + string.Join(", ", AudioSource.played));
            int music = UnityEngine.Object.FindObjectsOfType<Musica>().Length;
            text.Append(" | music: " + (music == 0 ? "off" : music == 1 ? "on" : $"on x{music}") + "\n");
            AudioSource.played.Clear();
            return text.ToString();
        }

        static void ShowTree(GameObject go, int depth, StringBuilder text)
        {
            string parts = Describe(go);
            if (parts.Length > 0)
            {
                bool selected = EventSystem.current.currentSelectedGameObject == go;
                text.Append(new string(' ', depth * 2) + (selected ? "> " : "") + go.name + parts + "\n");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) ShowTree(child.gameObject, depth + 1, text);
        }

        static string Describe(GameObject go)
        {
            var parts = new StringBuilder();
            foreach (Component c in go.components)
                switch (c)
                {
                    case TMP_Text t when t.text.Length > 0:
                        parts.Append($" \"{t.text.Replace("\n", "\\n")}\"" + (t.color != Color.white ? $" {t.color}" : ""));
                        break;
                    case Button _:
                        parts.Append(" [button]");
                        break;
                    case Slider s:
                        parts.Append($" [slider {s.value.ToString("0.00", CultureInfo.InvariantCulture)}]");
                        break;
                    case Scrollbar s:
                        parts.Append($" [scrollbar {s.value.ToString("0.00", CultureInfo.InvariantCulture)}]");
                        break;
                    case TMP_Dropdown d:
                        string option = d.value >= 0 && d.value < d.options.Count ? " " + d.options[d.value].text : "";
                        parts.Append($" [dropdown {d.value}{option}]");
                        break;
                    case Image i when i.sprite != null || i.color != Color.white:
                        parts.Append(" [image" + (i.sprite != null ? " " + i.sprite.name : "") + (i.color != Color.white ? " " + i.color : "") + "]");
                        break;
                    case SpriteRenderer r:
                        parts.Append($" [sprite {r.sprite?.name} at {go.transform.position}]");
                        break;
                }
            return parts.ToString();
        }
    }
}
