/*
 * An empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class WinBattle : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
