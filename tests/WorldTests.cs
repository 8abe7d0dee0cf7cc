/*
 * These tests drive the game through a scripted Host, which takes text commands ("scene", "click",
 * "rclick", "drag", "action", "wait"), moves the hero with Walk, and renders the scene as text
 * through Show. Play builds a starting state: the title screen or the playable world. The tests
 * check the rendered text and also the static state on PlayerController, StatusPersonagem and
 * Inventory.Singleton. That state is static, so it persists across scene loads, and the tests rely
 * on this when they check level and HP after a scene change.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        [Fact]
        public void OpeningDialogueSkipAndContinueWithLoadingScreen()
        {
            // Starts at the title. Scene 1 opens the dialogue box; three Proximo clicks pass two
            // lines and reach a speaker shown as "???", and the third closes the box. Pular then
            // moves on to scene 2.
            Host host = Play.Title();
            host.Run("scene 1");
            Assert.Contains("Fala \"Acorde, jovem. A vila precisa de você.\"", host.Show());
            host.Run("click Proximo", "click Proximo");
            Assert.Contains("Nome \"???\"", host.Show());
            host.Run("click Proximo");
            Assert.DoesNotContain("CaixaDialogo", host.Show());
            host.Run("click Pular");
            Assert.Contains("-- scene 2", host.Show());

            // Continuar goes through the loading screen. After 0.02 seconds the bar reads 0.33 and
            // the label reads "33%", so the label is the bar value as a whole percent. By 0.1
            // seconds the hero has spawned.
            host.Run("scene 1", "click Continuar", "wait 0.02");
            string loading = host.Show("Carregando");
            Assert.Contains("Progresso [slider 0.33]", loading);
            Assert.Contains("Porcentagem \"33%\"", loading);
            host.Run("wait 0.1");
            Assert.Contains("Heroi [sprite heroi", host.Show());
        }

        [Fact]
        public void HeroWalksAndIsBlockedWhileMenusAreOpen()
        {
            Host host = Play.World();
            // Walking right for 0.3 seconds moves the hero from the origin to x 1.6. Every later
            // position check in this test is measured against that point.
            host.Walk(1, 0, 0.3f);
            Assert.Contains("Heroi [sprite heroi at (1.6, 0.0)]", host.Show());
            host.Run("action AbrirMenu");
            Assert.Contains("MenuPausa", host.Show());
            // While the pause menu is open, input is ignored, so the hero stays at 1.6.
            host.Walk(-1, 0, 0.3f);
            Assert.Contains("at (1.6, 0.0)", host.Show("Heroi"));
            host.Run("action Sair");
            Assert.DoesNotContain("MenuPausa", host.Show());
            host.Walk(1, 0, 0.1f);
            // Confirmar next to the NPC starts a conversation. DialogoAtivo then freezes the hero
            // at 2.2 despite the walk that follows.
            host.Run("action Confirmar");
            Assert.True(PlayerController.DialogoAtivo);
            host.Walk(-1, 0, 0.3f);
            Assert.Contains("at (2.2, 0.0)", host.Show("Heroi"));

            host = Play.World();
            // Sets each static blocking flag in turn: forge, shop, then battle. Each flag must
            // stop movement on its own. Each flag is cleared before the next one is tested, so
            // only one blocks at a time.
            foreach (System.Action<bool> flag in new System.Action<bool>[] { b => PlayerController.ForjaAtivo = b, b => PlayerController.LojaAtivo = b, b => PlayerController.ActiveBattle = b })
            {
                flag(true);
                host.Walk(1, 0, 0.2f);
                Assert.Contains("at (0.0, 0.0)", host.Show("Heroi"));
                flag(false);
            }
        }

        [Fact]
        public void StatusPointsConfirmCancelGoldAndLevelUp()
        {
            Host host = Play.World();
            int forca = StatusPersonagem.Forca;
            // Two increases and one decrease leave one pending point: Forca shows one above its
            // start and Pontos goes from 5 to 4. Cancelar discards the pending point and restores
            // 5.
            host.Run("action AbrirMenu", "click Status", "wait 0.2", "click +Forca", "click +Forca", "click -Forca");
            Assert.Contains($"Forca \"{forca + 1}\"", host.Show("TelaStatus"));
            Assert.Contains("Pontos \"4\"", host.Show("TelaStatus"));
            host.Run("click Cancelar");
            Assert.Contains("Pontos \"5\"", host.Show("TelaStatus"));
            // Once a point is confirmed, it is committed. The decrease afterwards cannot undo it,
            // so Forca stays at its start plus 1 and Pontos stays at 4.
            host.Run("click +Forca", "click Confirmar", "click -Forca");
            Assert.Equal((forca + 1, 4), (StatusPersonagem.Forca, StatusPersonagem.PontosDisponiveis));
            Assert.Contains("Pontos \"4\"", host.Show("TelaStatus"));

            // The debug buttons add gold and enough XP for level 2. That adds five points to the 4
            // left over, giving 9.
            host.Run("click +Gold", "click +XP", "click Voltar", "wait 0.2", "click Status");
            string status = host.Show("TelaStatus");
            Assert.Contains("Gold \"100\"", status);
            Assert.Contains("Nivel \"2\"", status);
            Assert.Contains("Xp \"112\"", status);
            Assert.Contains("Pontos \"9\"", status);
            int hp = StatusPersonagem.HpAtual;
            host.Run("scene 2");
            Assert.Equal((2, hp), (StatusPersonagem.Nivel, StatusPersonagem.HpAtual));
        }

        [Fact]
        public void InventoryGiveStackDragUseDiscardEquipAndDescribe()
        {
            Host host = Play.World();
            host.Run("action AbrirMenu", "click Inventario", "wait 0.2", "click Dar Item");
            Assert.Contains("Item(Clone)", host.Show("Slot1"));
            host.Run("rclick Slot1/Item(Clone)", "click Descartar");
            Assert.DoesNotContain("Item(Clone)", host.Show("Slot1"));
            // Gives two potions (id 1) and one sword (id 6). The potions stack into Slot1 with a
            // quantity of 2.
            Play.Give(1, 2);
            Play.Give(6);
            Assert.Contains("Quant \"2\"", host.Show("Slot1"));

            // Drag and drop moves the whole stack to Slot9 and leaves Slot1 empty.
            host.Run("drag Slot1/Item(Clone)", "click Slot9");
            Assert.Contains("[image pocao_vida]", host.Show("Slot9"));
            Assert.DoesNotContain("Item(Clone)", host.Show("Slot1"));

            StatusPersonagem.HpAtual = 10;
            host.Run("rclick Slot9/Item(Clone)");
            string panel = host.Show("TelaInventario");
            Assert.Contains("NomeItem \"Poção de Vida\"", panel);
            Assert.Contains("DescItem \"Recupera 30% da vida.\"", panel);
            Assert.Contains("DescartarTudo [button]", panel);
            host.Run("click Usar");
            // Healing adds 30% of max HP, rounded. For example, with Hp 100 and HpAtual 10 the
            // expected result is 40.
            Assert.Equal(10 + Mathf.RoundToInt(StatusPersonagem.Hp * 0.3f), StatusPersonagem.HpAtual);
            Assert.Contains($"Hp \"{StatusPersonagem.HpAtual}/{StatusPersonagem.Hp}\"", host.Show("PainelStatus"));
            Assert.Equal(1, Inventory.Singleton.ProcurarItens(1));
            // A fresh pair of potions fills Slot1, so there are now two stacks of potions.
            // Discarding one unit leaves a total of 2 across both stacks.
            Play.Give(1, 2);
            host.Run("rclick Slot1/Item(Clone)", "click Descartar");
            Assert.Equal(2, Inventory.Singleton.ProcurarItens(1));
            int hp = StatusPersonagem.HpAtual;
            // DescartarTudo removes the selected stack. The Usar click that follows has no item to
            // act on, so HP does not change.
            host.Run("click DescartarTudo", "click Usar");
            Assert.Equal((1, hp), (Inventory.Singleton.ProcurarItens(1), StatusPersonagem.HpAtual));
            // Two Usar clicks on the last potion heal exactly once, because the potion is gone
            // after the first use.
            host.Run("rclick Slot9/Item(Clone)", "click Usar", "click Usar");
            Assert.Equal(hp + Mathf.RoundToInt(StatusPersonagem.Hp * 0.3f), StatusPersonagem.HpAtual);

            int forca = StatusPersonagem.ForcaFinal;
            // Equipping the iron sword raises ForcaFinal to Forca times 1.2, rounded up.
            // Unequipping it returns ForcaFinal to its earlier value.
            host.Run("rclick Slot2/Item(Clone)", "click Equipar");
            Assert.Contains("[image espada_ferro]", host.Show("Espada"));
            Assert.Equal(Mathf.CeilToInt(StatusPersonagem.Forca * 1.2f), StatusPersonagem.ForcaFinal);
            host.Run("rclick Espada/Item(Clone)", "click Desequipar");
            Assert.DoesNotContain("Item(Clone)", host.Show("Espada"));
            Assert.Equal(forca, StatusPersonagem.ForcaFinal);
        }

        [Fact]
        public void ExitToTitleFromThePauseMenu()
        {
            Host host = Play.World();
            host.Run("action AbrirMenu", "click Sair");
            string title = host.Show();
            Assert.Contains("-- scene 0", title);
            Assert.Contains("Novo Jogo", title);
            // Leaving to the title removes the player object. A new game has to work again from
            // scratch, through the skipped dialogue, and end with a hero that can move.
            Assert.Null(Play.Find<PlayerController>());
            host.Run("click Novo Jogo", "wait 0.1", "click Pular", "wait 0.1");
            host.Walk(1, 0, 0.2f);
            Assert.True(Play.Find<PlayerController>().transform.position.x > 0.5f);
        }

        [Fact]
        public void StacksFillUpToTheLimitAndMergeOrMoveUnitsOnDrop()
        {
            Host host = Play.World();
            host.Run("action AbrirMenu", "click Inventario", "wait 0.2");
            // Seven potions split at the stack limit of five: 5 go in Slot1 and 2 in Slot2. After
            // spending 3, the units that remain fit in one slot, so the drop merges them all into
            // Slot1.
            Play.Give(1, 7);
            Assert.Contains("Quant \"5\"", host.Show("Slot1"));
            Assert.Contains("Quant \"2\"", host.Show("Slot2"));
            Inventory.Singleton.GastarItens(1, 3);
            host.Run("drag Slot2/Item(Clone)", "click Slot1");
            Assert.Contains("Quant \"4\"", host.Show("Slot1"));
            Assert.DoesNotContain("Item(Clone)", host.Show("Slot2"));
            Assert.Equal(4, Inventory.Singleton.ProcurarItens(1));

            host = Play.World();
            host.Run("action AbrirMenu", "click Inventario", "wait 0.2");
            // Spending only 1 leaves more units than one stack can hold. The drop fills Slot1 to
            // the cap of five.
            Play.Give(1, 7);
            Inventory.Singleton.GastarItens(1, 1);
            host.Run("drag Slot2/Item(Clone)", "click Slot1");
            Assert.Contains("Quant \"5\"", host.Show("Slot1"));
            Assert.Equal(5, Inventory.Singleton.ProcurarItens(1));
        }

        [Fact]
        public void EquippingReplacesTheSlotAndBonusesDoNotStack()
        {
            Host host = Play.World();
            host.Run("action AbrirMenu", "click Inventario", "wait 0.2");
            Play.Give(6, 2);
            Play.Give(7);
            // Equips two swords and then a head item, id 7. The second sword replaces the first,
            // so the Forca, Dmg and Defesa multipliers count only one sword and one head piece.
            // The replaced sword returns to the bag slots.
            host.Run("rclick Slot1/Item(Clone)", "click Equipar", "rclick Slot2/Item(Clone)", "click Equipar", "rclick Slot3/Item(Clone)", "click Equipar");
            Assert.Equal(Mathf.CeilToInt(StatusPersonagem.Forca * 1.2f), StatusPersonagem.ForcaFinal);
            Assert.Equal(Mathf.CeilToInt(StatusPersonagem.Dmg * 1.1f), StatusPersonagem.DmgFinal);
            Assert.Equal(Mathf.CeilToInt(StatusPersonagem.Defesa * 1.15f), StatusPersonagem.DefesaFinal);
            Assert.Equal((6, 7), (StatusPersonagem.idSword, StatusPersonagem.idHead));
            Assert.Contains("espada_ferro", host.Show("Slots"));
            host.Run("rclick Cabeca/Item(Clone)", "click Desequipar");
            Assert.Equal(StatusPersonagem.Defesa, StatusPersonagem.DefesaFinal);
        }

        [Fact]
        public void PotionAtAFullBarIsKept()
        {
            Host host = Play.World();
            host.Run("action AbrirMenu", "click Inventario", "wait 0.2");
            Play.Give(1);
            // With HP already at max, Usar consumes nothing and the potion stays.
            StatusPersonagem.HpAtual = StatusPersonagem.Hp;
            host.Run("rclick Slot1/Item(Clone)", "click Usar");
            Assert.Equal(1, Inventory.Singleton.ProcurarItens(1));
        }

        [Fact]
        public void ExperienceCarriesAcrossTwoLevels()
        {
            Play.World();
            // 250 XP from the start carries over two level-ups. It ends at level 3 with 87 XP
            // still needed and 15 points, which is five per level on top of the starting five.
            // With nothing equipped, final speed equals base speed.
            Play.Find<StatusPersonagem>().CalcularXp(250);
            Assert.Equal((3, 87, 15), (StatusPersonagem.Nivel, StatusPersonagem.FaltaXp, StatusPersonagem.PontosDisponiveis));
            Assert.Equal(StatusPersonagem.Velocidade, StatusPersonagem.VelocidadeFinal);
        }

        [Fact]
        public void StatusPointsCannotBeTakenBelowTheCommittedValue()
        {
            Host host = Play.World();
            int hp = StatusPersonagem.Hp;
            // Decreasing Hp below its committed value is refused. The refused clicks spend no
            // points, so only the Mp increase uses one, which leaves 4.
            host.Run("action AbrirMenu", "click Status", "wait 0.2", "click -Hp", "click +Mp", "click -Hp");
            Assert.Contains($"/{hp}\"", host.Show("TelaStatus/Hp"));
            Assert.Contains("Pontos \"4\"", host.Show("TelaStatus"));
        }

        [Fact]
        public void QuestionOptionsContinueOrEndTheConversation()
        {
            Host host = Play.World();
            // Walking left for 0.4 seconds reaches the other NPC. Its second line asks a question
            // with options.
            host.Walk(-1, 0, 0.4f);
            host.Run("action Confirmar", "click Proximo");
            Assert.Contains("Fala \"O que deseja?\"", host.Show());
            // Nada ends the conversation: the box closes, the dialogue flag clears, and no shop
            // controller is created. Comprar instead continues the conversation with the
            // merchant's line.
            host.Run("click Nada", "wait 0.1");
            Assert.DoesNotContain("CaixaDialogo", host.Show());
            Assert.False(PlayerController.DialogoAtivo);
            Assert.Null(Play.Find<LojaComprarController>());

            host.Run("action Confirmar", "click Proximo", "click Comprar");
            Assert.Contains("Fala \"Veja minhas mercadorias.\"", host.Show());
        }
    }
}
