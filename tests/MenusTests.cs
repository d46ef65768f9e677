/*
 * Walks the menu scenes from fresh profiles: the Splash buttons and sound switches, the terms
 * dialog until it is accepted, the frog choice in Novo Jogo, the difficulty levels and the options
 * menu that both menu scenes share. A frame follows each click that changes scene, since the load
 * completes at the start of the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenusTests : Cena
{
    [Fact]
    public void SplashMostraBotoesContinuaESalvaOSom()
    {
        Carregar("Splash");
        Esperar(2.5f);
        Assert.True(Escala("Btn Novo Jogo") >= 1 && Escala("Btn Ajuda") >= 1);
        // With no saved profile Btn Continue stays at scale 0; once fase 3 is saved it grows and
        // opens Fase 3.
        Assert.Equal(0, Escala("Btn Continue"));

        Salvar(fase: 3);
        Carregar("Splash");
        Esperar(2.5f);
        Assert.True(Escala("Btn Continue") >= 1);
        Clicar("Btn Desligar Som");
        Assert.Equal((0f, 0), (AudioListener.volume, Perfil().somLigado));
        Clicar("Btn Ligar Som");
        Assert.Equal((1f, 1), (AudioListener.volume, Perfil().somLigado));

        Clicar("Btn Continue");
        Engine.Frame(QUADRO);
        Assert.Equal("Fase 3", Engine.SceneName);
        Carregar("Splash");
        Esperar(2.5f);
        Clicar("Btn Ajuda");
        Engine.Frame(QUADRO);
        Assert.Equal("Ajuda", Engine.SceneName);
        Carregar("Splash");
        Esperar(2.5f);
        Clicar("Btn Novo Jogo");
        Engine.Frame(QUADRO);
        Assert.Equal("Novo Jogo", Engine.SceneName);
    }

    [Fact]
    public void TermosAparecemAteSeremAceitos()
    {
        Carregar("Splash");
        Assert.Contains("politica-privacidade.pdf", Achar("Terms of Service").GetComponent<Text>().text);

        // Accepting closes the dialog and saves politicaAceita 1, so the next Splash shows no
        // dialog.
        Clicar("Accept");
        Engine.Frame(QUADRO);
        Assert.Null(Achar("Terms of Service"));
        Assert.Equal(1, Perfil().politicaAceita);

        Carregar("Splash");
        Assert.Null(Achar("Terms of Service"));
    }

    [Fact]
    public void NovoJogoEscolheOSapoESalvaOPerfil()
    {
        Salvar(fase: 5);
        Carregar("Novo Jogo");
        Esperar(1.5f);
        Assert.True(Escala("Placa Escolha o Seu") >= 1 && Escala("Logo") >= 1);
        Assert.Equal(0, Escala("BtnJogar"));

        Clicar("BtnFrogoAzul");
        Esperar(0.5f);
        // Choosing the blue frog dims the green one to alpha 0.6 and disables its own button.
        Assert.Equal(0.6f, Achar("BtnFrogoVerde").GetComponent<Image>().color.a);
        Assert.False(Achar("BtnFrogoAzul").GetComponent<Button>().enabled);
        Assert.True(Escala("BtnJogar") >= 1);

        Clicar("BtnJogar");
        Engine.Frame(QUADRO);
        var perfil = Perfil();
        // Jogar saves frogoCor 2 for the blue frog and restarts at fase 1, though fase 5 was
        // saved.
        Assert.Equal((2, 1, 1, 1), (perfil.frogoCor, perfil.fase, perfil.somLigado, perfil.politicaAceita));
        Assert.Equal("Dificuldade", Engine.SceneName);
    }

    [Fact]
    public void DificuldadeSalvaONivelEAbreAFase1()
    {
        foreach (var (botao, nivel) in new[] { ("Btn Facil", 1.4f), ("Btn Medio", 1.0f), ("Btn Dificil", 0.7f) })
        {
            Carregar("Dificuldade");
            Esperar(3f);
            // Sapos grows to at least 4 and the button to at least 1; each button saves its own
            // difficulty, compared exactly as a float, and opens Fase 1.
            Assert.True(Escala("Sapos") >= 4 && Escala(botao) >= 1);
            Clicar(botao);
            Esperar(0.5f);
            Clicar("Btn Jogar");
            Engine.Frame(QUADRO);
            Assert.Equal(nivel, Perfil().dificuldade);
            Assert.Equal("Fase 1", Engine.SceneName);
        }
    }

    [Theory]
    [InlineData("Novo Jogo")]
    [InlineData("Dificuldade")]
    public void MenuAbreFechaSomVoltaAoInicioESai(string cena)
    {
        Carregar(cena);
        Engine.Frame(QUADRO);
        Assert.Null(Achar("Opcoes"));
        Clicar("Btn Menu");
        Assert.NotNull(Achar("Opcoes"));
        Clicar("Btn Som");
        // Each Btn Som click flips the saved somLigado and the label, which names the action the
        // next click will take.
        Assert.Equal(("Ligar Som", 0), (Achar("Btn Som").GetComponent<Text>().text, Perfil().somLigado));
        Clicar("Btn Som");
        Assert.Equal(("Desligar Som", 1), (Achar("Btn Som").GetComponent<Text>().text, Perfil().somLigado));
        Clicar("Btn Voltar");
        Assert.Null(Achar("Opcoes"));

        Clicar("Btn Menu");
        Clicar("Btn Sair");
        // Cancelar removes the confirmation without quitting; a second Sair followed by Efetivar
        // sets QuitRequested.
        Clicar("Btn Cancelar");
        Assert.Null(Achar("Confirmacao Sair"));
        Clicar("Btn Sair");
        Clicar("Btn Efetivar");
        Assert.True(Engine.QuitRequested);

        Clicar("Btn Inicio");
        Clicar("Btn Efetivar");
        Engine.Frame(QUADRO);
        Assert.Equal("Splash", Engine.SceneName);
    }
}
