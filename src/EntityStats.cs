/*
 * Editor-created asset holding one entity's sprite, name, level, combat attributes, current HP and
 * MP, and element fields. Enemie defaults to true.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Entity/Stats")]
public class EntityStats : ScriptableObject
{
    public Sprite Sprite;
    public string Name;
    [Header ("Atributos")]
    public int Nivel;
    public int Hp;
    public int Mp;
    public int Str;
    public int Dmg;
    public int Def;
    public int Vel;
    public int HpAtual;
    public int MpAtual;
    [Header ("Elemento")]
    public int NElementos;
    public int Elemento;
    public int Elemento2;
    public bool Enemie = true;
}
