/*
 * Item asset holding an id, slot tag, two types, a sprite, prices per sale material, stacking data
 * and a list of stat effects. Param and Stats turn effect parameters into display labels. Param
 * reads only the first effect and localizes strength and speed through the PlayerMenu table. Stats
 * labels every effect with fixed short names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;

[CreateAssetMenu(menuName = "Itens/Item")]
public class Item : ScriptableObject
{
    public int Id;
    public SlotTag itemTag;
    public TipoItem TipoDoItem;
    public TipoItem TipoDoItem2;
    public Sprite sprite;
    [System.Serializable]
    public class PrecoItem
    {
        public int PrecoV;
        public MaterialVenda TipoVenda;
    }


    [System.Serializable]
    public class EfeitosItem
    {
        public Parametros ParamEfeito;
        public float ValorEfeito;
    }

    public PrecoItem[] Precos;

    public bool Stack;
    public int NumberStack = 1;
    public List<EfeitosItem> Efeitos;

    /// <summary>
    /// Reads Efeitos[0] only, so the list needs at least one entry. Any parameter outside the six
    /// listed gives an empty string.
    /// </summary>
    public string Param(){
        string txt;
        switch(Efeitos[0].ParamEfeito){
            case Parametros.RecuHp:
                txt = "Hp";
                break;
            case Parametros.RecuMp: 
                txt = "Mp";
                break;
            case Parametros.PlusFor:
                txt = LocalizationSettings.StringDatabase.GetLocalizedString("PlayerMenu", "Forca");
                break;
            case Parametros.PlusDmg:
                txt = "Dmg";
                break;
            case Parametros.PlusDef:
            txt = "Def";
                break;
            case Parametros.PlusVel:
            txt = LocalizationSettings.StringDatabase.GetLocalizedString("PlayerMenu", "Velocidade");
                break;
            default:
                txt = "";
                break;
        }
        return txt;
    }

    /// <summary>
    /// The result has one slot per effect, in effect order. For example, effects RecuHp then
    /// PlusDef give {"Hp", "Def"}.
    /// </summary>
    public string[] Stats()
    {
        string[] txt = new string[Efeitos.Count];
        for (int i = 0; i < Efeitos.Count; i++)
        {
            switch (Efeitos[i].ParamEfeito)
            {
                case Parametros.RecuHp:
                    txt[i] = "Hp";
                    break;
                case Parametros.RecuMp:
                    txt[i] = "Mp";
                    break;
                case Parametros.PlusFor:
                    txt[i] = "Str";
                    break;
                case Parametros.PlusDmg:
                    txt[i] = "Dmg";
                    break;
                case Parametros.PlusDef:
                    txt[i] = "Def";
                    break;
                case Parametros.PlusVel:
                    txt[i] = "Vel";
                    break;
                default:
                    // An unlisted parameter leaves its slot null rather than empty, unlike Param.
                    continue;
            }
        }
        return txt;
    }
}
