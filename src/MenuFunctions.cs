/*
 * Drives the main and options menus. It switches which of five panels is active and cycles
 * resolution, window mode and language through wrapping indices. It then applies those choices to
 * the screen and to localization, and stores the indices in PlayerPrefs. Selection methods only
 * change an index and the shown label or localized key. AplicarGeral acts on keyName and
 * keyNameIdioma, which UpdateModo and UpdateIdioma set, so those must run first. LoadSettings runs
 * on Awake and on every Voltar, so leaving a panel reloads the saved indices and reapplies them,
 * discarding choices that were never applied.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuFunctions : MonoBehaviour
{

    [SerializeField] GameObject TelaMenu;
    [SerializeField] GameObject Telaopcoes;
    [SerializeField] GameObject Telageral;
    [SerializeField] GameObject Telasom;
    [SerializeField] GameObject Telacontroles;

    [System.Serializable]
    public class ResItem
    {
        public int horizontal;
        public int vertical;
    }
    public List<ResItem> resolutions = new List<ResItem>();
    private int selectResolutions;
    public TMP_Text resolutionlabel;

    [System.Serializable]
    public class ModoItem
    {
        public string modo;
    }
    public List<ModoItem> modos = new List<ModoItem>();
    private int selectmodo;
    public TMP_Text modolabel;

    [System.Serializable]
    public class IdiomaItem
    {
        public string idioma;
    }
    public List<IdiomaItem> idiomas = new List<IdiomaItem>();
    public string tableName = "Tela Inicial";
    public bool menu = true;
    private int selectidioma;
    public TMP_Text idiomalabel;
    public LocalizeStringEvent ModoStringEvent;
    public string keyName;
    public string keyNameIdioma;
    public LocalizeStringEvent IdiomaStringEvent;
    GameObject animavoltar;
    [SerializeField] GameObject tocadorEfeito;
    [SerializeField] Button[] resets;

    /// <summary>
    /// Settings are loaded and applied before the panels are hidden, so labels are filled even on
    /// hidden panels. The menu flag decides whether the root menu starts visible.
    /// </summary>
    void Awake()
    {
        LoadSettings();

        Telaopcoes.SetActive(false);
        Telageral.SetActive(false);
        Telasom.SetActive(false);
        Telacontroles.SetActive(false);

        if(menu){
            TelaMenu.SetActive(true);
        } else{
            TelaMenu.SetActive(false);
        }
        
    }

    
    void Update()
    {

    }

    public void NewGame()
    {
        SceneManager.LoadSceneAsync(1);
    }

    /// <summary>
    /// A value of -5 opens options from the root menu, and 0 to 2 open the general, sound and
    /// controls panels from options. Any other number opens options only while the root menu is
    /// showing, so from a sub-panel it does nothing.
    /// </summary>
    public void AbrirOpcoes(int numeroTela)
    {
        if (numeroTela == -5)
        {
            Telaopcoes.SetActive(true);
            TelaMenu.SetActive(false);
        }
        else if (numeroTela == 0)
        {
            Telaopcoes.SetActive(false);
            Telageral.SetActive(true);
        }
        else if (numeroTela == 1)
        {
            Telaopcoes.SetActive(false);
            Telasom.SetActive(true);
        }
        else if (numeroTela == 2)
        {
            Telaopcoes.SetActive(false);
            Telacontroles.SetActive(true);
        }
        else
        {
            if(TelaMenu.activeSelf){
            TelaMenu.SetActive(false);
            Telaopcoes.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plays "animavoltar" on the object last registered by ChangeImgVoltar, which needs an
    /// Animator. ChecarPagina then runs 0.4 seconds later, so the animation plays before the panel
    /// changes.
    /// </summary>
    public void Voltar()
    {
        animavoltar = ChangeImgVoltar.MandarObjeto();
        if (animavoltar != null)
        {
            animavoltar.GetComponent<Animator>().Play("animavoltar");
           
        }
        Invoke("ChecarPagina", 0.4f);
        
        // Runs at once, not after the delay. It reloads the saved indices and reapplies them.
        LoadSettings();
    }

    /// <summary>
    /// Goes back one level: options returns to the root menu, and each sub-panel returns to
    /// options. Checks stop at the first active panel in this order.
    /// </summary>
    void ChecarPagina()
    {
        if(Telaopcoes.activeSelf)
        {
            Telaopcoes.SetActive(false);
            TelaMenu.SetActive(true);

        }
        else if(Telageral.activeSelf)
        {
            Telageral.SetActive(false);
            Telaopcoes.SetActive(true);
        }
        else if(Telasom.activeSelf){
            Telasom.SetActive(false);
            Telaopcoes.SetActive(true);
        
        }
        else if(Telacontroles.activeSelf){
            Telacontroles.SetActive(false);
            Telaopcoes.SetActive(true);
        }
    }

    public void ExitGame()
    {
        Debug.Log("Jogo Fechado!!");
        Application.Quit();
    }

    /// <summary>
    /// Steps the index with wraparound. With 3 resolutions, left from 0 gives 2 and right from 2
    /// gives 0. The mode and language lists use the same pattern, and each needs at least one entry
    /// or the index becomes -1.
    /// </summary>
    public void ResLeft()
    {
        selectResolutions--;
        if (selectResolutions < 0)
        {
            selectResolutions = resolutions.Count - 1;
        }
        UpdateResoltuion();
    }

    public void ResRight()
    {
        selectResolutions++;
        if (selectResolutions > resolutions.Count - 1)
        {
            selectResolutions = 0;
        }
        UpdateResoltuion();
    }
    /// <summary>
    /// The label reads horizontal x vertical, so the entry {1920, 1080} shows "1920x1080".
    /// </summary>
    public void UpdateResoltuion()
    {
        resolutionlabel.text = resolutions[selectResolutions].horizontal.ToString()
        + "x" + resolutions[selectResolutions].vertical.ToString();
    }

    public void ModLeft()
    {
        selectmodo--;
        if (selectmodo < 0)
        {
            selectmodo = modos.Count - 1;
        }
        UpdateModo();
    }

    public void ModRight()
    {
        selectmodo++;
        if (selectmodo > modos.Count - 1)
        {
            selectmodo = 0;
        }
        UpdateModo();
    }
    /// <summary>
    /// Maps the mode string, written like a FullScreenMode name, to a key in the localized table
    /// and keeps it in keyName for AplicarGeral. A string that matches none leaves keyName and the
    /// label unchanged.
    /// </summary>
    public void UpdateModo()
    {
        if (modos[selectmodo].modo.ToString() == "Windowed")
        {
            keyName = "Janela";
            ModoStringEvent.StringReference.TableEntryReference = keyName;

        }
        else if (modos[selectmodo].modo.ToString() == "FullScreenWindow")
        {
            keyName = "Janela_Sem_Borda";
            ModoStringEvent.StringReference.TableEntryReference = keyName;

        }
        else if (modos[selectmodo].modo.ToString() == "ExclusiveFullScreen")
        {
            keyName = "Tela_Cheia";
            ModoStringEvent.StringReference.TableEntryReference = keyName;
        }
    }

    public void IdiomaLeft()
    {
        selectidioma--;
        if (selectidioma < 0)
        {
            selectidioma = idiomas.Count - 1;
        }
        UpdateIdioma();
    }

    public void Idiomight()
    {
        selectidioma++;
        if (selectidioma > idiomas.Count - 1)
        {
            selectidioma = 0;
        }
        UpdateIdioma();
    }

    /// <summary>
    /// Same mapping for language, except that the key equals the string. It is kept in
    /// keyNameIdioma.
    /// </summary>
    public void UpdateIdioma()
    {
        if (idiomas[selectidioma].idioma.ToString() == "Portugues")
        {
            keyNameIdioma = "Portugues";
            IdiomaStringEvent.StringReference.TableEntryReference = keyNameIdioma;
        }
        else if (idiomas[selectidioma].idioma.ToString() == "Ingles")
        {
            keyNameIdioma = "Ingles";
            IdiomaStringEvent.StringReference.TableEntryReference = keyNameIdioma;
        }
        else if (idiomas[selectidioma].idioma.ToString() == "Espanhol")
        {
            keyNameIdioma = "Espanhol";
            IdiomaStringEvent.StringReference.TableEntryReference = keyNameIdioma;
        }
        
    }


    /// <summary>
    /// Apply action: sets screen mode, resolution and language, then saves the indices.
    /// </summary>
    public void AplicarConfig()
    {
        AplicarGeral();
    }

    /// <summary>
    /// If keyName is unset or unknown, the resolution is not changed. Resolution and mode are
    /// always applied together.
    /// </summary>
    void AplicarGeral(){
        switch (keyName)
        {
            case "Janela":
                Screen.SetResolution(resolutions[selectResolutions].horizontal, resolutions[selectResolutions].vertical, FullScreenMode.Windowed);
                break;
            case "Janela_Sem_Borda":
                Screen.SetResolution(resolutions[selectResolutions].horizontal, resolutions[selectResolutions].vertical, FullScreenMode.FullScreenWindow);
                break;
            case "Tela_Cheia":
                Screen.SetResolution(resolutions[selectResolutions].horizontal, resolutions[selectResolutions].vertical, FullScreenMode.ExclusiveFullScreen);
                break;
        }

        // Locale indexes are fixed at 0 to 2, so the available locales must be ordered Portuguese,
        // English, Spanish.
        switch (keyNameIdioma)
        {
            case "Portugues":
                LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[0];
                break;
            case "Ingles":
                LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[1];
                break;
            case "Espanhol":
                LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[2];
                break;
        }
        // Saves on every call, including the call from LoadSettings, which writes back the values
        // just read.
        SaveSettings();
    }


    /// <summary>
    /// Resets only the panel that is showing. Nothing in the general panel is applied or saved
    /// until AplicarConfig.
    /// </summary>
    public void RestaurarConfig() {
        if(Telageral.activeSelf){
            // Defaults are mode index 2, resolution 0 and language 0. The mode label is set to
            // Tela_Cheia directly rather than through UpdateModo.
            selectmodo = 2;
            selectResolutions = 0;
            selectidioma = 0;
            UpdateResoltuion();
            keyName = "Tela_Cheia";
            ModoStringEvent.StringReference.TableEntryReference = keyName;

            keyNameIdioma = "Portugues";
            IdiomaStringEvent.StringReference.TableEntryReference = keyNameIdioma;
        }
        // Sound defaults of 0.5 go straight into PlayerPrefs and are saved at once.
        if(Telasom.activeSelf){
            PlayerPrefs.SetFloat("Geral", 0.5f);
            PlayerPrefs.SetFloat("Musica", 0.5f);
            PlayerPrefs.SetFloat("Efeito", 0.5f);
            
            PlayerPrefs.Save();
        }
        // Controls are reset by clicking each configured reset button in turn.
        if(Telacontroles.activeSelf){
            for(int i = 0; i < resets.Length; i++){
                resets[i].onClick.Invoke();
            }
        }
        
    }

    /// <summary>
    /// Stores only the three indices, not the values themselves. Reordering the inspector lists
    /// therefore changes what a saved index means.
    /// </summary>
    void SaveSettings()
    {
        PlayerPrefs.SetInt("ResolutionsIndex", selectResolutions);
        PlayerPrefs.SetInt("ModoIndex", selectmodo);
        PlayerPrefs.SetInt("IdiomaIndex", selectidioma);
        
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each index defaults to 0 on first run. A saved index must still fall inside its list,
    /// because the Update calls index into it.
    /// </summary>
    void LoadSettings()
    {
        selectResolutions = PlayerPrefs.GetInt("ResolutionsIndex", 0);
        selectmodo = PlayerPrefs.GetInt("ModoIndex", 0);
        selectidioma = PlayerPrefs.GetInt("IdiomaIndex", 0);
        UpdateModo();
        UpdateResoltuion();
        UpdateIdioma();
        // Must come after the Update calls, since AplicarGeral reads the keys they set.
        AplicarGeral();
    }

    /// <summary>
    /// Destroys the PlayerController's object before loading scene cena, so one must exist in the
    /// scene.
    /// </summary>
    public void SairGame(int cena)
    {
        Destroy(FindAnyObjectByType<PlayerController>().gameObject);
        SceneManager.LoadScene(cena);
    }
}
