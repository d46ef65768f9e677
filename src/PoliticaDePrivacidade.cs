/*
 * On start, finds the Jogador object and loads its saved data. Unless the privacy policy is
 * already marked accepted, it shows a SimpleGDPR terms dialog, and closing that dialog records
 * acceptance and saves.
 */
using SimpleGDPRConsent;
using UnityEngine;
using UnityEngine.UI;

public class PoliticaDePrivacidade : MonoBehaviour
{
    private string policyKey = "política";
    private Jogador jogador;

    // Start is called before the first frame update
    void Start()
    {
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        jogador.CarregarJogador();
        // Only the value 1 counts as accepted; any other value shows the dialog again on every
        // start.
        if (jogador.politicaAceita == 1) return;

        SimpleGDPR.ShowDialog(new TermsOfServiceDialog().SetPrivacyPolicyLink("http://www.studio-host.example/frogo/politica-privacidade.pdf"), onMenuClosed);
    }

    private void onMenuClosed()
    {
        Debug.LogWarning("Política de Privacidade aceita!");
        jogador.politicaAceita = 1;
        jogador.SalvarJogador();
    }

}
