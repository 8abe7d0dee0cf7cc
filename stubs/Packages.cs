// Stand-in for the Unity packages the game uses: TextMeshPro, the Input System, Localization,
// scene management, the audio mixer and tilemaps. Plain re-implementations of the called members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };
            Engine.pendingAsync = op;
            return op;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            levels[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => levels.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject
    {
    }

    public class Tile : TileBase
    {
    }

    // Cells are one unit square, so a world point falls in the cell of its rounded-down coordinates.
    public class Tilemap : Behaviour
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public Vector3Int WorldToCell(Vector3 position) =>
            new Vector3Int((int)Math.Floor(position.x), (int)Math.Floor(position.y), 0);

        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);

        public void SetTile(Vector3Int position, TileBase tile) => tiles[position] = tile;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        internal object value;
        public TValue Get<TValue>() => value is TValue v ? v : default;
    }

    public class InputAction
    {
        internal int performedFrame = -1;
        internal UnityEvent<CallbackContext> performed = new UnityEvent<CallbackContext>();
        public string name { get; }
        public bool enabled { get; private set; }
        public bool triggered => enabled && performedFrame == Time.frameCount;

        public InputAction(string name) { this.name = name; }

        public void Enable() => enabled = true;

        public void Disable()
        {
            enabled = false;
            performedFrame = -1;
        }

        public struct CallbackContext
        {
            internal object value;
            public bool performed { get; internal set; }
            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }
    }

    public class InputActionAsset
    {
        internal readonly Dictionary<string, InputAction> actions = new Dictionary<string, InputAction>();
        public InputAction this[string actionNameOrId] => actions[actionNameOrId];
    }

    // While enabled, a performed action sends "On" + its name to the object's scripts and invokes
    // the event wired to it.
    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions { get; } = new InputActionAsset();

        internal InputAction AddAction(string name, UnityAction<InputAction.CallbackContext> call = null)
        {
            var action = new InputAction(name);
            actions.actions[name] = action;
            if (call != null) action.performed.AddListener(call);
            return action;
        }

        void OnEnable()
        {
            foreach (InputAction a in actions.actions.Values) a.Enable();
        }

        void OnDisable()
        {
            foreach (InputAction a in actions.actions.Values) a.Disable();
        }

        internal static void Perform(string name, object value)
        {
            foreach (PlayerInput input in Object.FindObjectsOfType<PlayerInput>())
            {
                if (!input.isActiveAndEnabled || !input.actions.actions.TryGetValue(name, out InputAction action) || !action.enabled) continue;
                action.performedFrame = Time.frameCount + 1;
                Engine.Send(input.gameObject, "On" + name, new InputValue { value = value });
                action.performed.Invoke(new InputAction.CallbackContext { performed = true, value = value });
            }
        }
    }
}

namespace UnityEngine.Localization
{
    public class Locale : ScriptableObject
    {
    }

    [Serializable]
    public class LocalizedString
    {
        TableEntryReference entry;
        internal event Action changed;

        public TableReference TableReference { get; set; }

        public TableEntryReference TableEntryReference
        {
            get => entry;
            set
            {
                entry = value;
                changed?.Invoke();
            }
        }

        public string GetLocalizedString() =>
            LocalizationSettings.StringDatabase.GetLocalizedString(TableReference.name, TableEntryReference.key);
    }
}

namespace UnityEngine.Localization.Tables
{
    public struct TableReference
    {
        internal string name;
        public static implicit operator TableReference(string name) => new TableReference { name = name };
    }

    public struct TableEntryReference
    {
        internal string key;
        public static implicit operator TableEntryReference(string key) => new TableEntryReference { key = key };
    }
}

namespace UnityEngine.Localization.Settings
{
    public class AvailableLocales
    {
        public List<Locale> Locales { get; } = new List<Locale>();
    }

    // String tables are the tab-separated files in Localization/ beside the game: a key column, then
    // one column per locale, named by locale code in the first line.
    public class LocalizedStringDatabase
    {
        internal readonly Dictionary<string, Dictionary<string, string[]>> tables = new Dictionary<string, Dictionary<string, string[]>>();

        public string GetLocalizedString(string tableReference, string tableEntryReference)
        {
            int column = LocalizationSettings.AvailableLocales.Locales.IndexOf(LocalizationSettings.SelectedLocale);
            if (tables.TryGetValue(tableReference, out var table) && table.TryGetValue(tableEntryReference, out string[] row) && column < row.Length)
                return row[column];
            return $"No translation found for '{tableEntryReference}' in {tableReference}";
        }
    }

    public static class LocalizationSettings
    {
        static Locale selected;
        public static LocalizedStringDatabase StringDatabase { get; } = new LocalizedStringDatabase();
        public static AvailableLocales AvailableLocales { get; } = new AvailableLocales();
        public static event Action<Locale> SelectedLocaleChanged;

        public static Locale SelectedLocale
        {
            get => selected;
            set
            {
                if (selected == value) return;
                selected = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }

        internal static void Reset()
        {
            StringDatabase.tables.Clear();
            AvailableLocales.Locales.Clear();
            SelectedLocaleChanged = null;
            string folder = Path.Combine(AppContext.BaseDirectory, "Localization");
            foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.tsv").OrderBy(f => f).ToArray() : new string[0])
            {
                string[][] rows = File.ReadAllLines(file).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToArray();
                if (AvailableLocales.Locales.Count == 0)
                    AvailableLocales.Locales.AddRange(rows[0].Skip(1).Select(code => new Locale { name = code }));
                StringDatabase.tables[Path.GetFileNameWithoutExtension(file)] = rows.Skip(1).ToDictionary(r => r[0], r => r.Skip(1).ToArray());
            }
            selected = AvailableLocales.Locales.FirstOrDefault();
        }
    }
}

namespace UnityEngine.Localization.Components
{
    // Writes its entry's text into the TMP text on its object while enabled.
    public class LocalizeStringEvent : MonoBehaviour
    {
        public LocalizedString StringReference { get; set; } = new LocalizedString();

        void OnEnable()
        {
            StringReference.changed += Refresh;
            LocalizationSettings.SelectedLocaleChanged += OnLocale;
            Refresh();
        }

        void OnDisable()
        {
            StringReference.changed -= Refresh;
            LocalizationSettings.SelectedLocaleChanged -= OnLocale;
        }

        void OnLocale(Locale locale) => Refresh();

        void Refresh()
        {
            TMPro.TMP_Text label = GetComponent<TMPro.TMP_Text>();
            if (label != null && StringReference.TableEntryReference.key != null) label.text = StringReference.GetLocalizedString();
        }
    }
}
