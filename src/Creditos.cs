/*
 * Drives the credits screen as a per-frame state machine, INICIO to MENSAGEM to LOGO to CREDITOS.
 * It waits 5 seconds, fades in the tutorial canvas and then grows its close button.
 * SetEstado(LOGO), called from outside Update, hides the tutorial and grows the logo. A second 5
 * second wait follows, then the credits canvas fades in and its close button grows. The sound
 * buttons set AudioListener.volume and persist the choice through Jogador.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Creditos : MonoBehaviour {

    private AudioSource som;
    private Camera camera;
	private Jogador jogador;
    /// <summary>
    /// Seconds left in the current wait, counted down by Time.deltaTime. INICIO and CREDITOS both
    /// use it, and it is reset to 5 on entering CREDITOS.
    /// </summary>
    private float timer = 5;
    /// <summary>
    /// Alpha added per frame, so a fade from 0 to 1 takes about 20 frames regardless of frame time.
    /// </summary>
    private float fade = 0.05f;
    public Image logo;
    public Button btnLigarSom;
    public Button btnDesligarSom;
    public Canvas tutorial;
    public Button btnFecharTutorial;
    public Canvas creditos;
    public Button btnFecharCreditos;
    private float tempoInicioEstado;
    private float tempoDecorrido;
    private float percentualTempo;
    private const int INICIO = 0;
    private const int MENSAGEM = 1;
    private const int LOGO = 2;
    private const int CREDITOS = 3;
    private int estado;
    private bool scriptIniciado = false;
    /// <summary>
    /// One accumulator shared by both fades. It is zeroed before the credits fade; otherwise it
    /// would still hold the tutorial's final value and the credits would appear at once.
    /// </summary>
    private float tempFade;
    private Vector3 tempVector;

    void Start () {
        camera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
		jogador.CarregarJogador();
        // Both canvases start fully transparent so their fades begin from 0.
        tutorial.GetComponent<CanvasGroup>().alpha = 0;
        creditos.GetComponent<CanvasGroup>().alpha = 0;

        som = GetComponent<AudioSource> ();
        estado = INICIO;
    }

    public void DesligarSom() {
        AudioListener.volume = 0;
        // The inactive sound button is hidden by scaling it to zero rather than deactivating it.
        btnDesligarSom.transform.localScale = new Vector3(0, 0, 0);
        btnLigarSom.transform.localScale = new Vector3(1, 1, 1);
        jogador.somLigado = 0;
        jogador.SalvarJogador();
    }

    public void LigarSom() {
        AudioListener.volume = 1;
        btnLigarSom.transform.localScale = new Vector3(0, 0, 0);
        btnDesligarSom.transform.localScale = new Vector3(1, 1, 1);
        jogador.somLigado = 1;
        jogador.SalvarJogador();
    }

    void Update () {
        if (!scriptIniciado) {
            scriptIniciado = true;
            // The first frame always switches sound on and saves that, whatever was stored.
            LigarSom();
        }

        if (estado == INICIO) {
            Aguardar();
        }

        if (estado == MENSAGEM) {
            ExibirCanvas();
        }

        if (estado == LOGO) {
            ExibirLogo();
        }

        if (estado == CREDITOS) {
            ExibirCreditos();
        }
    }

    public void TelaInicial() {
		SceneManager.LoadSceneAsync("Splash");
    }

    public void SetEstado (int novoEstado) {
        // Leaving the tutorial for the logo deactivates the tutorial canvas; other targets only
        // change the state.
        if (novoEstado == LOGO) {
            tutorial.gameObject.SetActive(false);
        }
        estado = novoEstado;
    }

    private void Aguardar() {
        timer -= Time.deltaTime;
        if (timer < 0) {
            estado = MENSAGEM;
        }
    }

    private void ExibirCanvas() {
        if (tutorial.GetComponent<CanvasGroup>().alpha < 1) {
            tempFade += fade;
            tutorial.GetComponent<CanvasGroup>().alpha = tempFade;            
        } else if (btnFecharTutorial.transform.localScale.x < 1) {
            tempVector = btnFecharTutorial.transform.localScale;
            tempVector.x += 0.05f;
            // X is copied into Y so the button grows uniformly; for example, from 0 it needs about
            // 20 steps of 0.05 to reach 1.
            btnFecharTutorial.transform.localScale = new Vector3(tempVector.x , tempVector.x, 0);
        }
    }

    private void ExibirLogo() {
        if (logo.transform.localScale.x < 1) {
            tempVector = logo.transform.localScale;
            tempVector.x += 0.1f;
            logo.transform.localScale = new Vector3(tempVector.x , tempVector.x, 0);
            // The switch happens on the same frame the logo reaches 1; from scale 0 that is after
            // ten steps of 0.1.
            if (logo.transform.localScale.x >= 1) {
                estado = CREDITOS;
                timer = 5;
                tempFade = 0;
            }
        }
    }

    private void ExibirCreditos() {
        timer -= Time.deltaTime;
        if (timer < 0) {
            // After the timer runs out, the credits canvas fades first, and then its close button
            // grows.
            if (creditos.GetComponent<CanvasGroup>().alpha < 1) {
                tempFade += fade;
                creditos.GetComponent<CanvasGroup>().alpha = tempFade;            
            } else if (btnFecharCreditos.transform.localScale.x < 1) {
                tempVector = btnFecharCreditos.transform.localScale;
                tempVector.x += 0.05f;
                btnFecharCreditos.transform.localScale = new Vector3(tempVector.x , tempVector.x, 0);
            }
        }
    }

}
