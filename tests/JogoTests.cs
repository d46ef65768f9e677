/*
 * Plays Fase 2, and Fase 7 once, from a saved profile: the opening banner, the fly's arrival,
 * captures through the two cameras, wrong and refused clicks, the time bar running out, passing
 * on, the in-game menu and the saved frog colour. Timings assume a 2.1 s start, after which the
 * bar lasts 19 s times the saved difficulty.
 */
using UnityEngine;
using Xunit;

public class JogoTests : Partida
{
    [Fact]
    public void FaseComecaComANumeroEAMoscaChegaDeForaEnquantoABarraEsvazia()
    {
        Salvar(fase: 2, dificuldade: 0.7f);
        Carregar("Fase 2");
        Assert.Equal(("2", "Inicio de Fase"), (Achar("Inicio de Fase").GetComponent<UnityEngine.UI.Text>().text,
            Achar("Inicio de Fase").GetComponent<Animation>().clip));
        Esperar(2.1f);
        Assert.True(Gerenciador.IsFaseIniciada());
        Engine.Frame(QUADRO);
        // One frame after the start the fly is still more than 1.2 from x = 0, arriving from
        // outside.
        Assert.True(System.Math.Abs(Mosca().transform.position.x) > 1.2f);

        var p = MoscaPosicionada().transform.position;
        Assert.NotNull(Celula("PH(Clone)", p, false));
        Assert.NotNull(Celula("PV(Clone)", p, true));
        float decorrido = Time.fixedTime;
        // The bar takes 19 × 0.7 = 13.3 s to empty, so this waits until 6.65 s after the 2.1 s
        // start, less what MoscaPosicionada already spent; precision 1 accepts values that round
        // to 0.5 at one decimal.
        Esperar(19 * 0.7f / 2 - (decorrido - 2.1f));
        Assert.Equal(0.5f, Achar("Barra").transform.localScale.y, 1);
    }

    [Fact]
    public void CapturaContaJoiaEnchendoAsBarras()
    {
        Salvar(fase: 2);
        Carregar("Fase 2");
        Esperar(3f);
        Capturar();
        Assert.Equal("chewing", Achar("Frogo").GetComponent<Animation>().clip);
        // A capture adds to one of the two counters, which one is not fixed, so only their sum is
        // checked.
        Assert.Equal(1, int.Parse(Contador(1)) + int.Parse(Contador(2)));
        Assert.Null(Mosca());
        Esperar(0.5f);
        Assert.True(Achar("Barra").transform.localScale.y > 0.9f);

        // Com as nove joias da fase, a barra de progresso enche e as particulas param.
        for (int i = 0; i < 9; i++) Gerenciador.ContarJoiaSorteada(1);
        Esperar(3f);
        Assert.False(Achar("Particulas").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ParErradoOuTempoDaMoscaDevolvemAMoscaComErro()
    {
        Salvar(fase: 2);
        Carregar("Fase 2");
        Esperar(2.1f);
        var p = MoscaPosicionada().transform.position;
        // Any PV cell more than 0.1 off the fly's height makes a wrong pair with the right PH
        // cell.
        var outra = Todos("PV(Clone)").Find(c => System.Math.Abs(c.transform.position.y - p.y) > 0.1f);
        ClicarCom(SUPERIOR, Celula("PH(Clone)", p, false));
        ClicarCom(FRONTAL, outra);
        Esperar(0.5f);
        Assert.Equal(1, Tocou(5));
        Assert.True(Vector3.Distance(Mosca().transform.position, p) > 0.3f);
        Assert.Equal(("0", "0"), (Contador(1), Contador(2)));

        Esperar(2f);
        p = MoscaPosicionada().transform.position;
        // Waits up to 400 frames, about 13.3 s, for the fly's own time to run out and sound 5 to
        // play a second time.
        for (int i = 0; i < 400 && Tocou(5) == 1; i++) Engine.Frame(QUADRO);
        Esperar(0.5f);
        Assert.Equal(2, Tocou(5));
        Assert.True(Vector3.Distance(Mosca().transform.position, p) > 0.3f);
    }

    [Fact]
    public void CliquesRecusadosNaoFazemNada()
    {
        Salvar(fase: 2);
        Carregar("Fase 2");
        Esperar(2.2f);
        // This click comes before MoscaPosicionada has been awaited, and it is not taken.
        ClicarCom(SUPERIOR, Todos("PH(Clone)")[0]);
        Assert.False(Gerenciador.IsProjecaoHorizontalClicada());

        var p = MoscaPosicionada().transform.position;
        // PV first, then PH, both with the pointer in the front camera (x 1500), leave no
        // horizontal projection clicked; only PH with the pointer in the top camera (x 100) does.
        ClicarCom(FRONTAL, Celula("PV(Clone)", p, true));
        ClicarCom(FRONTAL, Celula("PH(Clone)", p, false));
        Assert.False(Gerenciador.IsProjecaoHorizontalClicada());
        ClicarCom(SUPERIOR, Celula("PH(Clone)", p, false));
        ClicarCom(SUPERIOR, Celula("PV(Clone)", p, true));
        Esperar(0.2f);
        Assert.True(Gerenciador.IsProjecaoHorizontalClicada());
        // PV clicked with the pointer in the top camera is refused too, so sound 2 never plays.
        Assert.Equal(0, Tocou(2));
    }

    [Fact]
    public void BarraVaziaMostraTempoEsgotadoERecarregaAFase()
    {
        Salvar(fase: 2, dificuldade: 0.7f);
        Carregar("Fase 2");
        var animacao = Achar("Tempo Esgotado").GetComponent<Animation>();
        // Up to 600 frames, 20 s, for the clip; it should start at 2.1 + 19 × 0.7 = 15.4 s,
        // checked to the nearest whole second.
        for (int i = 0; i < 600 && animacao.clip == null; i++) Engine.Frame(QUADRO);
        Assert.Equal("Tempo Esgotado", animacao.clip);
        Assert.Equal(2.1f + 19 * 0.7f, Time.fixedTime, 0);
        Engine.Frame(QUADRO);
        Assert.Equal(("Fase 2", 1f), (Engine.SceneName, Achar("Barra").transform.localScale.y));
    }

    [Fact]
    public void PassarDeFaseSalvaEAbreAProximaComOsContadores()
    {
        Salvar(fase: 2, joias: new[] { 4, 8, 0, 0, 0, 0, 0 });
        Carregar("Fase 2");
        Esperar(2.1f);
        // Captures may go to either counter, so this loops, at most 20 times, until counter 2,
        // saved at 8, shows 9.
        for (int i = 0; i < 20 && Contador(2) != "9"; i++) Capturar();
        Engine.Frame(QUADRO);
        Assert.Equal("Passou de Fase", Achar("Passou de Fase").GetComponent<Animation>().clip);
        var perfil = Perfil();
        Assert.Equal(3, perfil.fase);
        Assert.Equal(9, perfil.joiasColetadas[1]);
        // The next frame completes the load of Fase 3, whose counters show the saved totals.
        Engine.Frame(QUADRO);
        Assert.Equal("Fase 3", Engine.SceneName);
        Assert.Equal((perfil.joiasColetadas[0].ToString(), "9"), (Contador(1), Contador(2)));
    }

    [Fact]
    public void DepoisDaFase7OsCreditosAndam()
    {
        Salvar(fase: 7, joias: new[] { 0, 0, 0, 0, 0, 0, 14 });
        Carregar("Fase 7");
        Esperar(2.1f);
        // Captures until the scene leaves Fase 7, at most 40 times; the saved fase stays 7 on
        // reaching Creditos.
        for (int i = 0; i < 40 && Engine.SceneName == "Fase 7"; i++) Capturar();
        Assert.Equal(("Creditos", 7), (Engine.SceneName, Perfil().fase));
        Esperar(7f);
        Assert.True(Achar("Canvas Tutorial").GetComponent<CanvasGroup>().alpha > 0);
    }

    [Fact]
    public void MenuDoJogoPausaVoltaSomInicioESair()
    {
        Salvar(fase: 2);
        Carregar("Fase 2");
        Esperar(2.5f);
        Clicar("Btn Menu");
        Assert.Equal((0f, true), (Time.timeScale, Achar("Opcoes") != null));
        Clicar("Btn Som");
        Assert.Equal((0, "Ligar Som"), (Perfil().somLigado, Achar("Btn Som").GetComponent<UnityEngine.UI.Text>().text));
        Clicar("Btn Voltar");
        Assert.Equal((1f, false), (Time.timeScale, Achar("Opcoes") != null));

        Clicar("Btn Menu");
        Clicar("Btn Sair");
        // Confirming Sair only sets Engine.QuitRequested, so the scene stays and Btn Inicio can
        // still be clicked.
        Clicar("Btn Efetivar");
        Assert.True(Engine.QuitRequested);
        Clicar("Btn Inicio");
        Clicar("Btn Efetivar");
        Engine.Frame(QUADRO);
        Assert.Equal(("Splash", 1f), (Engine.SceneName, Time.timeScale));
    }

    [Fact]
    public void SapoVesteACorSalva()
    {
        Salvar(fase: 1, cor: 3);
        // Fase 2 is loaded though the saved fase is 1; the frog's first material follows the saved
        // cor 3.
        Carregar("Fase 2");
        Assert.Equal("Frog_3", Achar("Cubo").GetComponent<SkinnedMeshRenderer>().materials[0].name);
    }
}
