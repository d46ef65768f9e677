/*
 * Play-tests level rules: each test saves a profile at a fase, loads its scene and runs the listed
 * steps. It then checks the coordinate label, Frogo turning and the top camera in Fase 4, the
 * layer and rotation swap in Fase 5, golden fly scoring and escape, and fish below the horizontal
 * plane in Fase 6.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RegrasTests : Partida
{
    /// <summary>
    /// Turns a coordinate into a cell number for half-size meia: 0.375 with meia 0.125 gives (3 +
    /// 1) / 2 = 2, and 0.125 gives 1. A value of 0 gives 0.5, which Math.Round rounds to even, so
    /// 0.
    /// </summary>
    static int Indice(float valor, float meia) => (int)System.Math.Round((System.Math.Abs(valor) / meia + 1) / 2);

    [Fact]
    public void CoordenadasDaFase3MostramACelulaDaMosca()
    {
        Salvar(fase: 3);
        Carregar("Fase 3");
        Percorrer("F", "F");
        var p = MoscaPosicionada().transform.position;
        // Only z keeps its sign in the label; x and y are shown unsigned, and Math.Sign(0) makes a
        // zero z print as 0.
        int z = Indice(p.z, 0.125f) * System.Math.Sign(p.z);
        Assert.Equal("[" + z + ";" + Indice(p.x, 0.125f) + ";" + Indice(p.y, 0.125f) + "]",
            Achar("Coordenadas").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void NaFase4OSapoViraParaOLadoEACameraSuperiorApagaAteOFimDaJogada()
    {
        Salvar(fase: 4);
        Carregar("Fase 4");
        Percorrer("F", "PH12", "PV3", "F");
        var camera = Achar("Camera Superior").GetComponent<Camera>();
        var p = MoscaPosicionada().transform.position;
        ClicarCom(SUPERIOR, Celula("PH(Clone)", p, false));
        Assert.False(camera.enabled);
        Esperar(0.5f);
        // Half a second after the top click, Frogo must face mostly along x (|x| over 0.9) toward
        // the fly's side.
        Assert.Equal(System.Math.Sign(p.x), System.Math.Sign(Achar("Frogo").transform.forward.x));
        Assert.True(System.Math.Abs(Achar("Frogo").transform.forward.x) > 0.9f);
        ClicarCom(FRONTAL, Celula("PV(Clone)", p, true));
        Engine.Frame(QUADRO);
        Engine.Frame(QUADRO);
        Assert.True(camera.enabled);
    }

    [Fact]
    public void NaFase5AsLinhasEAsCamadasTrocamEntreOsDoisCliques()
    {
        Salvar(fase: 5);
        Carregar("Fase 5");
        Percorrer("F", "F");
        var p = MoscaPosicionada().transform.position;
        // If no PH clone cell is found at the fly, the LT clone is clicked instead; the front
        // click below falls back to LTFalsa the same way.
        ClicarCom(SUPERIOR, Celula("PH(Clone)", p, false) ?? Celula("LT(Clone)", p, false));
        // After the top click PH must sit on layer 9 and PV on 8; the front click must reverse
        // that and turn LT to LTFalsa's Euler(0, 90, 90) facing.
        Assert.Equal((9, 8), (Todos("PH(Clone)")[0].layer, Todos("PV(Clone)")[0].layer));
        Assert.Equal(Quaternion.Euler(90, 90, 90) * Vector3.forward, Todos("LT(Clone)")[0].transform.forward);
        Assert.Equal(Quaternion.Euler(0, 90, 90) * Vector3.forward, Todos("LTFalsa(Clone)")[0].transform.forward);
        ClicarCom(FRONTAL, Celula("PV(Clone)", p, true) ?? Celula("LTFalsa(Clone)", p, true));
        Assert.Equal((8, 9), (Todos("PH(Clone)")[0].layer, Todos("PV(Clone)")[0].layer));
        Assert.Equal(Quaternion.Euler(0, 90, 90) * Vector3.forward, Todos("LT(Clone)")[0].transform.forward);
    }

    [Fact]
    public void MoscaDouradaVemDepoisDeCincoContaEmDobroEFugindoTiraUmaJoia()
    {
        Salvar(fase: 5);
        Carregar("Fase 5");
        Percorrer("F", "F");
        // Each of the first five captures needs a fly, found by name or through MoscaPosicionada.
        for (int i = 0; i < 5; i++)
        {
            Assert.NotNull(Achar("Mosca(Clone)") ?? MoscaPosicionada());
            Capturar();
        }
        Assert.NotNull(MoscaPosicionada());
        Assert.NotNull(Achar("Mosca Dourada(Clone)"));
        RotuloZeraOMesmoEixoQueAMoscaDourada();
        int antes = int.Parse(Contador(5));
        // Capturing the golden fly must add 2 to the value shown by Contador(5).
        Capturar();
        Assert.Equal(antes + 2, int.Parse(Contador(5)));

        for (int i = 0; i < 5; i++) Capturar();
        Assert.NotNull(MoscaPosicionada());
        Assert.NotNull(Achar("Mosca Dourada(Clone)"));
        RotuloZeraOMesmoEixoQueAMoscaDourada();
        antes = int.Parse(Contador(5));
        // Left alone for 8 seconds, the golden fly must vanish and cost one from that count.
        Esperar(8f);
        Assert.Null(Achar("Mosca Dourada(Clone)"));
        Assert.Equal(antes - 1, int.Parse(Contador(5)));
    }

    /// <summary>The golden fly lies on x = 0 (LT) or y = 0 (LT Falsa); the label [Z;X;Y] shows that 0.</summary>
    static void RotuloZeraOMesmoEixoQueAMoscaDourada()
    {
        var p = Mosca().transform.position;
        var rotulo = Achar("Coordenadas").GetComponent<UnityEngine.UI.Text>().text.Trim('[', ']').Split(';');
        // Compared as a pair, so a 0 in the label must match exactly which of x and y are zero: x
        // = 0, y = 0.375 needs X "0" and Y "2".
        Assert.Equal((p.x == 0, p.y == 0), (rotulo[1] == "0", rotulo[2] == "0"));
    }

    [Fact]
    public void AbaixoDoPlanoHorizontalVemOPeixeDouradoComAMoscaDourada()
    {
        Salvar(fase: 6);
        Carregar("Fase 6");
        Percorrer("F");
        bool viuPeixe = false;
        // At most 80 captures; the loop stops at the first fish whose first material is
        // PeixeDourado, otherwise the final check fails.
        for (int i = 0; i < 80; i++)
        {
            var mosca = MoscaPosicionada();
            if (mosca.name == "Peixe(Clone)")
            {
                Assert.True(mosca.transform.position.y < 0);
                Assert.True(Tocou(10) > 0);
                viuPeixe = true;
                var material = mosca.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0];
                if (material?.name == "PeixeDourado") break;
            }
            else Assert.True(mosca.transform.position.y >= 0);
            Capturar();
        }
        Assert.True(viuPeixe);
        Assert.Equal("PeixeDourado", Mosca().transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0]?.name);
    }
}
