/*
 * Drives a fly that counts down a lifetime and, on request, drops a gem and launches two
 * projection markers. SortearJoias reads the current stage from the Gerenciador on the Jogador
 * object and spawns the markers through SetProjetantes. It then picks a gem prefab, reports the
 * pick back and schedules the clone's removal. ExibirProjetantes pushes the markers after a
 * stage-dependent delay, in directions chosen by isPeixe, so SetPeixe should be called before
 * markers spawn.
 */
using System.Collections;
using UnityEngine;

public class Mosca : MonoBehaviour
{
    public GameObject[] joia_tipo = new GameObject[7];
    public GameObject obj_joia;
    public GameObject clone_joia;
    private Jogador jogador;
    private Gerenciador gerenciador;
    /// <summary>
    /// Delay per stage before the markers move, indexed by stage minus one: stage 1 waits 0.1 s and
    /// stage 3 waits 0.6 s. Stages above 7 fall outside the seven entries.
    /// </summary>
    private float[] tempoProjetantes = new float[]{0.1f, 0.3f, 0.6f, 1f, 2f, 3f, 4f};
    public GameObject projetante;
    private GameObject projHorizontal;
    private GameObject projVertical;
    private bool isPeixe = false;
    public float tempoDeVida = 0f;

    void Start()
    {
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        gerenciador = (Gerenciador) jogador.GetComponent(typeof(Gerenciador));
    }

    // Update is called once per frame
    void Update()
    {
        Temporizador();
    }

    void Temporizador()
    {
        tempoDeVida -= Time.deltaTime;
        // Once below zero, this reports the end on every later frame too, since nothing here stops
        // or resets the countdown.
        if (tempoDeVida < 0f)
        {
            gerenciador.FinalizarTempoDaMosca();
        }
    }

    public void SetPeixe(bool isPeixe)
    {
        this.isPeixe = isPeixe;
    }

    public void SetTempoDeVida(float tempo)
    {
        this.tempoDeVida = tempo;
    }

    public void SetProjetantes(int faseAtual)
    {
        if (projHorizontal == null)
        {
            projHorizontal = Instantiate(projetante, transform.position, Quaternion.identity);
            if (isPeixe)
            {
                projHorizontal.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        } else {
            // An existing marker is only scheduled for removal, and Unity's null check stays false
            // until it is actually destroyed. So a call within that second still starts the push
            // coroutine, while a later call creates a fresh marker.
            Destroy(projHorizontal, 1f);
        }
        if (projVertical == null)
        {
            projVertical = Instantiate(projetante, transform.position, Quaternion.identity);
        } else
        {
            Destroy(projVertical, 1f);
        }

        if (projHorizontal != null && projVertical != null)
        {
            StartCoroutine(ExibirProjetantes(faseAtual > 0 ? faseAtual - 1 : 0));
        }
    }

    public void SortearJoia()
    {
        SortearJoias(false);
    }

    public void SortearJoias(bool moscaDourada)
    {
        int numJoias = gerenciador.GetFaseAtual() > 0 ? gerenciador.GetFaseAtual() : 0;
        SetProjetantes(numJoias);

        // Int Range leaves out its maximum, so this gives 0 to numJoias-1; at stage 3 that is 0,
        // 1 or 2. At stage 0 the result is 0.
        int randomiza = Random.Range(0, numJoias);
        if (moscaDourada) {
            // A golden fly always gets the highest gem index for the stage and is counted twice
            // below; at stage 3 that is index 2.
            randomiza = numJoias > 0 ? numJoias - 1 : 0;
        }
        obj_joia = joia_tipo[randomiza];
        obj_joia.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        // The clone falls under gravity after an upward start of 3 units per second with a random
        // spin. DestruirJoia removes it about three seconds later: a 2 s wait plus a 1 s delay.
        clone_joia = Instantiate(obj_joia, transform.position, Quaternion.identity);
        clone_joia.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        ((Joia) clone_joia.GetComponent(typeof(Joia))).Nao_Eh_Amostra();
        clone_joia.GetComponent<Renderer>().enabled = true;
        clone_joia.GetComponent<Rigidbody>().useGravity = true;
        clone_joia.GetComponent<Rigidbody>().velocity = new Vector3(0, 3, 0);
        clone_joia.GetComponent<Rigidbody>().angularVelocity = new Vector3(
            Random.Range(0f, 1f),
            Random.Range(0f, 1f),
            Random.Range(0f, 1f)
        );

        gerenciador.ContarJoiaSorteada(randomiza);
        if (moscaDourada)
        {
            gerenciador.ContarJoiaSorteada(randomiza);
        }

        StartCoroutine(DestruirJoia(clone_joia));
    }

    IEnumerator ExibirProjetantes(int indice)
    {
        yield return new WaitForSeconds(tempoProjetantes[indice]);

        if (projHorizontal != null && projVertical != null)
        {
            if (isPeixe)
            {
                projHorizontal.GetComponent<Rigidbody>().AddForce(Vector3.up * 15f);
                projVertical.GetComponent<Rigidbody>().AddForce(transform.forward * 15f);
            } else
            {
                projHorizontal.GetComponent<Rigidbody>().AddForce(Vector3.down * 15f);
                projVertical.GetComponent<Rigidbody>().AddForce(transform.forward * -15f);
            }
        }

    }

    IEnumerator DestruirJoia(GameObject joia)
    {
        yield return new WaitForSeconds(2f);

        Destroy(joia, 1f);
    }

}
