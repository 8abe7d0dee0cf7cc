// Stand-in for the Unity scenes 0 (title menu) and 3 (dropdown sample), and the options pages
// that the world's pause menu shares: built in code with the fields a scene file would hold.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        const string Tela = "Tela Inicial";

        public static void Build(int index, Assets assets)
        {
            switch (index)
            {
                case 0: Title(assets); break;
                case 1: Opening(assets); break;
                case 2: World(assets); break;
                case 3: DropdownScene(); break;
            }
        }

        static Efeitos Sounds(Assets assets)
        {
            GameObject go = Obj("Efeitos");
            go.AddComponent<AudioSource>();
            var efeitos = go.AddComponent<Efeitos>();
            efeitos.efeitos = new List<AudioClip> { assets.Clique, assets.SomVoltar };
            return efeitos;
        }

        static void Title(Assets assets)
        {
            Obj("Musica").AddComponent<AudioSource>().gameObject.AddComponent<Musica>();
            Efeitos fx = Sounds(assets);
            GameObject menu = Obj("Menu");
            menu.AddComponent<Canvas>();
            GameObject telaMenu = Image(menu.transform, "TelaMenu", assets.Sprite("fundo_titulo")).gameObject;
            MenuFunctions mf = Options(menu, telaMenu, true, fx, assets);
            Text(telaMenu.transform, "Titulo", "Lenda");

            var nav = telaMenu.AddComponent<Navegacao>();
            nav.playerInput = telaMenu.AddComponent<PlayerInput>();
            nav.playerInput.AddAction("Navegar", nav.Navega);
            nav.buttons = new[]
            {
                MenuButton(telaMenu.transform, "Novo Jogo", "Novo_Jogo", fx.TocarSom, mf.NewGame),
                MenuButton(telaMenu.transform, "Opcoes", "Opcoes", fx.TocarSom, () => mf.AbrirOpcoes(-5)),
                MenuButton(telaMenu.transform, "Sair", "Sair", fx.TocarSom, mf.ExitGame),
            };
            nav.firstButton = nav.buttons[0];
        }

        static Button MenuButton(Transform parent, string name, string key, params UnityAction[] clicks)
        {
            Button button = Button(parent, name, clicks);
            var color = button.gameObject.AddComponent<ChangeColor>();
            Set(color, "Texto", Label(button.transform, "Texto", Tela, key));
            Set(color, "Corpadrao", Color.white);
            Set(color, "aumentarFonte", true);
            return button;
        }

        static Button BackButton(Transform parent, Assets assets, Efeitos fx, UnityAction back)
        {
            Button button = Button(parent, "Voltar", fx.TocarSom2, back);
            button.GetComponent<Image>().sprite = assets.Sprite("voltar");
            button.gameObject.AddComponent<Animator>();
            var img = button.gameObject.AddComponent<ChangeImgVoltar>();
            img.originalMaterial = assets.Sprite("voltar");
            img.materialHover = assets.Sprite("voltar_hover");
            return button;
        }

        static PlayerInput PageInput(GameObject page, UnityAction<InputAction.CallbackContext> navega, UnityAction<InputAction.CallbackContext> voltar)
        {
            var input = page.AddComponent<PlayerInput>();
            if (navega != null) input.AddAction("Navegar", navega);
            input.AddAction("Voltar", voltar);
            return input;
        }

        // MenuFunctions with the options, general, sound and controls pages under root; menuPage is
        // the page that the options go back to.
        static MenuFunctions Options(GameObject root, GameObject menuPage, bool menu, Efeitos fx, Assets assets)
        {
            var mf = root.AddComponent<MenuFunctions>();
            var volume = root.AddComponent<VolumeSettings>();
            mf.menu = menu;
            mf.resolutions = new List<MenuFunctions.ResItem>
            {
                new MenuFunctions.ResItem { horizontal = 1920, vertical = 1080 },
                new MenuFunctions.ResItem { horizontal = 1600, vertical = 900 },
                new MenuFunctions.ResItem { horizontal = 1280, vertical = 720 },
            };
            mf.modos = new List<MenuFunctions.ModoItem>
            {
                new MenuFunctions.ModoItem { modo = "Windowed" },
                new MenuFunctions.ModoItem { modo = "FullScreenWindow" },
                new MenuFunctions.ModoItem { modo = "ExclusiveFullScreen" },
            };
            mf.idiomas = new List<MenuFunctions.IdiomaItem>
            {
                new MenuFunctions.IdiomaItem { idioma = "Portugues" },
                new MenuFunctions.IdiomaItem { idioma = "Ingles" },
                new MenuFunctions.IdiomaItem { idioma = "Espanhol" },
            };
            Set(mf, "TelaMenu", menuPage);
            Set(mf, "tocadorEfeito", fx.gameObject);
            Set(mf, "resets", new Button[0]);

            GameObject opcoes = Image(root.transform, "Telaopcoes", assets.Sprite("fundo_opcoes")).gameObject;
            var config = opcoes.AddComponent<NavegacaoConfig>();
            config.buttons = new[]
            {
                MenuButton(opcoes.transform, "Geral", "Geral", fx.TocarSom, () => mf.AbrirOpcoes(0)),
                MenuButton(opcoes.transform, "Som", "Som", fx.TocarSom, () => mf.AbrirOpcoes(1)),
                MenuButton(opcoes.transform, "Controles", "Controles", fx.TocarSom, () => mf.AbrirOpcoes(2)),
                BackButton(opcoes.transform, assets, fx, mf.Voltar),
            };
            config.firstButton = config.buttons[0];
            config.backButton = config.buttons[3];
            config.playerInput = PageInput(opcoes, config.Navega, config.ListenForEscapeKey);
            Set(mf, "Telaopcoes", opcoes);

            GameObject geral = Image(root.transform, "Telageral", assets.Sprite("fundo_opcoes")).gameObject;
            var resolucao = geral.AddComponent<NavegacaoResolucao>();
            Button resRow = MenuButton(geral.transform, "Resolucao", "Resolucao");
            Button(resRow.transform, "Left Re", fx.TocarSom, mf.ResLeft);
            mf.resolutionlabel = Text(resRow.transform, "Valor");
            Button(resRow.transform, "Right Re", fx.TocarSom, mf.ResRight);
            Button modoRow = MenuButton(geral.transform, "Modo", "Modo");
            Button(modoRow.transform, "Left Mo", fx.TocarSom, mf.ModLeft);
            mf.modolabel = Label(modoRow.transform, "Valor", Tela, null);
            mf.ModoStringEvent = mf.modolabel.GetComponent<LocalizeStringEvent>();
            Button(modoRow.transform, "Right Mo", fx.TocarSom, mf.ModRight);
            Button idiomaRow = MenuButton(geral.transform, "Idioma", "Idioma");
            Button(idiomaRow.transform, "IdiomaLeft", fx.TocarSom, mf.IdiomaLeft);
            mf.idiomalabel = Label(idiomaRow.transform, "Valor", Tela, null);
            mf.IdiomaStringEvent = mf.idiomalabel.GetComponent<LocalizeStringEvent>();
            Button(idiomaRow.transform, "IdiomaRight", fx.TocarSom, mf.Idiomight);
            resolucao.buttons = new[]
            {
                resRow, modoRow, idiomaRow,
                MenuButton(geral.transform, "Aplicar", "Aplicar", fx.TocarSom, mf.AplicarConfig),
                MenuButton(geral.transform, "Restaurar", "Restaurar", fx.TocarSom, mf.RestaurarConfig),
            };
            resolucao.firstButton = resRow;
            resolucao.backButton = BackButton(geral.transform, assets, fx, mf.Voltar);
            resolucao.playerInput = PageInput(geral, resolucao.Navega, resolucao.VoltarDaResolucao);
            Set(mf, "Telageral", geral);

            GameObject som = Image(root.transform, "Telasom", assets.Sprite("fundo_opcoes")).gameObject;
            var audio = som.AddComponent<NavegacaoAudio>();
            Slider VolumeSlider(string name, string key, UnityAction set)
            {
                Slider slider = Slider(som.transform, name);
                slider.minValue = 0.0001f;
                var color = slider.gameObject.AddComponent<ChangeColor>();
                Set(color, "Texto", Label(slider.transform, "Texto", Tela, key));
                Set(color, "Corpadrao", Color.white);
                slider.onValueChanged.AddListener(_ => set());
                return slider;
            }
            audio.buttons = new[]
            {
                VolumeSlider("Volume Geral", "Volume_Geral", volume.SetGeralVolume),
                VolumeSlider("Volume Musica", "Volume_Musica", volume.SetMusicaVolume),
                VolumeSlider("Volume Efeitos", "Volume_Efeitos", volume.SetEfeitoVolume),
            };
            audio.firstButton = audio.buttons[0];
            audio.resetButon = MenuButton(som.transform, "Resetar", "Resetar", fx.TocarSom, mf.RestaurarConfig, volume.LoadGame);
            audio.backButton = BackButton(som.transform, assets, fx, mf.Voltar);
            audio.playerInput = PageInput(som, audio.Navega, audio.ListenForEscapeKey);
            Set(volume, "audioMixer", assets.Mixer);
            Set(volume, "slidergeral", audio.buttons[0]);
            Set(volume, "slidermusica", audio.buttons[1]);
            Set(volume, "sliderfeito", audio.buttons[2]);
            Set(mf, "Telasom", som);

            GameObject controles = Image(root.transform, "Telacontroles", assets.Sprite("fundo_opcoes")).gameObject;
            var navControles = controles.AddComponent<NavegacaoControles>();
            var scroll = controles.AddComponent<ScrollRectController>();
            GameObject lista = Obj("Lista", controles.transform);
            scroll.scrollRect = lista.AddComponent<ScrollRect>();
            GameObject viewport = Obj("Viewport", lista.transform);
            ((RectTransform)viewport.transform).sizeDelta = new Vector2(400, 200);
            GameObject content = Obj("Conteudo", viewport.transform);
            ((RectTransform)content.transform).sizeDelta = new Vector2(400, 300);
            scroll.buttons = new List<Button>();
            string[] keys = { "Ctrl_Andar", "Ctrl_Menu", "Ctrl_Confirmar", "Ctrl_Navegar", "Ctrl_Voltar", "Ctrl_Sair" };
            for (int i = 0; i < keys.Length; i++)
            {
                Button entry = Button(content.transform, "Controle" + (i + 1));
                entry.transform.localPosition = new Vector3(0, 125 - 50 * i, 0);
                ((RectTransform)entry.transform).sizeDelta = new Vector2(400, 50);
                Label(entry.transform, "Texto", Tela, keys[i]);
                entry.gameObject.AddComponent<MudarColor>();
                scroll.buttons.Add(entry);
            }
            scroll.scrollRect.viewport = (RectTransform)viewport.transform;
            scroll.scrollRect.content = (RectTransform)content.transform;
            scroll.scrollRect.verticalScrollbar = Obj("Barra", lista.transform).AddComponent<Scrollbar>();
            scroll.scrollRect.verticalNormalizedPosition = 1;
            navControles.firstButton = scroll.buttons[0];
            navControles.backButton = BackButton(controles.transform, assets, fx, mf.Voltar);
            Set(mf, "Telacontroles", controles);
            return mf;
        }

        static void DropdownScene()
        {
            GameObject root = Obj("DropdownSample");
            root.AddComponent<Canvas>();
            var sample = root.AddComponent<DropdownSample>();
            var semPlaceholder = Obj("Sem Placeholder", root.transform).AddComponent<TMP_Dropdown>();
            var comPlaceholder = Obj("Com Placeholder", root.transform).AddComponent<TMP_Dropdown>();
            foreach (TMP_Dropdown dropdown in new[] { semPlaceholder, comPlaceholder })
                foreach (string option in new[] { "Opção A", "Opção B", "Opção C" })
                    dropdown.options.Add(new TMP_Dropdown.OptionData(option));
            comPlaceholder.value = -1;
            Set(sample, "dropdownWithoutPlaceholder", semPlaceholder);
            Set(sample, "dropdownWithPlaceholder", comPlaceholder);
            Set(sample, "text", Text(root.transform, "Resultado"));
            Button(root.transform, "Mostrar", sample.OnButtonClick);
        }
    }
}
