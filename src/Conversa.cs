/*
 * Dialogue assets created from the editor. A Conversa holds a Pergunta and speaker lines, and each
 * Opcoes answer points to another Conversa, so conversations chain together.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Novo Dialogo", menuName = "Dialogo/Conversa")]
public class Conversa : ScriptableObject
{
    public Pergunta Pergunta;
    public FalasDaConversa[] Falas;
    public OpcoesEspeciais OpcoesEspeciais;
}

[Serializable]
public class FalasDaConversa
    {
        public Personagens Personagem;
        public string[] IdTexto;
    }

    [Serializable]
    public class Pergunta
    {
        public string pergunta;
        public Opcoes[] opcoes;
    }

    [Serializable]
    public class Opcoes
    {
        public string opcao;
        public Conversa Conversa;
    }
