/*
 * Dialogue speaker asset holding only Nome, used by FalasDaConversa to tag each set of lines.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Novo Persoangem", menuName = "Dialogo/Personagem")]
public class Personagens : ScriptableObject
{
    public string Nome;
}
