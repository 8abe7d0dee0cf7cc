using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The scripts and the engine keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class Play
    {
        public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "rpg-test-" + Guid.NewGuid().ToString("N") + ".txt");

        public static Host Title(string prefs = null) => new Host(prefs ?? NewPrefs());

        public static Host World(int seed = 1)
        {
            Host host = Title();
            host.Run("seed " + seed, "scene 2");
            return host;
        }

        // Runs the commands in turn and returns what they printed.
        public static string Run(this Host host, params string[] commands) => string.Concat(commands.Select(host.Do));

        public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        // The world's own items, as the merchant and the smith hold them: ids 1 to 5 are sold, 6 and 7 forged.
        public static Item Item(int id) =>
            Find<LojaCompraCreater>().Itens.Select(i => i.Item).Concat(Find<ForjaCreater>().Recipes.Select(r => r.ResultItem)).First(i => i.Id == id);

        public static void Give(int id, int count = 1)
        {
            for (int i = 0; i < count; i++) Inventory.Singleton.SpawnInventoryItem(Item(id));
        }

        // The first seed from 1 up whose random numbers make roll true.
        public static int SeedWhere(Func<bool> roll)
        {
            int seed = 0;
            do UnityEngine.Random.InitState(++seed); while (!roll());
            return seed;
        }

        public static string Walk(this Host host, float x, float y, float seconds) =>
            host.Run(FormattableString.Invariant($"action Andar {x} {y}"), FormattableString.Invariant($"wait {seconds}"), "action Andar 0 0");
    }
}
