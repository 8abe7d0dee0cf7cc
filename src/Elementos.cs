/*
 * Holds a shared static list of element names, indexed by number.
 */
using UnityEngine;

public class Elementos : MonoBehaviour
{
    public static string[] ElementosDisponivies = {"Fogo","Agua", "Terra", "Ar", "Lava", "Gelo", "Natureza", "Eletrecidade", "Dark", "Light", "Neutro"};

    
}
