using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class Sistema
{
    public const string fileName = "/player.frogo";

    public static void SalvarJogador (Jogador jogador)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + fileName;
        FileStream stream = new FileStream(path, FileMode.Create);

        DadosJogo dados = new DadosJogo(jogador);
        Debug.Log("Sistema.cs - SalvarJogador - dados.joiasColetadas: " + dados.joiasColetadas[0]);
        formatter.Serialize(stream, dados);
        stream.Close();
    }

    public static DadosJogo CarregarDados()
    {
        string path = Application.persistentDataPath + fileName;
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);

            DadosJogo dados = formatter.Deserialize(stream) as DadosJogo;
            stream.Close();

            return dados;

        } else
        {

            int[] joiasColetadas = new int[7];
            Sistema.SalvarJogador(new Jogador(0, 0, joiasColetadas, 0, 1, 1f));
            return Sistema.CarregarDados();
        }
    }

    public static void ApagarDados()
    {
        string path = Application.persistentDataPath + fileName;
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

}
