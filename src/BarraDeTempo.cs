/*
 * Runs a countdown bar. Once Gerenciador reports the phase started, Update starts a LeanTween that
 * shrinks the bar's Y scale to zero over `tempo` seconds, and reaching zero sets the flag read
 * through IsTempoEsgotado. The duration is read only when that first tween starts, so SetTempo has
 * to run before the phase begins. AumentarBarra cancels the running tween and tweens the bar back
 * toward full height.
 */
using UnityEngine;

public class BarraDeTempo : MonoBehaviour {

	private Jogador jogador;
    private Gerenciador gerenciador;
    public GameObject barra;
    private Vector3 barraEscala = new Vector3(1, 1, 1);
    private float tempo;
    private bool tempoEsgotado;
    /// <summary>
    /// Guards the one-time start in Update, so the shrink tween is created only once per component.
    /// </summary>
    private bool scriptIniciado = false;

	// Use this for initialization
	void Start () {
		jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
		gerenciador = jogador.GetComponent(typeof(Gerenciador)) as Gerenciador;
	}
	
	// Update is called once per frame
	void Update () {
		if (gerenciador.IsFaseIniciada() && !scriptIniciado) {
			LeanTween.scaleY(barra, 0, tempo).setOnComplete(SetTempoEsgotado);			
            scriptIniciado = true;
		}

        // Polled every frame as well as through the tween's completion callback, using an exact
        // comparison with zero.
        if (barra.transform.localScale.y == 0) {
            SetTempoEsgotado();
        }
	}

    public void AumentarBarra() {
        LeanTween.cancel(barra);
        transform.localScale = Vector3.one;
        LeanTween.scaleY(barra, 1, 1);
        if (barra.transform.localScale.y >= 0.99) {
            barra.transform.localScale = barraEscala;
            ReduzirBarra();
        }
    }

    public void ReduzirBarra() {
        LeanTween.scaleY(barra, 0, tempo);
    }

    private void SetTempoEsgotado() {
        tempoEsgotado = true;
    }

    public bool IsTempoEsgotado() {
        return tempoEsgotado;
    }

    public void SetTempo(float tempo) {
        this.tempo = tempo;
    }

}
