/*
 * Keeps the music object alive across scene loads by marking it DontDestroyOnLoad when it starts.
 */
using UnityEngine;

public class Musica : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
