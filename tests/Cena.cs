using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh: the scenes of exemplo/, a profile folder of its own.</summary>
public abstract class Cena
{
    protected const float QUADRO = 1f / 30f;

    protected Cena()
    {
        Engine.Reset();
        Cenas.Registrar();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Random.InitState(7);
    }

    protected static void Carregar(string cena)
    {
        SceneManager.LoadScene(cena);
        Engine.Frame(QUADRO);
    }

    protected static void Esperar(float segundos)
    {
        for (float t = 0; t < segundos; t += QUADRO) Engine.Frame(QUADRO);
    }

    protected static GameObject Achar(string nome, int indice = 0) =>
        Engine.ActiveObjects.Where(o => o.name == nome).ElementAtOrDefault(indice);

    protected static void Clicar(string nome, int indice = 0) => Engine.Click(Achar(nome, indice));

    protected static float Escala(string nome) => Achar(nome).transform.localScale.x;

    protected static Jogador Perfil()
    {
        var jogador = new Jogador();
        jogador.CarregarJogador();
        return jogador;
    }

    protected static void Salvar(int fase, int politicaAceita = 1, int[] joias = null, float dificuldade = 1f, int cor = 0)
    {
        new Jogador(cor, fase, joias ?? new int[7], politicaAceita, 1, dificuldade).SalvarJogador();
    }
}
