/*
 * Drives battles end to end. Each test builds the world through Play, starts an encounter by
 * walking into grass under a chosen seed, then clicks battle buttons and checks the printed scene
 * text and the static player and battle state. Encounter is the shared entry point, and seeds
 * found by Play.SeedWhere make the encounter, escape and other rolls come out a known way. Some
 * tests first set numbers or reorder data directly on BattleController, ControleColisao or
 * Inventory, so the asserted results can be traced by hand.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        // Walks from the start into the northern grass (slime) or the southern one (wolf) with a seed whose first roll meets.
        static Host Encounter(int direction, params (int id, int count)[] items)
        {
            Host host = Play.World();
            foreach (var (id, count) in items) Play.Give(id, count);
            host.Run("seed " + Play.SeedWhere(() => UnityEngine.Random.value < 0.5f));
            host.Walk(0, direction, 0.6f);
            return host;
        }

        [Fact]
        public void NewGrassTileStartsABattleWithThatAreasEnemy()
        {
            Host host = Encounter(1);
            Assert.True(PlayerController.ActiveBattle);
            Assert.Contains("Nome \"Slime Lvl:1\"", host.Show("Inimigo1"));
            // Encounter builds a fresh world each time, so this call starts again from the start
            // point and walks south instead.
            host = Encounter(-1);
            Assert.Contains("Nome \"Lobo Lvl:5\"", host.Show("Inimigo1"));
        }

        [Fact]
        public void AttackVictoryDefeatRestartAndRunAway()
        {
            Host host = Encounter(1);
            // One attack takes the slime from 30 to 20 hp, and the hero's hp then reads 35.
            host.Run("click Atacar");
            Assert.Contains("Hp \"20/30\"", host.Show("Inimigo1"));
            Assert.Contains("Hp \"35/", host.Show("HeroiHUD"));
            // Three hits in all defeat the slime, after which the battle panel shows the Vitória!
            // text.
            host.Run("click Atacar", "click Atacar");
            Assert.Contains("Texto \"Vitória!\"", host.Show("Batalha"));
            host.Run("click Prosseguir");
            Assert.DoesNotContain("Batalha", host.Show());
            // Prosseguir removes the battle panel, and the hero's hp stays lowered at 25 rather
            // than being refilled.
            Assert.Equal(25, StatusPersonagem.HpAtual);
            // A short walk north must move the hero off (0.0, 3.1), so movement works again once
            // the battle is closed.
            host.Walk(0, 1, 0.1f);
            Assert.DoesNotContain("at (0.0, 3.1)", host.Show("Heroi"));

            host = Encounter(-1);
            StatusPersonagem status = Play.Find<StatusPersonagem>();
            // Gold and xp are raised before the defeat, so the tuple check after the new game can
            // pass only if these values are put back.
            status.AumentarGold();
            status.AumentarXp();
            // Five attacks against the wolf end in defeat rather than victory.
            host.Run("click Atacar", "click Atacar", "click Atacar", "click Atacar", "click Atacar");
            Assert.Contains("Texto \"Derrota...\"", host.Show("Batalha"));
            host.Run("click Reiniciar");
            Assert.Contains("-- scene 0", host.Show());
            Assert.Null(Play.Find<PlayerController>());
            // Pular skips the opening. Level, gold, xp needed and free points must then be back at
            // 1, 0, 100 and 5.
            host.Run("click Novo Jogo", "wait 0.1", "click Pular", "wait 0.1");
            Assert.Equal((1, 0, 100, 5), (StatusPersonagem.Nivel, StatusPersonagem.Gold, StatusPersonagem.FaltaXp, StatusPersonagem.PontosDisponiveis));

            host = Encounter(-1);
            // The seed is set right before Fugir, so a Random.Range(1f, 10f) roll above 5 decides
            // the escape and the battle ends.
            host.Run("seed " + Play.SeedWhere(() => UnityEngine.Random.Range(1f, 10f) > 5f), "click Fugir");
            Assert.DoesNotContain("Batalha", host.Show());
            Assert.False(PlayerController.ActiveBattle);
        }

        [Fact]
        public void BattleItemsAndStatsPanel()
        {
            // The hero holds one each of ids 1, 3 and 4: the potion, the elixir, and an item that
            // must stay out of the battle item list.
            Host host = Encounter(1, (1, 1), (3, 1), (4, 1));
            host.Run("click Estatisticas");
            Assert.Contains($"Forca \"{StatusPersonagem.ForcaFinal}\"", host.Show("PainelStats"));
            host.Run("click FecharStats", "click Itens");
            string panel = host.Show("PainelItens");
            Assert.Contains("Nome \"Poção de Vida\"", panel);
            Assert.Contains("Nome \"Elixir de Força\"", panel);
            Assert.DoesNotContain("Minério", panel);

            BattleController battle = Play.Find<BattleController>();
            int str = battle.Player.Entity.Str;
            // The second button uses the elixir. For Str 10 the check expects ceil(12.0) = 12, and
            // for Str 7 it expects ceil(8.4) = 9. The only elixir is then gone from the inventory
            // and from the panel.
            host.Run("click UsarItem#2");
            Assert.Equal(Mathf.CeilToInt(str * 1.2f), battle.Player.Entity.Str);
            Assert.Equal(0, Inventory.Singleton.ProcurarItens(3));
            host.Run("click Itens");
            Assert.DoesNotContain("Elixir", host.Show("PainelItens"));

            // With hp refilled to its maximum, using the potion leaves it both in the panel and in
            // the inventory, with its count still 1.
            battle.Player.Entity.HpAtual = battle.Player.Entity.Hp;
            host.Run("click UsarItem");
            Assert.Contains("Nome \"Poção de Vida\"", host.Show("PainelItens"));
            Assert.Equal(1, Inventory.Singleton.ProcurarItens(1));
        }

        [Fact]
        public void EncounterRollsOnlyOnANewGrassCellOfTheFirstAreaHoldingIt()
        {
            Host host = Play.World();
            ControleColisao colisao = Play.Find<ControleColisao>();
            // Rate 1 means reaching the northern grass is enough for the battle asserted below,
            // while the eastward walk must still start none.
            colisao.encounterRate = 1;
            colisao.TileAreas[1].tilemap.SetTile(new Vector3Int(0, 3, 0), null);
            host.Walk(1, 0, 0.1f);
            Assert.False(PlayerController.ActiveBattle);
            host.Walk(0, 1, 0.6f);
            Assert.Contains("Slime", host.Show("Inimigo1"));
            // Six escape attempts end the battle. The hero stays on the same cell, so waiting 0.5
            // s must not start another one.
            host.Run("click Fugir", "click Fugir", "click Fugir", "click Fugir", "click Fugir", "click Fugir");
            Assert.False(PlayerController.ActiveBattle);
            host.Run("wait 0.5");
            Assert.False(PlayerController.ActiveBattle);

            host = Play.World();
            colisao = Play.Find<ControleColisao>();
            colisao.encounterRate = 1;
            colisao.TileAreas[1].tilemap.SetTile(new Vector3Int(0, 3, 0), null);
            // Swapping the two areas changes the enemy on the same walk from slime to wolf, so the
            // earliest area in TileAreas that holds the cell picks the enemy.
            colisao.TileAreas = new[] { colisao.TileAreas[1], colisao.TileAreas[0] };
            host.Walk(0, 1, 0.6f);
            Assert.Contains("Lobo", host.Show("Inimigo1"));
        }

        [Fact]
        public void StatBonusesScaleAndCapAndTheLastBarDecidesTheAnswer()
        {
            Encounter(1);
            EntityStats hero = Play.Find<BattleController>().Player.Entity;
            (hero.Hp, hero.HpAtual, hero.Mp, hero.MpAtual, hero.Vel) = (100, 50, 40, 10, 7);
            BattleController battle = Play.Find<BattleController>();
            // The hero starts at Hp 100/50, Mp 40/10 and Vel 7. A bonus of 20 on Hp gives 60, and
            // a bonus of 25 on Mp and Vel gives 20 and 9.
            Assert.True(battle.IncreaseStat(new[] { "Hp" }, 20));
            Assert.True(battle.IncreaseStat(new[] { "Mp", "Vel" }, 25));
            Assert.Equal((60, 20, 9), (hero.HpAtual, hero.MpAtual, hero.Vel));
            hero.HpAtual = 90;
            // From 90, the same Hp bonus stops at the maximum of 100.
            battle.IncreaseStat(new[] { "Hp" }, 20);
            Assert.Equal(100, hero.HpAtual);
            // Hp is now full and Mp is at 20 of 40. Listing Hp last returns false and listing Mp
            // last returns true, so the final stat in the array decides the answer.
            Assert.False(battle.IncreaseStat(new[] { "Mp", "Hp" }, 10));
            Assert.True(battle.IncreaseStat(new[] { "Hp", "Mp" }, 10));
        }

        [Fact]
        public void BuffItemsLeaveTheListOnceABuffIsUsed()
        {
            Play.World();
            Play.Give(1);
            Play.Give(3);
            Play.Give(4);
            // Of the three ids given, two are listed as usable, and ListarItemUso(true) keeps only
            // one of them.
            Assert.Equal(2, Inventory.Singleton.ListarItemUso(false).Length);
            Assert.Single(Inventory.Singleton.ListarItemUso(true));
        }

        [Fact]
        public void RunningAwayNeedsAHigherRollWhenTheEnemyIsFaster()
        {
            // The seed is found before Encounter, which reseeds while searching, and is then set
            // again right before each Fugir. A roll in (2, 5] fails against the wolf but escapes
            // from the slime.
            int seed = Play.SeedWhere(() => UnityEngine.Random.Range(1f, 10f) is > 2f and <= 5f);
            Host host = Encounter(-1);
            host.Run("seed " + seed, "click Fugir");
            Assert.True(PlayerController.ActiveBattle);
            host = Encounter(1);
            host.Run("seed " + seed, "click Fugir");
            Assert.False(PlayerController.ActiveBattle);
        }

        [Fact]
        public void ASecondBattleAfterAVictoryBindsTheNewEnemy()
        {
            Host host = Encounter(1);
            // After a win and Prosseguir, a fresh seed and a short walk start a new battle. Its
            // HUD shows a full 30/30 and no leftover Vitória text, so the panel is bound to the
            // new enemy.
            host.Run("click Atacar", "click Atacar", "click Atacar", "click Prosseguir");
            host.Run("seed " + Play.SeedWhere(() => UnityEngine.Random.value < 0.5f));
            host.Walk(0, 1, 0.2f);
            Assert.True(PlayerController.ActiveBattle);
            string hud = host.Show("Batalha");
            Assert.Contains("Hp \"30/30\"", hud);
            Assert.DoesNotContain("Vitória", hud);
        }
    }
}
