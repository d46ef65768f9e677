/*
 * Drives the title screen. Start loads the player and finds the logo, the buttons and the camera
 * by object name. On its first frame, Update applies the saved sound setting, then steps a small
 * state machine. INICIO shows the logo and, after one second of fixed time, moves to
 * EXIBIR_BOTOES. That state grows the buttons along a squared curve for one second and then
 * settles in COMPLETO. The button handlers load scenes by name or toggle sound, saving the choice
 * through Jogador.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{

    private AudioSource som;
    private Camera camera;
    private Jogador jogador;

    public Image logo;
    public Button btnNovoJogo;
    public Button btnAjuda;
    public Button btnContinue;
    public Button btnLigarSom;
    public Button btnDesligarSom;

    /// <summary>
    /// Fixed time at which the current state began; it starts at 0, so the logo phase is timed from
    /// game start, not from scene load.
    /// </summary>
    private float tempoInicioEstado;
    private float tempoDecorrido;
    private float percentualTempo;
    /// <summary>
    /// COMPLETO has no branch in Update, so reaching it stops all animation.
    /// </summary>
    private const int INICIO = 0;
    private const int EXIBIR_BOTOES = 1;
    private const int COMPLETO = 2;
    private int estado;

    private bool scriptIniciado;

    // Start is called before the first frame update
    void Start()
    {
        camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        jogador.CarregarJogador();
        Debug.Log("Splash.jogador.somLigado: " + jogador.somLigado);

        logo = GameObject.Find("Logo").GetComponent<Image>();
        btnNovoJogo = GameObject.Find("Btn Novo Jogo").GetComponent<Button>();
        btnAjuda = GameObject.Find("Btn Ajuda").GetComponent<Button>();
        btnContinue = GameObject.Find("Btn Continue").GetComponent<Button>();
        btnLigarSom = GameObject.Find("Btn Ligar Som").GetComponent<Button>();
        btnDesligarSom = GameObject.Find("Btn Desligar Som").GetComponent<Button>();

        som = GetComponent<AudioSource>();
        estado = INICIO;
    }

    /// <summary>
    /// Accepts any int; a value other than INICIO or EXIBIR_BOTOES matches no branch in Update and
    /// freezes the screen as it is.
    /// </summary>
    public void SetEstado(int estado)
    {
        this.estado = estado;
    }

    public void NovoJogo()
    {
        SceneManager.LoadSceneAsync("Novo Jogo");
    }

    public void Ajuda()
    {
        SceneManager.LoadSceneAsync("Ajuda");
    }

    public void ContinueJogo()
    {
        // The scene name comes from the saved phase, for example phase 3 loads "Fase 3".
        SceneManager.LoadSceneAsync("Fase " + jogador.fase.ToString());
    }

    public void DesligarSom()
    {
        AudioListener.volume = 0;
        // A scale of zero hides a button, so only the button for the opposite sound action stays
        // visible.
        btnDesligarSom.transform.localScale = new Vector3(0, 0, 0);
        btnLigarSom.transform.localScale = new Vector3(1, 1, 1);
        jogador.somLigado = 0;
        jogador.SalvarJogador();
    }

    public void LigarSom()
    {
        AudioListener.volume = 1;
        btnLigarSom.transform.localScale = new Vector3(0, 0, 0);
        btnDesligarSom.transform.localScale = new Vector3(1, 1, 1);
        jogador.somLigado = 1;
        jogador.SalvarJogador();
    }

    // Update is called once per frame
    void Update()
    {

        // Runs once. LigarSom and DesligarSom also save, so the first frame rewrites the save with
        // the value it already held.
        if (!scriptIniciado)
        {
            scriptIniciado = true;

            if (jogador.somLigado == 1)
            {
                LigarSom();
            } else
            {
                DesligarSom();
            }
        }
        

        // These are separate ifs, so when ExibirLogo switches state, ExibirBotoes runs in the same
        // frame.
        if (estado == INICIO)
        {
            ExibirLogo();
        }
        if (estado == EXIBIR_BOTOES)
        {
            ExibirBotoes();
        }

    }

    private void ExibirLogo()
    {
        tempoDecorrido = Time.fixedTime - tempoInicioEstado;
        // Dividing by 1 makes the curve last one second of fixed time.
        percentualTempo = tempoDecorrido / 1; //tamanho da curva 

        logo.transform.localScale = new Vector3(1, 1, 0);

        if (percentualTempo >= 1)
        {
            tempoInicioEstado = Time.fixedTime;
            estado = EXIBIR_BOTOES;
        }
    }

    private void ExibirBotoes()
    {
        tempoDecorrido = Time.fixedTime - tempoInicioEstado;
        percentualTempo = tempoDecorrido / 1; //tamanho da curva 

        // Simplifies to t squared, so t = 0.5 gives 0.25. t is not clamped, so the last frame can
        // overshoot, for example t = 1.02 gives 1.0404, and that scale is kept.
        btnNovoJogo.transform.localScale = new Vector3((-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), (-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), 0);
        btnAjuda.transform.localScale = new Vector3((-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), (-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), 0);

        // With phase 0 the Continue button never grows and keeps the scale it has in the scene.
        if (jogador.fase > 0)
        {
            btnContinue.transform.localScale = new Vector3((-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), (-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), 0);
        }

        if (percentualTempo >= 1)
        {
            tempoInicioEstado = Time.fixedTime;
            estado = COMPLETO;
        }
    }

}
