/*
 * Drives the two villagers beside the start. Walking east reaches the smith, whose dialog leads
 * into the forge; walking west reaches the villager whose dialog offers Comprar or Vender. Forge
 * and Shop build a fresh world, set gold and give items through Play, then walk, confirm and click
 * through the dialog, so each test starts inside the open panel. Tests then click rows, the + and
 * − buttons and the action buttons. They check the printed panel text and the counts in
 * StatusPersonagem and Inventory.Singleton, and seeds from Play.SeedWhere fix the forge rolls.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VillagerTests
    {
        static Host Forge(params (int id, int count)[] items)
        {
            Host host = Play.World();
            foreach (var (id, count) in items) Play.Give(id, count);
            host.Walk(1, 0, 0.4f);
            // Confirmar opens the smith's dialog, and two Proximo clicks page through both of its
            // lines. The 0.1 s wait is there before the forge panel is checked.
            host.Run("action Confirmar", "click Proximo", "click Proximo", "wait 0.1");
            return host;
        }

        static Host Shop(string option, int gold = 100, params (int id, int count)[] items)
        {
            Host host = Play.World();
            StatusPersonagem.Gold = gold;
            foreach (var (id, count) in items) Play.Give(id, count);
            host.Walk(-1, 0, 0.4f);
            // The option click comes between the two Proximo clicks, at the point where the dialog
            // offers Comprar or Vender.
            host.Run("action Confirmar", "click Proximo", "click " + option, "click Proximo", "wait 0.1");
            return host;
        }

        [Fact]
        public void VillagersTalkAndOpenTheForgeOrTheShop()
        {
            Host host = Play.World();
            host.Walk(1, 0, 0.4f);
            host.Run("action Confirmar");
            string box = host.Show("CaixaDialogo");
            Assert.Contains("Nome \"Ferreiro\"", box);
            Assert.Contains("Fala \"Bem-vindo à forja!\"", box);
            host.Run("click Proximo");
            Assert.Contains("Fala \"Traga minério e madeira.\"", host.Show("CaixaDialogo"));
            host.Run("click Proximo", "wait 0.1");
            Assert.Contains("Forja(Clone)", host.Show());
            Assert.True(PlayerController.ForjaAtivo);

            host = Shop("Vender");
            Assert.Contains("LojaVenda(Clone)", host.Show());
            Assert.True(PlayerController.LojaAtivo);
        }

        [Fact]
        public void ForgeCountsSharedMaterialsCraftDescribeAndClose()
        {
            // With three of id 4 and two of id 5, the first recipe reads 3/2 for its first
            // material and shows a 75% chance.
            Host host = Forge((4, 3), (5, 2));
            string forge = host.Show("Forja(Clone)");
            Assert.Contains("Quant1 \"3/2\"", forge);
            Assert.Contains("Chance \"75%\"", forge);
            // One + queues one craft and brings both material counts to 1/1.
            host.Run("click +");
            forge = host.Show("Forja(Clone)");
            Assert.Contains("Feita \"+1\"", forge);
            Assert.Contains("Quant1 \"1/1\"", forge);
            Assert.Contains("Quant2 \"1/1\"", forge);
            host.Run("click -", "click +", "click Resultado");
            Assert.Contains("NomeItem \"Espada de Ferro\"", host.Show("Forja(Clone)"));

            // A roll from 71 to 75 still succeeds at 75%. The forge makes one id 6 and leaves one
            // each of ids 4 and 5, so the craft used two of id 4 and one of id 5.
            host.Run("seed " + Play.SeedWhere(() => Random.Range(1, 101) is > 70 and <= 75), "click Forjar");
            Assert.Equal((1, 1, 1), (Inventory.Singleton.ProcurarItens(4), Inventory.Singleton.ProcurarItens(5), Inventory.Singleton.ProcurarItens(6)));
            Assert.Contains("Feita \"+0\"", host.Show("Forja(Clone)"));
            host.Run("click Fechar", "wait 0.1");
            Assert.DoesNotContain("Forja(Clone)", host.Show());
            Assert.False(PlayerController.ForjaAtivo);
        }

        [Fact]
        public void BuyShopCartWithinGoldCheckoutAndClose()
        {
            Host host = Shop("Comprar");
            // There are five rows, one for each item the merchant sells.
            Assert.Equal(5, host.Show("Itens").Split("Linha(Clone)").Length - 1);
            // With 100 gold and the elixir at 40, two + clicks fill the cart to 80 and show 20G
            // left, and the third + is refused. After one −, buying one elixir leaves 60 gold.
            host.Run("click Linha(Clone)#3", "click +", "click +", "click +");
            string shop = host.Show("LojaCompra(Clone)");
            Assert.Contains("Nome \"Elixir de Força\"", shop);
            Assert.Contains("Gold \"20G\"", shop);
            host.Run("click -", "click Comprar");
            Assert.Equal((60, 1), (StatusPersonagem.Gold, Inventory.Singleton.ProcurarItens(3)));
            host.Run("click Fechar", "wait 0.1");
            Assert.DoesNotContain("LojaCompra(Clone)", host.Show());
            Assert.False(PlayerController.LojaAtivo);
        }

        [Fact]
        public void SellShopRowsPricesSaleAndRebuild()
        {
            // Holding ids 1, 4 and 6 gives three rows. Id 4 sells for 8 and only one is held, so
            // two + clicks still show 8G. Selling brings gold to 8, empties id 4 and removes its
            // row.
            Host host = Shop("Vender", 0, (1, 2), (4, 1), (6, 2));
            string shop = host.Show("Itens");
            Assert.Equal(3, shop.Split("Linha(Clone)").Length - 1);
            host.Run("click Linha(Clone)#2", "click +", "click +");
            Assert.Contains("Gold \"8G\"", host.Show("LojaVenda(Clone)"));
            host.Run("click Vender");
            Assert.Equal((8, 0), (StatusPersonagem.Gold, Inventory.Singleton.ProcurarItens(4)));
            Assert.Equal(2, host.Show("Itens").Split("Linha(Clone)").Length - 1);
            host.Run("click Fechar", "wait 0.1");
            Assert.DoesNotContain("LojaVenda(Clone)", host.Show());
        }

        [Fact]
        public void SharedMaterialsStayInStepAcrossRecipeRows()
        {
            Host host = Forge((4, 4), (5, 2));
            ForjaController forja = Play.Find<ForjaController>();
            // Queuing the second recipe changes the counts shown on the first recipe as well,
            // since both draw on the same stacks of ids 4 and 5.
            host.Run("click +#2");
            Assert.Equal((1, 3), (forja.Controllers[1].QuantItem01Int, forja.Controllers[1].QuantItem02Int));
            Assert.Equal((3, 1), (forja.Controllers[0].QuantItem01Int, forja.Controllers[0].QuantItem02Int));
            host.Run("click +");
            Assert.Equal((1, 0), (forja.Controllers[1].QuantItem02Int, forja.Controllers[1].QuantItem01Int));
            host.Run("click -#2");
            Assert.Equal((2, 1), (forja.Controllers[0].QuantItem01Int, forja.Controllers[0].QuantItem02Int));
        }

        [Fact]
        public void MaterialsAreSpentWhenTheRollFails()
        {
            // The seed is found before Forge builds the world. A roll above 50 fails the second
            // recipe, yet ids 4 and 5 are both spent and no id 7 is made.
            int seed = Play.SeedWhere(() => Random.Range(1, 101) > 50);
            Host host = Forge((4, 1), (5, 1));
            host.Run("click +#2", "seed " + seed, "click Forjar");
            Assert.Equal((0, 0, 0), (Inventory.Singleton.ProcurarItens(4), Inventory.Singleton.ProcurarItens(5), Inventory.Singleton.ProcurarItens(7)));
        }

        [Fact]
        public void RoomCheckCountsEmptySlotsAndPartFilledStacks()
        {
            Play.World();
            // Eleven swords leave room for one more sword but not two. Up to five potions fit, but
            // not six.
            Play.Give(6, 11);
            Item espada = Play.Item(6), pocao = Play.Item(1);
            Assert.True(Inventory.Singleton.InvDisponivel(espada, 1));
            Assert.False(Inventory.Singleton.InvDisponivel(espada, 2));
            Assert.True(Inventory.Singleton.InvDisponivel(pocao, 5));
            Assert.False(Inventory.Singleton.InvDisponivel(pocao, 6));
            // Three potions in that last slot leave room for two more, but not three.
            Play.Give(1, 3);
            Assert.True(Inventory.Singleton.InvDisponivel(pocao, 2));
            Assert.False(Inventory.Singleton.InvDisponivel(pocao, 3));
        }

        [Fact]
        public void CheckoutFillingTheLastSlotIsAllowedAndNoRoomTakesNothing()
        {
            Host host = Shop("Comprar", 100, (6, 11));
            // Each potion costs 15, as the checkout below shows (100 − 25 = 75 for five). Six fit
            // in the 100 gold, leaving 10, so the seventh + is refused.
            host.Run("click Linha(Clone)", "click +", "click +", "click +", "click +", "click +", "click +", "click +");
            Assert.Equal(10, Play.Find<LojaComprarController>().GoldAtual);
            // One − brings the cart to five, exactly what the free slot takes, and the checkout
            // succeeds.
            host.Run("click -", "click Comprar");
            Assert.Equal((25, 5), (StatusPersonagem.Gold, Inventory.Singleton.ProcurarItens(1)));

            // With the last slot now full of potions, buying one id 4 takes nothing and gold stays
            // at 25.
            host.Run("click Linha(Clone)#4", "click +", "click Comprar");
            Assert.Equal((25, 0), (StatusPersonagem.Gold, Inventory.Singleton.ProcurarItens(4)));
        }

        [Fact]
        public void SellPriceMatchesTheShopTypeOrFallsBackToTheFirst()
        {
            // The rows show ids 1, 4 and 7 selling for 10, 8 and 40.
            Host host = Shop("Vender", 0, (1, 1), (4, 1), (7, 1));
            string rows = host.Show("Itens");
            Assert.Contains("Preco \"10\"", rows);
            Assert.Contains("Preco \"8\"", rows);
            Assert.Contains("Preco \"40\"", rows);
        }
    }
}
