using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start-of-phase panel: plays its clip with the phase number, then lets the phase begin.
/// </summary>
public class InicioDeFase : MonoBehaviour
{
    public Text numeroDaFase;
    private Animation animacaoFase;

    void Start()
    {
        animacaoFase = gameObject.GetComponent<Animation>();
    }

    public void PlayInicioDeFase(int fase)
    {
        numeroDaFase.text = fase.ToString();
        animacaoFase.Play("Inicio de Fase");
        StartCoroutine(IniciarFase());
    }

    IEnumerator IniciarFase()
    {
        yield return new WaitForSeconds(2f);
        Gerenciador gerenciador = (Gerenciador)GameObject.Find("Jogador").GetComponent(typeof(Gerenciador));
        gerenciador.SetFaseIniciada(true);
    }
}
