// Stand-in for the Unity world scene's screens and prefabs (status, inventory, battle, forge and
// shops): built in code with the fields a scene or prefab file would hold.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// Builds the hidden status screen and wires it to the StatusView. It holds seven info
        /// texts, a label with minus and plus buttons for each of six stats, confirm and cancel
        /// buttons, two buttons that add XP or gold on StatusPersonagem directly, and the back
        /// control.
        /// </summary>
        static void StatusScreen(GameObject ui, StatusView view, StatusPersonagem status, GameObject pausa, Efeitos fx, Assets assets)
        {
            GameObject tela = Image(ui.transform, "TelaStatus", assets.Sprite("fundo_status")).gameObject;
            tela.SetActive(false);
            view.menuPlayer = pausa;
            view.statusScreen = tela;
            TextMeshProUGUI[] t = Texts(tela.transform, "Nome", "Elemento", "Titulo", "Nivel", "Gold", "Xp", "Pontos");
            (view.nome, view.elemento, view.titulo, view.nivel, view.gold, view.xp, view.pd) = (t[0], t[1], t[2], t[3], t[4], t[5], t[6]);
            // Each entry gives the label name, the StatusView field that receives it, and the plus
            // and minus actions. For example, ("Hp", "HpText", ...) puts the "Hp" text into
            // view.HpText and adds a "-Hp" button running DiminuirVida and a "+Hp" button running
            // AumentarVida.
            foreach (var (name, field, mais, menos) in new (string, string, UnityAction, UnityAction)[]
            {
                ("Hp", "HpText", view.AumentarVida, view.DiminuirVida), ("Mp", "MpText", view.AumentarEnergia, view.DiminuirEnergia),
                ("Forca", "forca", view.AumentarForca, view.DiminuirForca), ("Dmg", "dmg", view.AumentarDmg, view.DiminuirDmg),
                ("Defesa", "defesa", view.AumentarDefesa, view.DiminuirDefesa), ("Velocidade", "velocidade", view.AumentarVelocidade, view.DiminuirVelocidade),
            })
            {
                Set(view, field, Text(tela.transform, name));
                Button(tela.transform, "-" + name, menos);
                Button(tela.transform, "+" + name, mais);
            }
            // Confirm and cancel also play fx.TocarSom, while the +XP and +Gold buttons below call
            // StatusPersonagem with no sound.
            Button(tela.transform, "Confirmar", fx.TocarSom, view.Confirmar);
            Button(tela.transform, "Cancelar", fx.TocarSom, view.Cancelar);
            Button(tela.transform, "+XP", status.AumentarXp);
            Button(tela.transform, "+Gold", status.AumentarGold);
            Back(tela, view.Voltar, fx, assets);
        }

        /// <summary>
        /// Adds a VoltarCod to a screen, giving it a back button that runs back and a page input
        /// that calls ListenForEscapeKey. The status and inventory screens both end with this call,
        /// each passing its own StatusView return action.
        /// </summary>
        static void Back(GameObject tela, UnityAction back, Efeitos fx, Assets assets)
        {
            var voltar = tela.AddComponent<VoltarCod>();
            voltar.backButton = BackButton(tela.transform, assets, fx, back);
            voltar.playerInput = PageInput(tela, null, voltar.ListenForEscapeKey);
        }

        /// <summary>
        /// Builds the hidden inventory screen and returns its Inventory. The screen has twelve
        /// general slots, six equipment slots, a child for dragged items, the item list, the item
        /// template, and a description panel filled by ControleDescricao.
        /// </summary>
        static Inventory InventoryScreen(GameObject ui, StatusView view, GameObject pausa, Efeitos fx, Assets assets)
        {
            GameObject tela = Image(ui.transform, "TelaInventario", assets.Sprite("fundo_inventario")).gameObject;
            tela.SetActive(false);
            view.InventoryScreen = tela;
            var inventory = tela.AddComponent<Inventory>();
            var descricao = tela.AddComponent<ControleDescricao>();
            Set(inventory, "inv", tela);

            GameObject slots = Obj("Slots", tela.transform);
            var inventorySlots = new InventorySlot[12];
            // General slots are named Slot1 to Slot12 and keep whatever tag InventorySlot starts
            // with; only the equipment slots below get a tag set here.
            for (int i = 0; i < inventorySlots.Length; i++)
                inventorySlots[i] = Image(slots.transform, "Slot" + (i + 1), assets.Sprite("slot")).gameObject.AddComponent<InventorySlot>();
            Set(inventory, "inventorySlots", inventorySlots);
            GameObject equipamento = Obj("Equipamento", tela.transform);
            // names and tags are parallel arrays, where index i pairs a slot name with its
            // SlotTag. The sprite key is "slot_" plus the lower-case name, so "Cabeca" uses
            // "slot_cabeca" and is tagged Head.
            string[] names = { "Cabeca", "Peito", "Pernas", "Pes", "Anel", "Espada" };
            SlotTag[] tags = { SlotTag.Head, SlotTag.Chest, SlotTag.Legs, SlotTag.Feet, SlotTag.Ring, SlotTag.Sword };
            var equipmentSlots = new InventorySlot[6];
            for (int i = 0; i < 6; i++)
            {
                equipmentSlots[i] = Image(equipamento.transform, names[i], assets.Sprite("slot_" + names[i].ToLower())).gameObject.AddComponent<InventorySlot>();
                equipmentSlots[i].myTag = tags[i];
            }
            Set(inventory, "equipmentSlots", equipmentSlots);
            // The drag layer is a child of the screen itself, so it is hidden along with the
            // screen.
            Set(inventory, "draggablesTransform", Obj("Arrastando", tela.transform).transform);
            Set(inventory, "items", assets.Itens);
            // The give-item button is wired here only to the click sound.
            Set(inventory, "giveItemBtn", Button(tela.transform, "Dar Item", fx.TocarSom));

            // The item template is an Image, a CanvasGroup and an InventoryItem whose quantity
            // label is a child text.
            GameObject item = Prefab("Item");
            item.AddComponent<Image>();
            item.AddComponent<CanvasGroup>();
            var inventoryItem = item.AddComponent<InventoryItem>();
            inventoryItem.quantLabel = Text(item.transform, "Quant");
            Set(inventory, "itemPrefab", inventoryItem);

            descricao.panelDesc = Obj("PainelDescricao", tela.transform);
            descricao.labelNome = Label(descricao.panelDesc.transform, "NomeItem", "ItensName", null);
            descricao.labelDescricao = Label(descricao.panelDesc.transform, "DescItem", "Itens", null);
            descricao.ImagemObject = Image(descricao.panelDesc.transform, "ImagemItem");
            descricao.labelQuantidade = Text(descricao.panelDesc.transform, "QuantItem");
            descricao.panelStatus = Obj("PainelStatus", tela.transform);
            // The six status values follow the same Hp to Velocidade order as the status screen's
            // stats.
            TextMeshProUGUI[] s = Texts(descricao.panelStatus.transform, "Hp", "Mp", "Forca", "Dmg", "Defesa", "Velocidade");
            (descricao.vlHp, descricao.vlMp, descricao.vlFor, descricao.vlDmg, descricao.vlDef, descricao.vlVel) = (s[0], s[1], s[2], s[3], s[4], s[5]);
            descricao.buttons = Obj("Acoes", tela.transform);
            // None of these action buttons gets a listener here.
            descricao.botaoUsar = Button(descricao.buttons.transform, "Usar");
            descricao.botaoDescartar = Button(descricao.buttons.transform, "Descartar");
            descricao.botaoDescartarTudo = Button(descricao.buttons.transform, "DescartarTudo");
            descricao.botaoEquipar = Button(descricao.buttons.transform, "Equipar");
            descricao.botaoDesequipar = Button(descricao.buttons.transform, "Desequipar");
            Back(tela, view.VoltarInventario, fx, assets);
            return inventory;
        }

        /// <summary>
        /// Builds a battle HUD of any component type T, passing its seven field names as strings.
        /// The same names serve the enemy HUDs and the hero's HUD. The new() constraint matches the
        /// one on AddComponent.
        /// </summary>
        static T Hud<T>(Transform parent, string name) where T : Component, new()
        {
            GameObject go = Obj(name, parent);
            var hud = go.AddComponent<T>();
            Set(hud, "Sprite", Image(go.transform, "Retrato"));
            Set(hud, "NameLabel", Text(go.transform, "Nome"));
            Set(hud, "NivelLabel", Text(go.transform, "Nivel"));
            Set(hud, "HpLabel", Text(go.transform, "Hp"));
            Set(hud, "HpBar", Slider(go.transform, "BarraHp"));
            Set(hud, "MpLabel", Text(go.transform, "Mp"));
            Set(hud, "MpBar", Slider(go.transform, "BarraMp"));
            return hud;
        }

        /// <summary>
        /// Builds the battle: a controller object beside the hidden battle screen, three enemy
        /// HUDs, a hero HUD, four command buttons, and the stats, item, victory and defeat panels,
        /// each of which starts hidden.
        /// </summary>
        static BattleController BattleScreen(GameObject ui, Assets assets)
        {
            // The controller sits on its own child of ui, not under the screen, so hiding the
            // screen leaves the controller active.
            var battle = Obj("ControleBatalha", ui.transform).AddComponent<BattleController>();
            GameObject tela = Image(ui.transform, "Batalha", assets.Sprite("fundo_batalha")).gameObject;
            tela.SetActive(false);
            Set(battle, "Battle", tela);
            battle.EnemieControllers = new EntityBattleController[3];
            // The enemy HUDs are Inimigo1 to Inimigo3 and each one gets Enemie set. The hero HUD
            // gets the hero's battle stats from assets.
            for (int i = 0; i < 3; i++)
            {
                battle.EnemieControllers[i] = Hud<EntityBattleController>(tela.transform, "Inimigo" + (i + 1));
                battle.EnemieControllers[i].Enemie = true;
            }
            battle.Player = Hud<PlayerBatlleStats>(tela.transform, "HeroiHUD");
            battle.Player.Entity = assets.HeroiBatalha;
            Button(tela.transform, "Atacar", battle.AtkNormal);
            Button(tela.transform, "Itens", battle.ItensUso);
            Button(tela.transform, "Estatisticas", battle.StatusBattle);
            Button(tela.transform, "Fugir", battle.RunBattle);

            battle.StatsPanel = Obj("PainelStats", tela.transform);
            var stats = battle.StatsPanel.AddComponent<StatsViewBattle>();
            TextMeshProUGUI[] t = Texts(battle.StatsPanel.transform, "Nome", "Nivel", "Hp", "Mp", "Forca", "Dmg", "Defesa", "Velocidade");
            (stats.Name, stats.Lvl, stats.Hp, stats.Mp, stats.For, stats.Dmg, stats.Def, stats.Vel) = (t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7]);
            stats.Image = Image(battle.StatsPanel.transform, "Retrato");
            Button(battle.StatsPanel.transform, "FecharStats", battle.FecharBattleStats);
            battle.StatsPanel.SetActive(false);

            battle.InvPanel = Obj("PainelItens", tela.transform);
            var itens = battle.InvPanel.AddComponent<ItemUseController>();
            // The item panel's controller is given the battle back, and the ItemUso row built
            // below becomes its Prefab.
            itens.BattleController = battle;
            Button(battle.InvPanel.transform, "FecharItens", battle.FecharUseItem);
            GameObject row = Prefab("ItemUso");
            var use = row.AddComponent<ItemUseIndividua>();
            use.Sprite = Image(row.transform, "Icone");
            TextMeshProUGUI[] r = Texts(row.transform, "Nome", "Quant", "Aumento", "Stats");
            (use.NomeItem, use.QuantItem, use.AumentoString, use.StatsAfect) = (r[0], r[1], r[2], r[3]);
            use.UseButton = Button(row.transform, "UsarItem");
            itens.Prefab = row;
            battle.InvPanel.SetActive(false);

            battle.VictoryPanel = Obj("PainelVitoria", tela.transform);
            Text(battle.VictoryPanel.transform, "Texto", "Vitória!");
            // Prosseguir hides the victory panel and calls DesabilitarBattle. The defeat panel
            // instead carries a ReiniciarJogo, which its button calls.
            Button(battle.VictoryPanel.transform, "Prosseguir", () => battle.VictoryPanel.SetActive(false), battle.DesabilitarBattle);
            battle.VictoryPanel.SetActive(false);
            battle.DefeatPanel = Obj("PainelDerrota", tela.transform);
            var reiniciar = battle.DefeatPanel.AddComponent<ReiniciarJogo>();
            Text(battle.DefeatPanel.transform, "Texto", "Derrota...");
            Button(battle.DefeatPanel.transform, "Reiniciar", reiniciar.ReiniciarGame);
            battle.DefeatPanel.SetActive(false);
            return battle;
        }

        /// <summary>
        /// Places an npc at (x, 0) tagged "Npc", with a sprite keyed by its lower-case name
        /// ("Ferreiro" uses "ferreiro"). It adds an NpcSample holding the shared dialogue system,
        /// the npc's conversation and its special option.
        /// </summary>
        static GameObject Npc(string name, float x, SistemaDialogo dialogo, Conversa conversa, OpcoesEspeciais menu, Assets assets)
        {
            GameObject go = Obj(name, null, x, 0);
            go.tag = "Npc";
            go.AddComponent<SpriteRenderer>().sprite = assets.Sprite(name.ToLower());
            var npc = go.AddComponent<NpcSample>();
            (npc.dialogo, npc.conversa, npc.MenuNPC) = (dialogo, conversa, menu);
            return go;
        }

        /// <summary>
        /// Creates two villagers that share one dialogue system. The smith stands at x = 3 with the
        /// Forja option and a ForjaCreater for the recipes. The merchant stands at x = -3 with the
        /// Loja option and has both a buy and a sell creator on the same object, the sell one set
        /// to the Metal price category.
        /// </summary>
        static void Villagers(SistemaDialogo dialogo, Assets assets)
        {
            var forja = Npc("Ferreiro", 3, dialogo, assets.Ferreiro, OpcoesEspeciais.Forja, assets).AddComponent<ForjaCreater>();
            forja.Recipes = assets.Receitas;
            forja.PrefabForja = ForgePrefab(assets);
            GameObject mercador = Npc("Mercador", -3, dialogo, assets.Mercador, OpcoesEspeciais.Loja, assets);
            var compra = mercador.AddComponent<LojaCompraCreater>();
            compra.Itens = assets.Venda;
            compra.PrefabLoja = ShopPrefab("LojaCompra", true, assets);
            var venda = mercador.AddComponent<LojaCreatorVenda>();
            venda.TipoLoja = MaterialVenda.Metal;
            venda.PrefabLoja = ShopPrefab("LojaVenda", false, assets);
        }

        /// <summary>
        /// Builds the forge template: a canvas whose scrolled content holds the ForjaController, a
        /// description area, and Forjar and Fechar buttons. It also builds a recipe row template
        /// with two ingredient images and counts, the result, the amount made, the chance, and plus
        /// and minus buttons.
        /// </summary>
        static GameObject ForgePrefab(Assets assets)
        {
            GameObject canvas = Prefab("Forja");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<Image>().sprite = assets.Sprite("fundo_forja");
            GameObject receitas = Obj("Receitas", canvas.transform);
            var scroll = receitas.AddComponent<ScrollRect>();
            var adjust = receitas.AddComponent<ForjaAdjust>();
            GameObject conteudo = Obj("Conteudo", receitas.transform);
            // The cast holds because the GameObject constructor creates every transform as a
            // RectTransform.
            scroll.content = (RectTransform)conteudo.transform;
            var forja = conteudo.AddComponent<ForjaController>();
            forja.descNome = Label(canvas.transform, "NomeItem", "ItensName", null);
            forja.descDesc = Label(canvas.transform, "DescItem", "Itens", null);
            forja.descNumero = Text(canvas.transform, "QuantItem");
            Button(canvas.transform, "Forjar", forja.ConcluirForja);
            Button(canvas.transform, "Fechar", adjust.Fechar);

            GameObject row = Prefab("Receita");
            var recipe = row.AddComponent<RecipeController>();
            recipe.ImgItem01 = Image(row.transform, "Item1");
            recipe.QuantItem01 = Text(row.transform, "Quant1");
            recipe.ImgItem02 = Image(row.transform, "Item2");
            recipe.QuantItem02 = Text(row.transform, "Quant2");
            recipe.ImgItemResult = Image(row.transform, "Resultado");
            // The result image gets an ItemResultDesc pointing back to its row's RecipeController.
            recipe.ImgItemResult.gameObject.AddComponent<ItemResultDesc>().controller = recipe;
            recipe.QuantItemResult = Text(row.transform, "QuantResultado");
            recipe.QuantItemFeita = Text(row.transform, "Feita");
            recipe.Prob = Text(row.transform, "Chance");
            recipe.BtnAumentar = Button(row.transform, "+");
            recipe.BtnDiminuir = Button(row.transform, "-");
            forja.PrefabRecipe = row;
            return canvas;
        }

        // The buy shop and the sell shop share their layout; only the controllers differ.
        static GameObject ShopPrefab(string name, bool compra, Assets assets)
        {
            GameObject canvas = Prefab(name);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<Image>().sprite = assets.Sprite("fundo_loja");
            var adjust = canvas.AddComponent<LojaAdjust>();
            // The shop's LojaAdjust gets its own PlayerInput on the shop canvas.
            adjust.playerInput = canvas.AddComponent<PlayerInput>();
            GameObject itens = Obj("Itens", canvas.transform);
            TextMeshProUGUI gold = Text(canvas.transform, "Gold");
            GameObject panel = Obj("Descricao", canvas.transform);
            Image imagem = Image(panel.transform, "Imagem");
            TextMeshProUGUI[] d = Texts(panel.transform, "Nome", "Desc", "Preco", "Possui");
            panel.SetActive(false);
            Button mais = Button(canvas.transform, "+"), menos = Button(canvas.transform, "-");

            GameObject row = Prefab("Linha");
            row.AddComponent<Image>().sprite = assets.Sprite("linha");
            Image icone = Image(row.transform, "Icone");
            TextMeshProUGUI[] r = Texts(row.transform, "Nome", "Preco", "Possui", "Quantidade");
            // compra picks the pair of controller types, once for the list and once for the row.
            // The field names below are then set the same way for either pair, spelled as they
            // stand.
            MonoBehaviour loja = compra ? itens.AddComponent<LojaComprarController>() : itens.AddComponent<LojaVenderController>();
            MonoBehaviour linha = compra ? row.AddComponent<ItemComprarController>() : row.AddComponent<ItemVenderController>();
            foreach (var (field, value) in new (string, object)[]
            {
                ("GoldPlayerText", gold), ("PanelDesc", panel), ("imagemDesc", imagem), ("Adicionar", mais), ("Diminiur", menos),
                ("DescNome", d[0]), ("DescDesc", d[1]), ("DescGold", d[2]), ("DescQuant", d[3]), ("PrefabItem", row),
            })
                Set(loja, field, value);
            foreach (var (field, value) in new (string, object)[] { ("Image", icone), ("NomeItem", r[0]), ("GoldLabel", r[1]), ("QuantidadePossuida", r[2]), ("QuantidadeAdicionada", r[3]) })
                Set(linha, field, value);
            // The cast matches the choice made above, since both test the same compra. The buy
            // shop finishes with FinalizarTodasCompras behind "Comprar", and the sell shop with
            // FinalizarTodasAsVendas behind "Vender".
            UnityAction finalizar = compra ? ((LojaComprarController)loja).FinalizarTodasCompras : ((LojaVenderController)loja).FinalizarTodasAsVendas;
            Button(canvas.transform, compra ? "Comprar" : "Vender", finalizar);
            Button(canvas.transform, "Fechar", adjust.Fechar);
            return canvas;
        }
    }
}
