/*
 * Keeps the player's progress in one binary file under Unity's persistent data path. Saving wraps
 * a Jogador in DadosJogo and writes it with BinaryFormatter. Loading reads that file back with
 * NrbfDecoder as a plain record and copies its named fields into a new Jogador and DadosJogo. A
 * missing file is replaced by a default save, which is then read. ApagarDados deletes the file, so
 * the next load recreates the defaults.
 */
using UnityEngine;
using System.IO;
using System.Formats.Nrbf;
using System.Runtime.Serialization.Formatters.Binary;

public static class Sistema
{
    /// <summary>
    /// Starts with a slash because it is appended directly to the data path.
    /// </summary>
    public const string fileName = "/player.frogo";

    public static void SalvarJogador (Jogador jogador)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + fileName;
        // Create overwrites any existing save, so each save replaces the whole file.
        FileStream stream = new FileStream(path, FileMode.Create);

        DadosJogo dados = new DadosJogo(jogador);
        // Reads element 0, so a null or empty gems array throws here before anything is written.
        Debug.Log("Sistema.cs - SalvarJogador - dados.joiasColetadas: " + dados.joiasColetadas[0]);
        formatter.Serialize(stream, dados);
        stream.Close();
    }

    public static DadosJogo CarregarDados()
    {
        string path = Application.persistentDataPath + fileName;
        if (File.Exists(path))
        {
            using FileStream stream = new FileStream(path, FileMode.Open);

            // Le o arquivo salvo sem criar objetos: so os campos de DadosJogo
            ClassRecord registro = NrbfDecoder.DecodeClassRecord(stream);
            // A record whose type name is not DadosJogo yields null. The field names must match
            // the saved ones, and a gems array that is not an int array becomes null.
            DadosJogo dados = registro.TypeNameMatches(typeof(DadosJogo)) ? new DadosJogo(new Jogador(
                registro.GetInt32("frogoCor"), registro.GetInt32("fase"),
                (registro.GetArrayRecord("joiasColetadas") as SZArrayRecord<int>)?.GetArray(),
                registro.GetInt32("politicaAceita"), registro.GetInt32("somLigado"), registro.GetSingle("dificuldade"))) : null;
            stream.Close();

            return dados;

        } else
        {

            // Defaults passed in constructor order: colour 0, phase 0, seven zeroed gem slots,
            // policy not accepted, sound on, difficulty 1.
            int[] joiasColetadas = new int[7];
            Sistema.SalvarJogador(new Jogador(0, 0, joiasColetadas, 0, 1, 1f));
            // The recursion ends because the save above has just created the file.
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
