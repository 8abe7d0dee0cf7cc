/*
 * Drives the title menu and its option pages through a host, using clicks, hovers, key presses,
 * input actions, waits and slider sets. It then checks the printed scene, the static Screen and
 * LocalizationSettings state, and the mixer levels the host reports. Waits between page changes
 * give the pages time to open or close; the Voltar check shows a page still present 0.2 s after
 * its button and gone 0.3 s later. Tests that take a path from Play.NewPrefs reopen the title on
 * that same file to check what was saved.
 */
using Example;
using UnityEngine;
using UnityEngine.Localization.Settings;
using Xunit;

namespace Game.Tests
{
    public class TitleMenuTests
    {
        [Fact]
        public void TitleMenuPagesBackNewGameAndExit()
        {
            Host host = Play.Title();
            // The leading > marks the selected entry, so Novo Jogo starts out selected.
            Assert.Contains("> Novo Jogo [button]", host.Show());
            host.Run("click Opcoes", "wait 0.2");
            Assert.Contains("Telaopcoes", host.Show());
            // Right after Voltar and 0.2 s, the options page is still shown and the back sound has
            // played. Only after a further 0.3 s is the page gone.
            host.Run("click Telaopcoes/Voltar", "wait 0.2");
            string options = host.Show();
            Assert.Contains("Telaopcoes", options);
            Assert.Contains("sounds: voltar", options);
            host.Run("wait 0.3");
            Assert.DoesNotContain("Telaopcoes", host.Show());

            // Novo Jogo loads scene 1 and turns the music on.
            host.Run("click Novo Jogo", "wait 0.1");
            string opening = host.Show();
            Assert.Contains("-- scene 1", opening);
            Assert.Contains("music: on", opening);

            host = Play.Title();
            host.Run("click Sair");
            Assert.True(host.Ended);
        }

        [Fact]
        public void GeneralOptionsApplySavesAndRestore()
        {
            string prefs = Play.NewPrefs();
            Host host = Play.Title(prefs);
            // One Right on resolution gives 1600x900, two Rights on mode give Tela cheia, and one
            // Right on language gives Inglês. None of this is applied yet, since Screen stays
            // windowed.
            host.Run("click Opcoes", "wait 0.2", "click Geral", "wait 0.2", "click Right Re", "click Right Mo", "click Right Mo", "click IdiomaRight");
            string page = host.Show("Telageral");
            Assert.Contains("Valor \"1600x900\"", page);
            Assert.Contains("Valor \"Tela cheia\"", page);
            Assert.Contains("Valor \"Inglês\"", page);
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);

            // Aplicar sets 1600x900 in exclusive full screen and switches the language, so the
            // button text turns to Apply.
            host.Run("click Aplicar");
            Assert.Equal((1600, 900, FullScreenMode.ExclusiveFullScreen), (Screen.width, Screen.height, Screen.fullScreenMode));
            Assert.Contains("Texto \"Apply\"", host.Show("Telageral"));

            // Restaurar puts the page back to 1920x1080 and Portuguese, which is now named in
            // English.
            host.Run("click Restaurar");
            page = host.Show("Telageral");
            Assert.Contains("Valor \"1920x1080\"", page);
            Assert.Contains("Valor \"Portuguese\"", page);

            // Reopening the title on the same prefs must still give 1600x900 and the en locale,
            // not the values Restaurar showed.
            host = Play.Title(prefs);
            Assert.Equal((1600, 900, "en"), (Screen.width, Screen.height, LocalizationSettings.SelectedLocale.name));
        }

        [Fact]
        public void VolumesReachTheMixerAreSavedRestoredAndReset()
        {
            string prefs = Play.NewPrefs();
            Host host = Play.Title(prefs);
            // The levels match 20·log10 of the slider value. Slider 1 gives 0 dB and 0.1 gives −20
            // dB, while the untouched effects slider at 0.5 reads −6.0 dB.
            host.Run("click Opcoes", "wait 0.2", "click Som", "wait 0.2", "set Volume Geral 1", "set Volume Musica 0.1");
            Assert.Contains("mixer Master 0.0 dB, Musica -20.0 dB, Efeitos -6.0 dB", host.Show());

            // A new host on the same prefs file reports the same three levels, so the volumes were
            // saved.
            host = Play.Title(prefs);
            Assert.Contains("mixer Master 0.0 dB, Musica -20.0 dB, Efeitos -6.0 dB", host.Show());
            // Resetar puts all three channels back at −6.0 dB, with the music slider at 0.50.
            host.Run("click Opcoes", "wait 0.2", "click Som", "wait 0.2", "click Resetar");
            string page = host.Show();
            Assert.Contains("mixer Master -6.0 dB, Musica -6.0 dB, Efeitos -6.0 dB", page);
            Assert.Contains("Volume Musica [slider 0.50]", page);
        }

        [Fact]
        public void ControlsPageScrollsEscapeReturnsAndKeysNavigate()
        {
            Host host = Play.Title();
            // Navegar with y −1 moves the selection down, from Novo Jogo to Opcoes.
            host.Run("action Navegar 0 -1");
            Assert.Contains("> Opcoes [button]", host.Show());
            // Hovering turns an entry's text yellow. Hovering another entry removes that colour,
            // so the line then ends right after the quote.
            host.Run("hover Novo Jogo");
            Assert.Contains("Texto \"Novo Jogo\" yellow", host.Show("Novo Jogo"));
            host.Run("hover Sair");
            Assert.Contains("Texto \"Novo Jogo\"\n", host.Show("Novo Jogo"));

            // Three DownArrow presses leave the scrollbar at 1.00. The fourth press, followed by a
            // 0.3 s wait, brings it to 0.20.
            host.Run("click Opcoes", "wait 0.2", "click Controles", "wait 0.2", "key DownArrow", "key DownArrow", "key DownArrow");
            Assert.Contains("Barra [scrollbar 1.00]", host.Show("Telacontroles"));
            host.Run("key DownArrow", "wait 0.3");
            Assert.Contains("Barra [scrollbar 0.20]", host.Show("Telacontroles"));
            // A value set directly on the bar is still 0.60 after the wait.
            host.Run("set Barra 0.6", "wait 0.3");
            Assert.Contains("Barra [scrollbar 0.60]", host.Show("Telacontroles"));
            // Hovering a control row's text turns it red, and hovering Voltar swaps its image to
            // voltar_hover.
            host.Run("hover Controle2/Texto");
            Assert.Contains("\"Menu: Tab\" red", host.Show("Controle2"));
            host.Run("hover Telacontroles/Voltar");
            Assert.Contains("Voltar [image voltar_hover]", host.Show("Telacontroles"));

            // Escape leaves the controls page for the options page, with Geral selected. The
            // Voltar action then returns to TelaMenu, and the options page goes away.
            host.Run("key Escape", "wait 0.5");
            Assert.Contains("> Geral [button]", host.Show());
            host.Run("action Voltar", "wait 0.5");
            Assert.Contains("TelaMenu", host.Show());
            Assert.DoesNotContain("Telaopcoes", host.Show());
        }

        [Fact]
        public void DropdownSampleShowsSelectionsOrError()
        {
            Host host = Play.Title();
            // Mostrar with nothing chosen shows the error. After choosing 2 in the dropdown
            // without a placeholder and 1 in the one with it, the result lists 2 - 1.
            host.Run("scene 3", "click Mostrar");
            Assert.Contains("Resultado \"Error: Please make a selection\"", host.Show());
            host.Run("set Sem Placeholder 2", "set Com Placeholder 1", "click Mostrar");
            Assert.Contains("Resultado \"Selected values:\\n2 - 1\"", host.Show());
        }

        [Fact]
        public void ArrowsWrapAroundBothWays()
        {
            Host host = Play.Title();
            // Left on resolution wraps from 1920x1080 to 1280x720, and a Right afterwards wraps
            // back.
            host.Run("click Opcoes", "wait 0.2", "click Geral", "wait 0.2", "click Left Re", "click Left Mo", "click IdiomaLeft");
            string page = host.Show("Telageral");
            Assert.Contains("Valor \"1280x720\"", page);
            // On mode, one Left reaches Tela cheia, just as two Rights did in the other test, and
            // a Right returns to Janela. So the mode list has three entries.
            Assert.Contains("Valor \"Tela cheia\"", page);
            Assert.Contains("Valor \"Espanhol\"", page);
            host.Run("click Right Re", "click Right Mo", "click IdiomaRight");
            page = host.Show("Telageral");
            Assert.Contains("Valor \"1920x1080\"", page);
            Assert.Contains("Valor \"Janela\"", page);
            Assert.Contains("Valor \"Português\"", page);
        }

        [Fact]
        public void NavigationIndicesWrapAndJump()
        {
            Host host = Play.Title();
            // Up from the first entry wraps round to Sair, the last one.
            host.Run("action Navegar 0 1");
            Assert.Contains("> Sair [button]", host.Show());

            // Three downs on the general page reach Aplicar.
            host.Run("click Opcoes", "wait 0.2", "click Geral", "wait 0.2", "action Navegar 0 -1", "action Navegar 0 -1", "action Navegar 0 -1");
            Assert.Contains("> Aplicar [button]", host.Show("Telageral"));
            // Right moves from Aplicar to Restaurar. Left then goes back, and up reaches Idioma.
            host.Run("action Navegar 1 0");
            Assert.Contains("> Restaurar [button]", host.Show("Telageral"));
            host.Run("action Navegar -1 0", "action Navegar 0 1");
            Assert.Contains("> Idioma [button]", host.Show("Telageral"));
            // Two downs from Idioma wrap round to Resolucao.
            host.Run("action Navegar 0 -1", "action Navegar 0 -1");
            Assert.Contains("> Resolucao [button]", host.Show("Telageral"));
            // On Resolucao, a Left step changes the value to 1280x720, just as Left Re does,
            // instead of moving the selection.
            host.Run("action Navegar -1 0");
            Assert.Contains("Valor \"1280x720\"", host.Show("Telageral"));
        }

        [Fact]
        public void SoundPageReachesTheResetButtonAndWrapsToTheFirstSlider()
        {
            Host host = Play.Title();
            // Two downs on the sound page reach the third slider, and a third down reaches
            // Resetar.
            host.Run("click Opcoes", "wait 0.2", "click Som", "wait 0.2", "action Navegar 0 -1", "action Navegar 0 -1");
            Assert.Contains("> Volume Efeitos [slider", host.Show("Telasom"));
            host.Run("action Navegar 0 -1");
            Assert.Contains("> Resetar [button]", host.Show("Telasom"));
            // Down from Resetar wraps to the first slider, and up from it wraps back to Resetar.
            host.Run("action Navegar 0 -1");
            Assert.Contains("> Volume Geral [slider", host.Show("Telasom"));
            host.Run("action Navegar 0 1", "wait 0.1");
            Assert.Contains("> Resetar [button]", host.Show("Telasom"));
        }

        [Fact]
        public void SliderValuesBecomeDecibels()
        {
            Host host = Play.Title();
            // Slider 0.1 gives −20.0 dB on Master, and 0.5 gives about 20·log10(0.5) ≈ −6.02,
            // shown as −6.0, on Efeitos. Musica keeps its −6.0 default.
            host.Run("click Opcoes", "wait 0.2", "click Som", "wait 0.2", "set Volume Geral 0.1", "set Volume Efeitos 0.5");
            Assert.Contains("mixer Master -20.0 dB, Musica -6.0 dB, Efeitos -6.0 dB", host.Show());
        }
    }
}
