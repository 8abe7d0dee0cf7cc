/*
 * Plays short sound effects through the attached AudioSource: TocarSom plays the first clip in the
 * list and TocarSom2 the second, overlapping whatever is already playing. The source is fetched in
 * Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Efeitos : MonoBehaviour
{
    private static GameObject instance;
    public List<AudioClip> efeitos = new List<AudioClip>();
    private AudioSource eu;
    void Awake()
    {
        
    }
    void Start()
    {
         eu = GetComponent<AudioSource>();
        
    }

    public void TocarSom()
    {
            eu.PlayOneShot(efeitos[0]);
          
    }
    public void TocarSom2()
    {
            eu.PlayOneShot(efeitos[1]);
    }
}
