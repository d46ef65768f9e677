/*
 * Runs the game from standard input without drawing anything. Main sets the invariant culture,
 * registers the scenes, loads Splash and runs one frame so that the scene gets built. It then
 * reads one command per line until input ends or the game calls Application.Quit: esperar advances
 * 1/30-second frames, mouse sets Input.mousePosition, clicar clicks the Nth active object with a
 * given name, and ver lists the active objects. Any other word prints the command list.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// O inicio do jogo: faz a parte do Unity (cenas, quadros e cliques) e le comandos da entrada:
/// esperar S, mouse X Y, clicar NOME [N] e ver.
/// </summary>
public static class Program
{
    private const float QUADRO = 1f / 30f;

    public static void Main()
    {
        // The invariant culture makes float.Parse read 0.5 with a dot and makes the vectors
        // printed by ver look the same on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = AppContext.BaseDirectory;
        Cenas.Registrar();
        Engine.SceneLoaded += nome => Console.WriteLine("Cena: " + nome);
        SceneManager.LoadScene("Splash");
        Engine.Frame(QUADRO);

        string linha;
        while (!Engine.QuitRequested && (linha = Console.ReadLine()) != null)
        {
            string[] partes = linha.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length == 0) continue;
            string argumentos = string.Join(" ", partes.Skip(1));
            switch (partes[0])
            {
                case "esperar":
                    // esperar 1 runs frames while the summed time stays below 1, about thirty
                    // frames. A missing or non-numeric value throws FormatException from
                    // float.Parse, which nothing here catches.
                    for (float t = 0; t < float.Parse(argumentos) && !Engine.QuitRequested; t += QUADRO) Engine.Frame(QUADRO);
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(partes[1]), float.Parse(partes[2]), 0);
                    break;
                case "clicar":
                    Clicar(partes.Skip(1).ToArray());
                    break;
                case "ver":
                    Ver();
                    break;
                default:
                    Console.WriteLine("Comandos: esperar S, mouse X Y, clicar NOME [N], ver");
                    break;
            }
        }
        if (Engine.QuitRequested) Console.WriteLine("Fim do jogo.");
    }

    private static void Clicar(string[] partes)
    {
        int indice = 0;
        // A trailing integer counts as an index only when a name comes before it: clicar Btn
        // Fechar 2 picks the third active Btn Fechar, while clicar 3 looks for an object named 3
        // at index 0.
        if (partes.Length > 1 && int.TryParse(partes[^1], out indice)) partes = partes[..^1];
        string nome = string.Join(" ", partes);
        var alvo = Engine.ActiveObjects.Where(o => o.name == nome).ElementAtOrDefault(indice);
        if (alvo == null) Console.WriteLine("Nao ha " + nome + " [" + indice + "] ativo na cena.");
        else Engine.Click(alvo);
    }

    private static void Ver()
    {
        foreach (var grupo in Engine.ActiveObjects.GroupBy(o => o.name))
        {
            // Counts within each name in the same ActiveObjects order that Clicar uses, so a
            // listed [N] can be passed straight to clicar.
            int i = 0;
            foreach (var objeto in grupo)
            {
                var texto = objeto.GetComponent<Text>();
                Console.WriteLine(objeto.name + " [" + i++ + "] " + objeto.transform.position
                    + " escala " + objeto.transform.localScale + (texto != null && texto.enabled ? " \"" + texto.text + "\"" : ""));
            }
        }
    }
}
