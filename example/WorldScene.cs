// Stand-in for the Unity scenes 1 (opening) and 2 (world) and their prefabs: built in code with
// the fields a scene or prefab file would hold.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// Builds a dialogue system under parent with its box hidden until a conversation starts.
        /// The continue button calls ProximaFala directly. The option template gets an Image, a
        /// Button and a child text, which is the label MostrarPergunta fills through
        /// GetComponentInChildren. Opening and World each call this, so each scene gets its own
        /// dialogue system.
        /// </summary>
        static SistemaDialogo Dialogue(Transform parent)
        {
            var dialogo = Obj("SistemaDialogo", parent).AddComponent<SistemaDialogo>();
            dialogo.caixaDialogo = Obj("CaixaDialogo", dialogo.transform);
            dialogo.caixaDialogo.AddComponent<Image>().color = new Color(0, 0, 0, 0.8f);
            dialogo.caixaDialogo.SetActive(false);
            dialogo.nomeTexto = Text(dialogo.caixaDialogo.transform, "Nome");
            dialogo.falaTexto = Text(dialogo.caixaDialogo.transform, "Fala");
            dialogo.botaoContinuar = Button(dialogo.caixaDialogo.transform, "Proximo", dialogo.ProximaFala);
            dialogo.painelOpcoes = Obj("Opcoes", dialogo.caixaDialogo.transform).transform;
            GameObject opcao = Prefab("Opcao");
            opcao.AddComponent<Image>();
            dialogo.prefabOpcao = opcao.AddComponent<Button>();
            Text(opcao.transform, "Texto");
            return dialogo;
        }

        /// <summary>
        /// Builds the opening scene: a canvas root holding the opening cutscene and its dialogue, a
        /// screen with two buttons, and a loading screen. Both buttons lead to scene index 2, one
        /// through CutScene.MudarCena and one through LevelLoader.LoadLevel.
        /// </summary>
        static void Opening(Assets assets)
        {
            var loader = Obj("LevelLoader").AddComponent<LevelLoader>();
            GameObject root = Obj("Abertura");
            root.AddComponent<Canvas>();
            var cutscene = root.AddComponent<IniciarCutScene1>();
            var cena = root.AddComponent<CutScene>();
            cutscene.conversa = assets.Abertura;
            cutscene.dialogo = Dialogue(root.transform);
            loader.originalScreen = Obj("Tela", root.transform);
            Button(loader.originalScreen.transform, "Pular", () => cena.MudarCena(2));
            Button(loader.originalScreen.transform, "Continuar", () => loader.LoadLevel(2));
            loader.loadingScreen = Image(root.transform, "Carregando", assets.Sprite("tela_carregando")).gameObject;
            // The loading screen starts hidden, and its slider and percentage text are its
            // children, so they stay hidden with it.
            loader.loadingScreen.SetActive(false);
            loader.loadingSlider = Slider(loader.loadingScreen.transform, "Progresso");
            loader.progressText = Text(loader.loadingScreen.transform, "Porcentagem");
        }

        /// <summary>
        /// Makes one text per name under parent, in the order given. Callers unpack the array by
        /// index, so the names must stay in the same order as the fields they fill; for example,
        /// index 6, "Pontos", goes to view.pd.
        /// </summary>
        static TextMeshProUGUI[] Texts(Transform parent, params string[] names)
        {
            var texts = new TextMeshProUGUI[names.Length];
            for (int i = 0; i < names.Length; i++) texts[i] = Text(parent, names[i]);
            return texts;
        }

        /// <summary>
        /// Builds the world scene: the hero, the UI canvas with its pause, status, inventory,
        /// dialogue and battle screens, two grass areas that start encounters, and the villagers.
        /// </summary>
        static void World(Assets assets)
        {
            GameObject heroi = Obj("Heroi");
            heroi.tag = "Player";
            heroi.AddComponent<SpriteRenderer>().sprite = assets.Sprite("heroi");
            var animator = heroi.AddComponent<Animator>();
            var input = heroi.AddComponent<PlayerInput>();
            foreach (string action in new[] { "Andar", "AbrirMenu", "Sair", "Confirmar" }) input.AddAction(action);
            var status = heroi.AddComponent<StatusPersonagem>();
            var colisao = heroi.AddComponent<ControleColisao>();
            var player = heroi.AddComponent<PlayerController>();
            colisao.encounterRate = 0.5f;
            player.meuInput = input;
            Set(player, "_speed", 5f);
            Set(player, "_animator", animator);

            GameObject ui = Obj("UI");
            ui.AddComponent<Canvas>();
            Efeitos fx = Sounds(assets);
            GameObject pausa = Image(ui.transform, "MenuPausa", assets.Sprite("fundo_pausa")).gameObject;
            MenuFunctions mf = Options(ui, pausa, false, fx, assets);
            var view = ui.AddComponent<StatusView>();
            // Each pause button plays fx.TocarSom along with its own action, and Sair also runs
            // player.OnSair besides mf.SairGame(0).
            Label(Button(pausa.transform, "Status", fx.TocarSom, view.AbrirStatus).transform, "Texto", "PlayerMenu", "Status");
            Label(Button(pausa.transform, "Inventario", fx.TocarSom, view.AbrirInventario).transform, "Texto", "PlayerMenu", "Inventario");
            Label(Button(pausa.transform, "Opcoes", fx.TocarSom, () => mf.AbrirOpcoes(-5)).transform, "Texto", "PlayerMenu", "Opcoes");
            Label(Button(pausa.transform, "Sair", fx.TocarSom, player.OnSair, () => mf.SairGame(0)).transform, "Texto", "PlayerMenu", "Sair");
            player.playerMenu = pausa;
            player.Config = Child(ui, "Telaopcoes");
            player.Geral = Child(ui, "Telageral");
            player.Audio = Child(ui, "Telasom");
            player.Controles = Child(ui, "Telacontroles");

            // StatusScreen must run before the next line because it is what sets
            // view.statusScreen. InventoryScreen likewise sets the view.InventoryScreen that is
            // read right after it.
            StatusScreen(ui, view, status, pausa, fx, assets);
            player.StatusMenu = view.statusScreen;
            Inventory inventory = InventoryScreen(ui, view, pausa, fx, assets);
            player.Inventario = view.InventoryScreen;
            SistemaDialogo dialogo = Dialogue(ui.transform);
            BattleController battle = BattleScreen(ui, assets);
            colisao.battleController = battle;

            // Grama1 covers rows 3 to 5 with the slime, and Grama2 covers rows -5 to -3 with the
            // wolf, both across columns -1 to 1.
            colisao.TileAreas = new[] { Grass("Grama1", 3, assets.Slime), Grass("Grama2", -5, assets.Lobo) };
            Villagers(dialogo, assets);
        }

        /// <summary>
        /// Fills a tilemap with a 3 by 3 block of one shared grass tile, over columns -1 to 1 and
        /// rows firstRow to firstRow + 2. For example, firstRow 3 gives y values 3, 4 and 5, so
        /// nine tiles. The enemy passed in is the area's only entry in Enemies.
        /// </summary>
        static TileEntity Grass(string name, int firstRow, EntityStats enemy)
        {
            GameObject go = Obj(name);
            var area = go.AddComponent<TileEntity>();
            area.tilemap = go.AddComponent<Tilemap>();
            var grass = new Tile { name = "grama" };
            for (int x = -1; x <= 1; x++)
                for (int y = firstRow; y < firstRow + 3; y++)
                    area.tilemap.SetTile(new Vector3Int(x, y, 0), grass);
            area.Enemies = new System.Collections.Generic.List<EntityStats> { enemy };
            return area;
        }
    }
}
