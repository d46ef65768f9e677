using System.Collections.Generic;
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

/// <summary>Play helpers: the fly, the grid cells under it, and clicks with the pointer in a camera.</summary>
public abstract class Partida : Cena
{
    protected const float SUPERIOR = 100, FRONTAL = 1500;

    protected static Gerenciador Gerenciador => Achar("Jogador").GetComponent<Gerenciador>();

    protected static List<GameObject> Todos(string nome) => Engine.ActiveObjects.Where(o => o.name == nome).ToList();

    protected static GameObject Mosca() => Achar("Mosca(Clone)") ?? Achar("Mosca Dourada(Clone)") ?? Achar("Peixe(Clone)");

    static bool Perto(float a, float b) => System.Math.Abs(a - b) < 1e-4f;

    protected static GameObject Celula(string nome, Vector3 p, bool vertical) => Todos(nome).FirstOrDefault(c => vertical
        ? Perto(c.transform.position.y, p.y)
        : Perto(c.transform.position.x, p.x) && Perto(c.transform.position.z, p.z));

    protected static void ClicarCom(float x, GameObject alvo)
    {
        Input.mousePosition = new Vector3(x, 100, 0);
        Engine.Click(alvo);
    }

    protected static int Tocou(int som) => Achar("Audios").GetComponents<AudioSource>()[som].playCount;

    protected static string Contador(int i) => Achar("Contador" + i).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Runs frames until the fly is in place (or the time given runs out).</summary>
    protected static GameObject MoscaPosicionada(float limite = 10f)
    {
        for (float t = 0; t < limite && !(Gerenciador?.IsMoscaPosicionada() ?? true); t += QUADRO) Engine.Frame(QUADRO);
        return Mosca();
    }

    /// <summary>Clicks the cell under the fly (PH, or LT where x is 0), then the one at its height
    /// (PV, or LT Falsa where y is 0), then runs two frames.</summary>
    protected static void Capturar()
    {
        var mosca = MoscaPosicionada();
        if (mosca == null) return;
        var p = mosca.transform.position;
        ClicarCom(SUPERIOR, Celula("PH(Clone)", p, false) ?? Celula("LT(Clone)", p, false));
        ClicarCom(FRONTAL, Celula("PV(Clone)", p, true) ?? Celula("LTFalsa(Clone)", p, true));
        Engine.Frame(QUADRO);
        Engine.Frame(QUADRO);
    }

    /// <summary>Runs frames until the named object is active (or the time given runs out).</summary>
    protected static GameObject Aguardar(string nome, float limite = 15f)
    {
        for (float t = 0; t < limite && Achar(nome) == null; t += QUADRO) Engine.Frame(QUADRO);
        return Achar(nome);
    }

    /// <summary>Walks the tutorial screens in order: "F" clicks the close button, "PH3" or "PV3"
    /// clicks that cell with the pointer in its camera. Each screen must show with play paused.</summary>
    protected static void Percorrer(params string[] passos)
    {
        for (int k = 1; k <= passos.Length; k++)
        {
            Assert.NotNull(Aguardar("Tutorial" + k));
            Assert.Equal(0f, Time.timeScale);
            string passo = passos[k - 1];
            if (passo == "F") Clicar("Btn Fechar");
            else ClicarCom(passo.StartsWith("PH") ? SUPERIOR : FRONTAL, Todos(passo.Substring(0, 2) + "(Clone)")[int.Parse(passo.Substring(2))]);
            Engine.Frame(QUADRO);
            Assert.Null(Achar("Tutorial" + k));
        }
    }
}
