/*
 * Checks the player profile lifecycle on one Jogador: a first load yields defaults, and edited
 * values saved by SalvarJogador are read back by a separate object from Perfil. ApagarJogador
 * brings the defaults back, and a file holding a different serialized type loads as null.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class PerfilTests : Cena
{
    [Fact]
    public void PerfilNovoSalvaCarregaEApaga()
    {
        var jogador = new GameObject("Jogador").AddComponent<Jogador>();

        jogador.CarregarJogador();
        // Defaults expected on first load are fase 0, somLigado 1, dificuldade 1 and seven zero
        // jewel counts.
        Assert.Equal((0, 1, 1f), (jogador.fase, jogador.somLigado, jogador.dificuldade));
        Assert.Equal(new int[7], jogador.joiasColetadas);

        jogador.fase = 4;
        jogador.frogoCor = 2;
        jogador.dificuldade = 0.7f;
        jogador.joiasColetadas = new[] { 3, 2, 1, 0, 0, 0, 0 };
        jogador.SalvarJogador();
        var outro = Perfil();
        Assert.Equal((4, 2, 0.7f), (outro.fase, outro.frogoCor, outro.dificuldade));
        Assert.Equal(new[] { 3, 2, 1, 0, 0, 0, 0 }, outro.GetJoiasColetadas());

        outro.ApagarJogador();
        outro.CarregarJogador();
        Assert.Equal((0, 0, 1f), (outro.fase, outro.frogoCor, outro.dificuldade));

        // Um arquivo salvo com outro tipo nao cria objeto algum ao carregar.
        using (var arquivo = File.Create(Application.persistentDataPath + Sistema.fileName))
            new BinaryFormatter().Serialize(arquivo, new OutroSalvo());
        Assert.Null(Sistema.CarregarDados());
        // Only the OnDeserialized callback sets criado, so false shows no OutroSalvo instance was
        // ever rebuilt from the file.
        Assert.False(OutroSalvo.criado);
    }

    [System.Serializable]
    public class OutroSalvo
    {
        /// <summary>
        /// Static so the flag outlives the discarded instance.
        /// </summary>
        public static bool criado;

        [OnDeserialized]
        private void Criado(StreamingContext contexto) => criado = true;
    }
}
