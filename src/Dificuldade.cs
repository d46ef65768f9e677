/*
 * Runs the difficulty menu. Start loads the saved player, hides the three overlay canvases and
 * wires the easy, medium and hard buttons to factors 1.4, 1.0 and 0.7. Update plays an intro by
 * growing placa, then logo, then sapos, then the buttons, each step chosen by estado. Picking a
 * difficulty stores its factor, which makes btnJogar grow. Jogar writes the factor into Jogador,
 * saves and loads "Fase 1". The sound toggle and the menu canvases are driven by the public
 * handlers.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Dificuldade : MonoBehaviour {

    private AudioSource som;
    private Camera camera;
	private Jogador jogador;
	/// <summary>
	/// Local copy of the sound setting that AlternarSom flips; Start seeds it from the saved value.
	/// </summary>
	private bool somLigado;
	/// <summary>
	/// Stays 0 until a difficulty button is clicked; any positive value starts growing btnJogar in
	/// Update.
	/// </summary>
	private float nivelEscolhido;
    public Button btnSom;
    public Text btnSomText;
    public Image logo;
	public Image placa;
    public Image sapos;
    public Button btnFacil;
    public Button btnMedio;
    public Button btnDificil;
    public Button btnJogar;
	public Canvas opcoes;
	public Canvas confirmacaoInicio;
	public Canvas confirmacaoSair;
    private float tempoInicioEstado;
    private float tempoDecorrido;
    private float percentualTempo;
    private Vector3 tempVector;
    private const int INICIO = 0;
    private const int AGUARDAR = 1;
    private const int EXIBIR_LOGO = 2;
    private const int EXIBIR_SAPOS = 3;
    private const int EXIBIR_BOTOES = 4;
	private const int CONFIRMAR = 5;
	private int estado;
	private bool scriptIniciado = false;

	void Awake() {
	}

    void Start () {
        camera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
		jogador.CarregarJogador();
		SetSomLigado(jogador.somLigado == 1);
		Debug.Log("Dificuldade.jogador.dificuldade: " + jogador.dificuldade);
        Debug.Log("Dificuldade.jogador.somLigado: " + jogador.somLigado);
		
		opcoes.gameObject.SetActive (false);
		confirmacaoInicio.gameObject.SetActive (false);
		confirmacaoSair.gameObject.SetActive (false);

        // Each lambda passes its own button and factor, so one handler serves all three.
        btnFacil.onClick.AddListener(() => { DificuldadeSelecionada(btnFacil, 1.4f); });
        btnMedio.onClick.AddListener(() => { DificuldadeSelecionada(btnMedio, 1.0f); });
        btnDificil.onClick.AddListener(() => { DificuldadeSelecionada(btnDificil, 0.7f); });
    }

    public void DesligarSom() {
        AudioListener.volume = 0;
        jogador.somLigado = 0;
        jogador.SalvarJogador();
	}

    public void LigarSom() {
        AudioListener.volume = 1;
        jogador.somLigado = 1;
        jogador.SalvarJogador();
	}

    void Update () {
        if (!scriptIniciado) {
            scriptIniciado = true;
            
            // The first frame applies the saved sound state to AudioListener.volume and saves it
            // again.
            if (jogador.somLigado == 1) {
                LigarSom();
            } else {
                DesligarSom();
            }
        }
        
		// AGUARDAR has no handler: the intro animation goes from INICIO straight to EXIBIR_LOGO.
		if (estado == INICIO) {		
        	EscalarImagem (placa, 1.5f, EXIBIR_LOGO);
        }	
        if (estado == EXIBIR_LOGO) {		
        	EscalarImagem (logo, 1, EXIBIR_SAPOS);
        }

        if (estado == EXIBIR_SAPOS) {		
        	EscalarImagem (sapos, 4, EXIBIR_BOTOES);
        }

        // Each frame grows every difficulty button still below scale 1 by 0.1.
        if (estado == EXIBIR_BOTOES) {
        	EscalarBotao (btnFacil, 1, EXIBIR_BOTOES);
        	EscalarBotao (btnMedio, 1, EXIBIR_BOTOES);
        	// Only the hard button advances to AGUARDAR, which stops the button animation.
        	EscalarBotao (btnDificil, 1, AGUARDAR);
        }

		// Runs whatever estado is, up to scale 1.5; reaching 1.5 sets estado to AGUARDAR.
		if (nivelEscolhido > 0) {
        	EscalarBotao (btnJogar, 1.5f, AGUARDAR);
		}

    }

	public void DificuldadeSelecionada(Button btn, float nivel) {
		// All three buttons are reset to scale 1 first, so only the clicked one looks enlarged;
		// one click leaves it at 1.1 and the others at 1.
		tempVector = new Vector3(1, 1, 1);
        btnFacil.transform.localScale = tempVector;
        btnMedio.transform.localScale = tempVector;
        btnDificil.transform.localScale = tempVector;

        if (btn.transform.localScale.x < 1.15f) {
            tempVector = btn.transform.localScale;
            tempVector.x += 0.1f;
            btn.transform.localScale = new Vector3(tempVector.x , tempVector.x, 0);
            // The factor is recorded inside the grow branch, so it is kept for the next Jogar
            // call.
            nivelEscolhido = nivel;

            if (btn.transform.localScale.x >= 1.15f) {
                // CONFIRMAR has no handler in Update, so it stops all intro animations.
                estado = CONFIRMAR;
            }
        }
        
	}

	public void SetSomLigado(bool somLigado) {
		this.somLigado = somLigado;
	}

	public void menu() {
		opcoes.gameObject.SetActive (true);
	}

	public void Voltar() {
		opcoes.gameObject.SetActive (false);
	}

	public void ConfirmarInicio() {
		confirmacaoInicio.gameObject.SetActive (true);
	}

	public void ConfirmarInicioCancelar() {
		confirmacaoInicio.gameObject.SetActive (false);
	}

	public void ConfirmarInicioEfetivar() {

		// Goes back to the "Splash" scene with a blocking load, unlike Jogar.
		SceneManager.LoadScene("Splash");
	}

	public void ConfirmarSair() {
		confirmacaoSair.gameObject.SetActive (true);
	}

	public void ConfirmarSairCancelar() {
		confirmacaoSair.gameObject.SetActive (false);
	}

	public void ConfirmarSairEfetivar() {
		Debug.Log("ConfirmarSairEfetivar: ");
		Application.Quit();
	}
	
	/// <summary>
	/// Reloads saved data, flips the local flag rather than the reloaded value, then writes the
	/// result back and saves.
	/// </summary>
	public void AlternarSom() {
		jogador.CarregarJogador();
		Debug.Log("Dificuldade.cs AlternarSom jogador.somLigado antes: " + jogador.somLigado);
		if (somLigado) {			
			AudioListener.volume = 0;
			// The label names the action the next click will perform.
			btnSomText.text = "Ligar Som";
			somLigado = false;
		} else {
			AudioListener.volume = 1;
			btnSomText.text = "Desligar Som";
			somLigado = true;			
		}
		jogador.somLigado = (somLigado ? 1 : 0);
		jogador.SalvarJogador();
		Debug.Log("Dificuldade.cs AlternarSom jogador.somLigado depois: " + jogador.somLigado);
    }

    /// <summary>
    /// If no difficulty was chosen, nivelEscolhido is still 0 and 0 is saved as the difficulty.
    /// </summary>
    public void Jogar() {
		jogador.CarregarJogador();
		jogador.dificuldade = nivelEscolhido;
		jogador.SalvarJogador();
		Debug.Log("jogador.dificuldade: " + nivelEscolhido);
		SceneManager.LoadSceneAsync("Fase 1");
    }

    /// <summary>
    /// Moves the image 15 units right per frame until x reaches 500; for example, from x = 455 it
    /// takes three steps.
    /// </summary>
    private void MoverImagem (Image elemento, int proximoEstado) {
        if (elemento.transform.position.x < 500) {
            tempVector = elemento.transform.position;
            tempVector.x += 15;
            elemento.transform.position = new Vector3(tempVector.x , tempVector.y, 0);
            if (elemento.transform.position.x >= 500) {
                estado = proximoEstado;
            }
        }
    }

    /// <summary>
    /// Grows X and Y together by 0.1 per frame and sets Z to 0. For example, placa goes from 1.0 to
    /// 1.5 in five frames. An element that already starts at or above the target never advances
    /// estado.
    /// </summary>
    private void EscalarImagem (Image elemento, float escala, int proximoEstado) {
        if (elemento.transform.localScale.x < escala) {
            tempVector = elemento.transform.localScale;
            tempVector.x += 0.1f;
            elemento.transform.localScale = new Vector3(tempVector.x , tempVector.x, 0);
            if (elemento.transform.localScale.x >= escala) {
                estado = proximoEstado;
            }
        }
    }

    /// <summary>
    /// Same growth rule as EscalarImagem, for buttons; a button already at the target leaves estado
    /// unchanged.
    /// </summary>
    private void EscalarBotao (Button elemento, float escala, int proximoEstado) {
        if (elemento.transform.localScale.x < escala) {
            tempVector = elemento.transform.localScale;
            tempVector.x += 0.1f;
            elemento.transform.localScale = new Vector3(tempVector.x , tempVector.x, 0);
            if (elemento.transform.localScale.x >= escala) {
                estado = proximoEstado;
            }
        }
    }

}
