/*
 * Exercises tutorial scenes: the Ajuda run advances through its screens by clicking and capturing,
 * and closing the last one opens Novo Jogo with a reset profile. The theory checks that each
 * fase's tutorial leaves the game unpaused with a positioned fly.
 */
using UnityEngine;
using Xunit;

public class TutoriaisTests : Partida
{
    [Fact]
    public void AjudaMostraNoveTelasEAbreONovoJogoComPerfilNovo()
    {
        Salvar(fase: 4, cor: 2, joias: new[] { 1, 2, 3, 4, 0, 0, 0 });
        Carregar("Ajuda");
        Percorrer("F", "F", "F");
        Assert.NotNull(Aguardar("Tutorial4"));
        Assert.Equal(new Vector3(0.25f, 0.25f, -0.25f), Mosca().transform.position);
        Clicar("Btn Fechar");
        Engine.Frame(QUADRO);
        Assert.Equal("PH_Destaque", Todos("Sprite")[0].GetComponent<SpriteRenderer>().sprite.name);
        ClicarCom(SUPERIOR, Todos("PH(Clone)")[0]);
        Assert.NotNull(Aguardar("Tutorial6"));
        Clicar("Btn Fechar");
        Engine.Frame(QUADRO);
        ClicarCom(FRONTAL, Todos("PV(Clone)")[0]);
        Assert.NotNull(Aguardar("Tutorial8"));
        Clicar("Btn Fechar");
        Esperar(0.5f);
        Assert.Equal("1", Contador(1));

        // Up to 12 captures, stopping as soon as Tutorial9 shows; it must pause time and show a
        // count of 5.
        for (int i = 0; i < 12 && Achar("Tutorial9") == null; i++) Capturar();
        Assert.Equal((0f, "5"), (Time.timeScale, Contador(1)));
        Clicar("Btn Fechar");
        Engine.Frame(QUADRO);
        Assert.Equal(("Novo Jogo", 1f), (Engine.SceneName, Time.timeScale));
        var perfil = Perfil();
        // The profile saved before (fase 4, color 2, nonzero jewels) must be replaced by fase 1,
        // color 0 and zero jewels.
        Assert.Equal((1, 0), (perfil.fase, perfil.frogoCor));
        Assert.Equal(new int[7], perfil.joiasColetadas);
    }

    [Theory]
    [InlineData("Fase 1", "F", "F", "PH0", "F", "PV0", "F")]
    [InlineData("Fase 3", "F", "F")]
    [InlineData("Fase 4", "F", "PH12", "PV3", "F")]
    [InlineData("Fase 5", "F", "F")]
    [InlineData("Fase 6", "F")]
    public void TutorialDaFasePausaAteCadaTelaFecharEDepoisOJogoSegue(string fase, params string[] passos)
    {
        Salvar(fase: 1);
        Carregar(fase);
        Percorrer(passos);
        Esperar(1f);
        Assert.Equal(1f, Time.timeScale);
        // The screen after the steps must not be open: Fase 6 with one step checks that Tutorial2
        // is absent, and Fase 1 with six checks Tutorial7.
        Assert.Null(Achar("Tutorial" + (passos.Length + 1)));
        Assert.NotNull(MoscaPosicionada());
    }
}
