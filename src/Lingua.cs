/*
 * Draws a brief shot line from the inicio transform. Set_Jogada raises a flag and stores a
 * fallback end point. The next Update then casts a ray up to alcance, ends the line at the hit or
 * at that point, pushes any hit rigidbody and clears the flag.
 */
using System.Collections;
using UnityEngine;

public class Lingua : MonoBehaviour {

    public Transform inicio;
    public float intervalo = 0.25f;
    public float alcance = 50f;

    private WaitForSeconds duracao = new WaitForSeconds(0.07f);
    private LineRenderer linha;
    private Vector3 fim;
    private bool jogada;

    void Start() {
        linha = GetComponent<LineRenderer>();
    }

    void Update() {
        if(jogada == true) {
            StartCoroutine(Disparo());
            linha.SetPosition(0, inicio.position);

            if(Physics.Raycast(inicio.transform.position, inicio.transform.forward, out RaycastHit hit, alcance)) {
                linha.SetPosition(1, hit.point);
                if (hit.rigidbody != null) {
                    // Pushes the body into the surface it was hit on, against the hit normal, with
                    // a fixed force of 100.
                    hit.rigidbody.AddForce(-hit.normal * 100f);
                }
            } else {
                linha.SetPosition(1, fim);
            }
            
            jogada = false;
        }
    }

    public void Set_Jogada(Vector3 coordenadas) {
        jogada = true;
        fim = coordenadas;
    }

    /// <summary>
    /// Shows the line for the shared 0.07-second duracao wait, then hides it.
    /// </summary>
    IEnumerator Disparo() {
        linha.enabled = true;

        yield return duracao;

        linha.enabled = false;
    } 

}
