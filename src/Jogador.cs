/*
 * Keeps the player's saved profile in six public fields. CarregarJogador overwrites all six from
 * the DadosJogo that Sistema.CarregarDados returns, SalvarJogador hands this component to
 * Sistema.SalvarJogador, and ApagarJogador deletes the saved data through Sistema.
 */
using UnityEngine;

/// <summary>
/// The player's profile in the scene: the saved fields, loaded and saved through Sistema.
/// </summary>
public class Jogador : MonoBehaviour
{
    public int frogoCor;

    public int fase;

    public int[] joiasColetadas;

    // 0 - Nao aceitou, 1 - Aceitou
    public int politicaAceita;

    // 0 Desligou, 1 Ligou
    public int somLigado;

    public float dificuldade;

    public Jogador()
    {
    }

    public Jogador(int frogoCor, int fase, int[] joiasColetadas, int politicaAceita, int somLigado, float dificuldade)
    {
        this.frogoCor = frogoCor;
        this.fase = fase;
        this.joiasColetadas = joiasColetadas;
        this.politicaAceita = politicaAceita;
        this.somLigado = somLigado;
        this.dificuldade = dificuldade;
    }

    public void CarregarJogador()
    {
        // A null result from CarregarDados makes the next line throw NullReferenceException.
        DadosJogo dados = Sistema.CarregarDados();
        frogoCor = dados.frogoCor;
        fase = dados.fase;
        joiasColetadas = dados.joiasColetadas;
        politicaAceita = dados.politicaAceita;
        somLigado = dados.somLigado;
        dificuldade = dados.dificuldade;
    }

    public void SalvarJogador()
    {
        Sistema.SalvarJogador(this);
    }

    public void ApagarJogador()
    {
        Sistema.ApagarDados();
    }

    public int[] GetJoiasColetadas()
    {
        return joiasColetadas;
    }
}
