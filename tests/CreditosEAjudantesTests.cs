/*
 * Drives the credits scene through its timed fade-ins and clicks, then checks small helpers
 * directly: EscalaHelper's instant and frame-driven scaling, GetRandom's spread over an array, and
 * the planes that destroy what enters them.
 */
using CustomArrayExtensions;
using System.Linq;
using TransformHelper;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreditosEAjudantesTests : Partida
{
    [Fact]
    public void CreditosLigamOSomMostramMensagemLogoECreditosEVoltamAoInicio()
    {
        // Saved with its fifth argument 0 and the listener muted, so the next check shows loading
        // Creditos switching sound back on, both live and in the saved profile.
        new Jogador(0, 7, new int[7], 1, 0, 1f).SalvarJogador();
        AudioListener.volume = 0;
        Carregar("Creditos");
        Assert.Equal((1f, 1), (AudioListener.volume, Perfil().somLigado));
        var mensagem = Achar("Canvas Tutorial").GetComponent<CanvasGroup>();
        // The message is still hidden 4.8 s in, and by 6.8 s it is fully shown with its close
        // button grown.
        Esperar(4.8f);
        Assert.Equal(0f, mensagem.alpha);
        Esperar(2f);
        Assert.True(mensagem.alpha >= 1 && Escala("Btn Fechar Tutorial") >= 1);

        Clicar("Btn Fechar Tutorial");
        Esperar(0.5f);
        Assert.Null(Achar("Canvas Tutorial"));
        Assert.True(Escala("Logo") >= 1);
        var creditos = Achar("Canvas Creditos").GetComponent<CanvasGroup>();
        Esperar(4.5f);
        Assert.Equal(0f, creditos.alpha);
        Esperar(2.5f);
        Assert.True(creditos.alpha >= 1 && Escala("Btn Fechar Creditos") >= 1);
        Clicar("Btn Fechar Creditos");
        Engine.Frame(QUADRO);
        Assert.Equal("Splash", Engine.SceneName);
    }

    [Fact]
    public void EscalaHelperCresceComOTempoDiretoEComoRotina()
    {
        var dono = new GameObject("Dono").AddComponent<MonoBehaviour>();
        var helper = new EscalaHelper(dono);
        Esperar(0.5f);
        // Esperar's float steps run 15 or 16 frames, so p is read back rather than assumed; at p =
        // 0.5 the expected x and y would be 0.25.
        float p = Time.fixedTime;
        var elemento = new GameObject("Elemento");
        helper.EscalarElemento(elemento, 3);
        Assert.Equal(new Vector3(p * p, p * p, 0), elemento.transform.localScale);
        var imagem = new GameObject("Imagem").AddComponent<Image>();
        helper.EscalarRoutine(imagem, 2);
        Assert.Equal(Vector3.zero, imagem.transform.localScale);
        Esperar(0.5f);
        Assert.InRange(imagem.transform.localScale.x, 0.1f, 1f);
        Esperar(1f);
        Assert.Equal(new Vector3(2, 2, 0), imagem.transform.localScale);
    }

    [Fact]
    public void GetRandomDevolveTodosOsElementosEOutrosNao()
    {
        var valores = new[] { 3, 5, 8 };
        // Sorting the distinct draws makes the comparison ignore order; if draws are uniform, the
        // chance that one value is missing from 200 draws is (2/3)^200.
        var sorteados = Enumerable.Range(0, 200).Select(_ => valores.GetRandom()).Distinct().OrderBy(v => v);
        Assert.Equal(valores, sorteados);
    }

    [Fact]
    public void PlanosRemovemOQueEntraNeles()
    {
        Salvar(fase: 2);
        Carregar("Fase 2");
        Engine.Frame(QUADRO);
        var projetante = new GameObject("Projetante") { tag = "Projetante" };
        var outro = new GameObject("Outro");
        var plano = Todos("PH(Clone)")[0];
        plano.SendMessage("OnTriggerEnter", projetante.AddComponent<Collider>());
        plano.SendMessage("OnTriggerEnter", outro.AddComponent<Collider>());
        // Unity's Destroy takes effect at the end of a frame, hence the frame before the checks.
        Engine.Frame(QUADRO);
        Assert.Null(Achar("Projetante"));
        Assert.NotNull(Achar("Outro"));

        // Unlike the plane, the collector removes an object with no tag.
        var coletor = new GameObject("Coletor").AddComponent<PlanoColetor>();
        coletor.SendMessage("OnTriggerEnter", outro.GetComponent<Collider>());
        Engine.Frame(QUADRO);
        Assert.Null(Achar("Outro"));
    }
}
