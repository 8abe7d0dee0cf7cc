using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ForjaAdjust : MonoBehaviour
{

    private ScrollRect scrollRect;


    private void Start()
    {

        scrollRect = GetComponent<ScrollRect>();

        // Chama o método para ajustar a posição do scroll no próximo frame
        StartCoroutine(SetScrollPositionNextFrame());
    }

    IEnumerator SetScrollPositionNextFrame()
    {
        // Waiting one frame lets the layout size the content before the scroll position is set, or
        // the value is overwritten.
        yield return null; // Espera o próximo frame para que o Unity faça os ajustes iniciais

        // Ajusta o scroll para o topo
        if (scrollRect != null)
        {
            scrollRect.verticalNormalizedPosition = 1;
        }


    }

    public void Fechar()
    {
        // Closing destroys the whole forge canvas, so reopening builds a new one through
        // ForjaCreater.
        Destroy(GetComponentInParent<Canvas>().gameObject);
        PlayerController.ForjaAtivo = false;
    }
   
}
