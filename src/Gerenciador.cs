/*
 * Runs one level of a game in which the player catches a target (the mosca or peixe prefab) by
 * clicking where it sits on grid planes. Update drives a state machine held in estado. A target
 * spawns at an off-screen corner and flies to a destination drawn from the PH and PV grid objects.
 * Clicks reported through Projecao_Clicada build the aimed point and set JOGADA, where
 * Verifica_Jogada compares it with the destination and picks ACERTO or ERRO. Both outcomes remove
 * the target and return to AGUARDANDO, which spawns the next one, while jewel counters, the time
 * bar and the saved Jogador decide when the level is passed, lost or reloaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gerenciador : MonoBehaviour {

	/// <summary>
	/// Found by name in Start and SetVariaveisDaFase; camera_superior is switched off after a PH or
	/// LT click from phase 4 on and switched back on in Elimina_Mosca.
	/// </summary>
	private Camera camera_superior, camera_frontal, camera_painel;

	private BarraDeTempo barraDeTempo;
	/// <summary>
	/// moscaPosicionada gates Projecao_Clicada, so clicks count only after the target has reached
	/// its destination; finalDaJogada turns false when a destination is drawn and true after
	/// Verifica_Jogada and again when Destroi_Rastro ends.
	/// </summary>
	private bool jogoPausado, moscaPosicionada, finalDaJogada;
	private GameObject Frogo;
	private Lingua lingua;
    private Animation FrogoAnimation;

    public Audios audios;
	/// <summary>
	/// One-shot guards that stop a sound or scene change from repeating on later frames that call
	/// the same method; tocouErro is cleared for every new target in Gera_Nova_Mosca.
	/// </summary>
	private bool tocouErro, tocouGameOver, tocouPassouDeFase;

    /// <summary>
    /// joiasCapturadas is copied from the canvas counter of the current phase after each hit and
    /// compared in Update with joiasParaPassarDeFase, which only SetVariaveisDaFase sets.
    /// </summary>
    private int faseAtual, joiasParaPassarDeFase, joiasCapturadas;
	private float tempoDaBarra;
    private const float VELOCIDADE = 1.0f; // por segundo em m
    private const float FATOR_DE_ESCALA = 1.0f;
    public InicioDeFase scrInicioDeFase;
    public PassouDeFase scrPassouDeFase;
    public TempoEsgotado scrTempoEsgotado;
    /// <summary>
    /// Set from outside through SetFaseIniciada; until it is true Update moves nothing, and while
    /// it is false with estado at AGUARDANDO Update calls IniciarFase.
    /// </summary>
    public bool faseIniciada;

    private Canvas config, opcoes, confirmacaoInicio, confirmacaoSair;
    Splash scrSplash;

    /// <summary>
    /// Sorteia_Destino picks one ph entry and one pv entry, taking x and z from the first and y
    /// from the second; its label mapping handles ph lengths of 16, 18 or 32 and pv lengths of 9,
    /// 16, 18 or 32.
    /// </summary>
    public GameObject[] grid_ph, grid_pv, grid_lt, grid_lt_falsa;
    /// <summary>
    /// Only written by Sorteia_Destino and only shown or hidden by SetPause from phase 3 on.
    /// </summary>
    public Text coordenadas;

    /// <summary>
    /// Set by a PH or LT click and cleared by the PV click that follows, so it tells which half of
    /// the two-click aim is pending.
    /// </summary>
    private bool projecaoHorizontalClicada;
    private GameObject[] cliqueObrigatorio = new GameObject[2];
    private GameObject phClicado, pvClicado;

	public GameObject clone_mosca, obj_mosca, obj_moscaDourada, obj_peixe;
    public ParticleSystem clone_rastro, obj_rastro;
    private Animation PeixeAnimation;
	/// <summary>
	/// A destino_da_mosca of Vector3.zero means no destination is drawn: Sorteia_Destino draws only
	/// while it is zero, and Verifica_Jogada and Elimina_Mosca set it back to zero. origem_da_mosca
	/// is the corner the target came from and returns to on a miss.
	/// </summary>
	private Vector3 destino_da_mosca = Vector3.zero, origem_da_mosca = Vector3.zero;
    private int rotacao;
	/// <summary>
	/// Cleared while a missed target flies back in Erro, so Update spawns no new one, and set again
	/// in Elimina_Mosca.
	/// </summary>
	private bool ativo = true;
    private const int NEUTRA = 1, GIRAR_ATRAS = 2, GIRAR_FRENTE = 3;
    
	// variaveis do spawn de mosca
	private int maximo_de_moscas = 1, contagemMoscaDourada = 5, qtd_de_moscas = 0;
	/// <summary>
	/// From phase 5 on, a target is golden when contagemMoscaDourada has reached 0. Each ordinary
	/// draw lowers the count by one and a golden draw sets it back to 5, so starting from 5 five
	/// ordinary targets come before the next golden one.
	/// </summary>
	private bool moscaDourada;

	/// <summary>
	/// The point the player aims at: a PH or LT click writes all three coordinates, a later PV
	/// click overwrites only y, and Verifica_Jogada compares the result with destino_da_mosca and
	/// then zeroes it.
	/// </summary>
	private Vector3 ponto_acionado;

    // gerenciamento de estado atual
    private int estado = AGUARDANDO; 
    /// <summary>
    /// INICIANDO is set only by IniciarFase. Like AGUARDANDO and any value not handled, it falls to
    /// Update's branch that moves the target; GIRANDO turns the frog, JOGADA checks the aim, ACERTO
    /// and ERRO resolve it, and FINAL only stops sounds.
    /// </summary>
    private const int INICIANDO = -1, AGUARDANDO = 0, GIRANDO = 1, JOGADA = 2, ACERTO = 3, ERRO = 4, RASTRO = 5, FINAL = 6;

    // tipos de jogo
    private int[] joiasColetadas = {0,0,0,0,0,0,0};

    /// <summary>
    /// tempoDeVidaMosca is the scaled lifetime sent to each new target; tempoInicioMosca keeps
    /// Time.fixedTime from the first frame the target sits at its destination, with 0 meaning not
    /// yet recorded, and Erro clears it.
    /// </summary>
    private float tempoDeVidaMosca, tempoInicioMosca;

    public JoiasCanvas scrJoiasCanvas;


	/// <summary>
	/// Config is found while still active and only then hidden, since GameObject.Find returns only
	/// active objects.
	/// </summary>
	void Awake(){
        config = GameObject.Find("Config").GetComponent<Canvas>();
        config.gameObject.SetActive(false);
    }

	/// <summary>
	/// Each canvas is found before it is deactivated for the same reason as in Awake; the machine
	/// starts in AGUARDANDO with no target so the first Update can start the level.
	/// </summary>
	void Start () {
		camera_superior = GameObject.Find ("Camera Superior").GetComponent<Camera> ();
		camera_frontal = GameObject.Find ("Camera Frontal").GetComponent<Camera> ();

        opcoes = GameObject.Find("Opcoes").GetComponent<Canvas>();
        confirmacaoInicio = GameObject.Find("Confirmacao Inicio").GetComponent<Canvas>();
        confirmacaoSair = GameObject.Find("Confirmacao Sair").GetComponent<Canvas>();

        opcoes.gameObject.SetActive(false);
        confirmacaoInicio.gameObject.SetActive(false);
        confirmacaoSair.gameObject.SetActive(false);
        scrSplash = (Splash)gameObject.GetComponent(typeof(Splash));

        Frogo = GameObject.Find("Frogo");
		lingua = GameObject.Find ("Lingua").GetComponent<Lingua>();
		FrogoAnimation = Frogo.GetComponent<Animation>();

		// cada mosca vai ser gerada quando a posicao e a velocidade forem determinados
		maximo_de_moscas = 1;
		qtd_de_moscas = 0;
		estado = AGUARDANDO;
        rotacao = NEUTRA;
    }

    /// <summary>
    /// Each frame starts the level once and checks the pass condition; only when unpaused and
    /// started does it check for time out and run one state branch, and spawning a missing target
    /// takes precedence over every state branch in that frame.
    /// </summary>
    void Update () {
        if (!faseIniciada && estado == AGUARDANDO) {
            IniciarFase();
        }
        // Checked every frame, even while paused; the tocouPassouDeFase flag keeps the save,
        // sounds and scene load from repeating.
        if (joiasCapturadas >= joiasParaPassarDeFase) {
            PassouDeFase();
        }
        if (!jogoPausado && faseIniciada) {
            // GameOver is called on every frame the time stays up; tocouGameOver keeps the sounds,
            // panel and reload from repeating.
            if (barraDeTempo.IsTempoEsgotado()) {
                GameOver();
            }
            // Falls back to the first idle clip whenever no clip is playing, such as after chewing
            // or idle_v2 ends.
            if (!FrogoAnimation.isPlaying) 
                Iniciar_Animacao("idle_v1");
            
            // Verifica a geração de nova mosca (caso necessário)
            if (ativo && qtd_de_moscas < maximo_de_moscas) {
                // qtd_de_moscas counts up here and down only in Elimina_Mosca, which keeps to the
                // one-target limit set in Start.
                Gera_Nova_Mosca();
                Inc_Numero_Atual_Moscas();
            } else if (estado == GIRANDO) {
                // Girando o corpo antes da lingua
                Vector3 novaDirecao, direcao, origem;

                // The turn aims from the frog's position toward (-1,0,0) for GIRAR_ATRAS and
                // (1,0,0) otherwise; RotateTowards swings forward by at most 8 radians per second
                // without changing its length.
                origem = new Vector3(rotacao == GIRAR_ATRAS ? -1f : 1f, 0, 0);
                direcao = origem - Frogo.transform.position;
                
                novaDirecao = Vector3.RotateTowards(Frogo.transform.forward,
                    direcao, 8.0f * Time.deltaTime, 0.0F);
                Frogo.transform.rotation = Quaternion.LookRotation(novaDirecao);

                // The turn ends once the frog faces the side it turns to.
                if (Vector3.Distance(Frogo.transform.forward, direcao.normalized) < 0.001f) {
                    rotacao = NEUTRA; // Neutra
                    estado = AGUARDANDO;
                }
            } else {
                // Lasts one frame: Verifica_Jogada moves estado to ACERTO or ERRO, so the
                // coroutine and the check start once per aim.
                if (estado == JOGADA) {
                    // Condicao de destruição de efeito de rastro
                    StartCoroutine(Destroi_Rastro());
                    Verifica_Jogada(); // 1- Foi acertado - 2 - Nao foi acertado
                } else if (estado == ACERTO) {
                    // Acerto ends in Elimina_Mosca, so ACERTO also lasts one frame, while ERRO
                    // lasts until the target is back at its origin.
                    Iniciar_Animacao("chewing");
                    Acerto();
                } else if (estado == ERRO) {
                    Iniciar_Animacao("idle_v2");
                    Erro();
                } else if (estado == FINAL) {
                    // elimina os audios se a animacao acabar
                    if (clone_mosca != null) {
                        if (clone_mosca.tag == "Peixe") audios.StopPeixe();
                        else audios.StopMosca();
                    } 
                    audios.StopFundo();
                } else {
                    // Ajusta duração de deslocamento da mosca
                    float step = VELOCIDADE * Time.deltaTime; 
                    // Unity's null check is also true for a destroyed object, so a target removed
                    // without a new spawn is recreated here before it is moved.
                    if (clone_mosca == null) { Gera_Nova_Mosca(); }

                    // Faz o deslocamento da mosca até o destino
                    clone_mosca.transform.position = Vector3.MoveTowards(
                        clone_mosca.transform.position, destino_da_mosca, step
                    );

                    // verifica se a mosca chegou no destino
                    if (Vector3.Distance(clone_mosca.transform.position, destino_da_mosca) < 0.001f) {
                        // SetProjetantes is sent on every frame the target stays at its
                        // destination, but tempoInicioMosca is recorded only on the first.
                        moscaPosicionada = true;
                        if (clone_mosca.tag == "Peixe") PeixeAnimation.Play("Fish_swimming_idle");

                        clone_mosca.SendMessage("SetProjetantes", faseAtual);
                        if (tempoInicioMosca == 0) tempoInicioMosca = Time.fixedTime;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets estado to INICIANDO so the Update condition that calls it fails on later frames. It
    /// loads the saved player for sound and the jewel canvas, using background 1 for phase 0, then
    /// unpauses; targets still wait for SetFaseIniciada.
    /// </summary>
    private void IniciarFase() {
        config.gameObject.SetActive(false);
        if (!faseIniciada && estado == AGUARDANDO) {
            audios.PlayInicioDeFase();
        }
        scrInicioDeFase.PlayInicioDeFase(faseAtual);
        estado = INICIANDO;
        Jogador jog = GameObject.Find("Jogador").GetComponent<Jogador>();
        jog.CarregarJogador();
        audios.SetSomLigado(jog.somLigado == 1);
        scrJoiasCanvas.AtivarCanvas();
        scrJoiasCanvas.ativarFundo(faseAtual > 0 ? faseAtual : 1);
        scrJoiasCanvas.SetJoiasParaAvancar(joiasParaPassarDeFase);
        scrJoiasCanvas.SetContadores(jog.joiasColetadas);

        SetPause(false);
    }

    /// <summary>
    /// Pauses through Time.timeScale and shows the options canvas; Voltar undoes both.
    /// </summary>
    public void menu() {
        SetPause(true);
        opcoes.gameObject.SetActive(true);
    }

    public void Voltar() {
        opcoes.gameObject.SetActive(false);
        SetPause(false);
    }

    /// <summary>
    /// The lookup here succeeds only while Config is active, since GameObject.Find skips inactive
    /// objects; config is normally already set in Awake.
    /// </summary>
    public void AtivarBtnInicio(bool ativar) {
        if (config == null) config = GameObject.Find("Config").GetComponent<Canvas>();
        if (ativar) config.gameObject.SetActive(true);
        else config.gameObject.SetActive(false);
    }

    public void ConfirmarInicio() {
        confirmacaoInicio.gameObject.SetActive(true);
    }

    public void ConfirmarInicioCancelar() {
        confirmacaoInicio.gameObject.SetActive(false);
    }

    /// <summary>
    /// The pause is cleared before loading because Time.timeScale belongs to the whole application,
    /// not to a scene.
    /// </summary>
    public void ConfirmarInicioEfetivar()
    {  
        SetPause(false);
        SceneManager.LoadScene("Splash");
    }

    public void ConfirmarSair()
    {
        confirmacaoSair.gameObject.SetActive(true);
    }

    public void ConfirmarSairCancelar()
    {
        confirmacaoSair.gameObject.SetActive(false);
    }

    public void ConfirmarSairEfetivar()
    {
        Debug.Log("ConfirmarSairEfetivar: ");
        Application.Quit();
    }

    /// <summary>
    /// A timeScale of 0 stops all Time.deltaTime movement and scaled waits such as the
    /// WaitForSeconds in Destroi_Rastro; the coordinate label is toggled along with it only from
    /// phase 3 on, the phases where Sorteia_Destino writes it.
    /// </summary>
    public void SetPause(bool pause) {
		jogoPausado = pause;
		if (pause) {
            Time.timeScale = 0.0f;
            if (faseAtual > 2) coordenadas.gameObject.SetActive(false);
        } else {
            Time.timeScale = 1.0f;
            if (faseAtual > 2) coordenadas.gameObject.SetActive(true);
        }
	}
    public Rect GetCameraFrontalRect()
    {
        return camera_frontal.pixelRect;
    }

    public Rect GetCameraSuperiorRect()
    {
        return camera_superior.pixelRect;
    }

    /// <summary>
    /// The first call pauses and saves a reset player with all seven jewel counters at zero and
    /// fase 1; the scene load after the guard runs on each call, and with faseAtual at 0
    /// CarregarNovaFase loads Novo jogo.
    /// </summary>
    public void TutorialFinalizado() {
        if (!tocouPassouDeFase) {
            estado = FINAL;
            audios.PlayPassouDeFase();
            scrPassouDeFase.PlayPassouDeFase();
            SetPause(true);
            tocouPassouDeFase = true;
            Jogador jog = GameObject.Find("Jogador").GetComponent<Jogador>();
            jog.CarregarJogador();
            jog.joiasColetadas = new int[7];
            jog.fase = 1;
            jog.SalvarJogador();
        }
        StartCoroutine(CarregarNovaFase());
    }

    /// <summary>
    /// Acts only from phase 1 on and once per scene, so phase 0, where both jewel values start at
    /// 0, never passes here. It saves the canvas counters and the next phase, capped at 7:
    /// faseAtual 3 saves fase 4 and loads Fase 4, and faseAtual 7 saves 7 and loads Creditos.
    /// </summary>
    private void PassouDeFase() {
		if (faseAtual > 0) {
            if (!tocouPassouDeFase) {
                estado = FINAL;
                audios.PlayPassouDeFase();
                scrPassouDeFase.PlayPassouDeFase();
                SetPause(true);
                tocouPassouDeFase = true;

                Jogador jog = GameObject.Find("Jogador").GetComponent<Jogador>();
                jog.CarregarJogador();

                jog.joiasColetadas = scrJoiasCanvas.GetContadores();
                Debug.Log("Gerenciador.cs jogador.joiasColetadas: " + jog.joiasColetadas[0]);
                jog.fase = faseAtual == 7 ? 7 : faseAtual + 1;
                jog.SalvarJogador();
                StartCoroutine(CarregarNovaFase());
            }
        }
    }

	/// <summary>
	/// Runs once per scene: stops sounds, shows the time-out panel, pauses and reloads the same
	/// scene. ReiniciarFase still advances at timeScale 0 because it yields null rather than a
	/// scaled wait.
	/// </summary>
	private void GameOver() {
        if (!tocouGameOver) {
            audios.StopMosca();
            audios.StopFundo();
            audios.PlayGameOver();
            scrTempoEsgotado.PlayTempoEsgotado();
            SetPause(true);
            tocouGameOver = true;
            audios.PlayErro();
            StartCoroutine(ReiniciarFase());
        }
    }

	public void SetFaseAtual(int fase) {
		faseAtual = fase;
	}

	public int GetFaseAtual() {
		return faseAtual;
	}

    /// <summary>
    /// Sends the current target into the miss path, where Erro flies it back to its origin and
    /// removes it.
    /// </summary>
    public void FinalizarTempoDaMosca() {
        estado = ERRO;
    }

	/// <summary>
	/// Scales both the target lifetime and the bar time by the saved dificuldade; for example,
	/// tempoDeVida 4 with dificuldade 2 gives 8. barraDeTempo is set only here, and SetFaseIniciada
	/// and Update's time check both use it.
	/// </summary>
	public void SetVariaveisDaFase(int fase, int joiasParaPassarDeFase, float tempoDeVida, int tempoDaBarra) {
        Jogador jog = GameObject.Find("Jogador").GetComponent<Jogador>();
        jog.CarregarJogador();

        faseAtual = fase;
        this.joiasParaPassarDeFase = joiasParaPassarDeFase;
        tempoDeVidaMosca = tempoDeVida * jog.dificuldade;
        this.tempoDaBarra = tempoDaBarra * jog.dificuldade;

        camera_painel = GameObject.Find("Camera Painel").GetComponent<Camera>();
        barraDeTempo = (BarraDeTempo)camera_painel.GetComponent(typeof(BarraDeTempo));
        barraDeTempo.SetTempo(this.tempoDaBarra);
    }

	public bool IsMoscaPosicionada() {
		return moscaPosicionada;
	}

    public bool IsFinalDaJogada()
    {
        return finalDaJogada;
    }

    /// <summary>
    /// Writes estado with no range check; a value outside the constants falls to Update's movement
    /// branch.
    /// </summary>
    public void SetEstado(int estadoEnviado) {
		estado = estadoEnviado;
	}

	public bool IsGamePaused() {
		return jogoPausado;
	}

	private void Iniciar_Animacao(string animacao) {
		FrogoAnimation.Play(animacao);
	}

	public void Inc_Numero_Atual_Moscas() { qtd_de_moscas++; }

    // Usado para aumentar numero de joias capturadas
    public void ContarJoiaSorteada(int indiceJoia) {
		joiasColetadas[indiceJoia]++;
        scrJoiasCanvas.AtualizarContadores(indiceJoia, faseAtual);
    }

    /// <summary>
    /// Resets the bar's scale to 1 and shows the Config button; a true value lets Update spawn and
    /// move targets.
    /// </summary>
    public void SetFaseIniciada(bool faseIniciada) {
        barraDeTempo.transform.localScale = new Vector3(1, 1, 1);           
        this.faseIniciada = faseIniciada;
        AtivarBtnInicio(true);
    }

    public bool IsFaseIniciada() { return faseIniciada; }

    /// <summary>
    /// Runs every frame while estado is ERRO. The first frame plays the error sound and the fast
    /// fish clip, every frame moves the target toward origem_da_mosca, and on arrival a golden
    /// target costs one jewel on the canvas and restarts the golden countdown before removal.
    /// </summary>
    private void Erro() {
		ativo = false;
		if (!tocouErro) {
			audios.PlayErro();
			tocouErro = true;

			if (clone_mosca.tag == "Peixe") PeixeAnimation.Play("Fish_swimming_fast");
		}
		float step = VELOCIDADE * Time.deltaTime;
		clone_mosca.transform.position = Vector3.MoveTowards(
			clone_mosca.transform.position, origem_da_mosca, step
		);

		if (Vector3.Distance(clone_mosca.transform.position, origem_da_mosca) < 0.001f) {
			if (moscaDourada) {
				scrJoiasCanvas.ReduzirContadorJoia(faseAtual);
				contagemMoscaDourada = 5;
			}
			Elimina_Mosca();
			tempoInicioMosca = 0;
		}
    
    }

    /// <summary>
    /// Canvas counters are indexed by phase minus one, and phase 0 shares index 0; phase 3 reads
    /// index 2.
    /// </summary>
    public int GetJoiasCapturadas()
    {
        return scrJoiasCanvas.GetContadores()[faseAtual > 0 ? faseAtual - 1 : 0];
    }

	/// <summary>
	/// The flag is true for a golden target whose draw reset contagemMoscaDourada to 5. Jewel
	/// counts are then copied back from the canvas so Update's pass check sees them.
	/// </summary>
	private void Acerto() {

		audios.PlayAcerto();
		audios.PlayMastigacao();

		clone_mosca.SendMessage("SortearJoias", moscaDourada && contagemMoscaDourada == 5);

		Elimina_Mosca();
		barraDeTempo.AumentarBarra();
        joiasCapturadas = scrJoiasCanvas.GetContadores()[faseAtual > 0 ? faseAtual - 1 : 0];
    }

    /// <summary>
    /// Shared end of a hit and a miss: stops the matching loop sound, destroys the target,
    /// re-enables the top camera and returns to AGUARDANDO with a zero destination, so the next
    /// Update spawns and Sorteia_Destino draws again.
    /// </summary>
    private void Elimina_Mosca() {
        if (clone_mosca.tag == "Mosca") audios.StopMosca();
		else audios.StopPeixe();
		clone_mosca.SendMessage("SetProjetantes", faseAtual);
        Destroy(clone_mosca);
		camera_superior.enabled = true;
		qtd_de_moscas--;								
		ativo = true;
		estado = AGUARDANDO;
		moscaPosicionada = false;
		destino_da_mosca = Vector3.zero;
	}

	/// <summary>
	/// Switches emission only in the ACERTO state, which Verifica_Jogada sets just before calling
	/// it.
	/// </summary>
	private void Exibe_Rastro(bool opcao) {
		if (estado == ACERTO) {
            var _emission = clone_rastro.emission;
            _emission.enabled = opcao;
		}
	}

	// Gera uma nova mosca, mas deixa cliques projetados bloqueados ate a mosca chegar ao destino
	public void Gera_Nova_Mosca() {
		if (!jogoPausado && estado != FINAL) {

            tocouErro = false;
            moscaDourada = faseAtual >= 5 && contagemMoscaDourada == 0;
            Sorteia_Destino(moscaDourada);
            // The destination is drawn first because Gera_Posicao_Fora_Da_Cena picks the corner
            // from the signs of destino_da_mosca.
            origem_da_mosca = Gera_Posicao_Fora_Da_Cena();

			// instanciar mosca OU PEIXE?
			if (destino_da_mosca.y < 0) {
				clone_mosca = Instantiate(obj_peixe, origem_da_mosca, Quaternion.identity);
				PeixeAnimation = clone_mosca.GetComponent<Animation>();
				clone_mosca.SendMessage("SetPeixe", true);
                if (moscaDourada) MudarMaterialPeixe();
            } else {
				clone_mosca = Instantiate(moscaDourada ? 
					obj_moscaDourada : obj_mosca, origem_da_mosca, Quaternion.identity);			
			}
            clone_mosca.SendMessage("SetTempoDeVida", tempoDeVidaMosca);
            // Both kinds face along x by the side of their destination, with opposite yaw signs: x
            // below 0 turns the fish to 90 and the fly to -90.
            if (destino_da_mosca.y < 0) {
                clone_mosca.transform.localRotation = 
                    Quaternion.Euler( 0, destino_da_mosca.x < 0 ? 90 : -90, 0);
                audios.PlayPeixe();

                PeixeAnimation.Play("Fish_swimming_slow");
            } else {
                clone_mosca.transform.localRotation =
                    Quaternion.Euler(0, destino_da_mosca.x < 0 ? -90 : 90, 0);
                audios.PlayMosca();
            }

        }
	}

    /// <summary>
    /// Renderer.materials returns a copy of the array, so the changed array is assigned back for
    /// the first slot to take the PeixeDourado material loaded from Resources.
    /// </summary>
    public void MudarMaterialPeixe() {
        GameObject peixeFilho = clone_mosca.transform.GetChild(0).gameObject;
        Material[] materiais = peixeFilho.GetComponent<SkinnedMeshRenderer>().materials;

        Material novoMaterial = Resources.Load("Materials/PeixeDourado", typeof(Material)) as Material;

        materiais[0] = novoMaterial;
        peixeFilho.GetComponent<SkinnedMeshRenderer>().materials = materiais;
    }

    public void SetDestinoDaMosca(Vector3 destino) {
        destino_da_mosca = destino;
    }

    // sorteia destino, considerando a fase atual
    private void Sorteia_Destino() {
        Sorteia_Destino(false);
    }

    /// <summary>
    /// Draws one ph index and one pv index, turns them into a label from phase 3 on, and sets
    /// destino_da_mosca from the grid objects' world positions; it does nothing while paused or
    /// while a destination is still set.
    /// </summary>
    private void Sorteia_Destino(bool moscaDourada)
    {
        if (!jogoPausado && destino_da_mosca == Vector3.zero) {
            finalDaJogada = false;
            int posicaoX = 0, posicaoY = 0, posicaoZ = 0, escolherPlanoX  = -1;
            // Integer Random.Range excludes its upper bound, so each index is valid for its array.
            int gridXAtual = Random.Range(0, grid_ph.Length), gridYAtual = Random.Range(0, grid_pv.Length);

            if (moscaDourada) {
                audios.PlayMoscaDourada();
                // For a golden target one plane is forced to zero: 0 zeroes Y, 1 zeroes X, in the
                // label and in the world position.
                escolherPlanoX = (Random.Range(0, 2) == 1) ? 0 : 1;
            } else contagemMoscaDourada--;

            // For ph of 16 or 32 entries, blocks of four give X 1..4 then -1..-4, and the place in
            // the block gives Z -2, -1, 1, 2. For 18 entries, blocks of three give X 1..3 then
            // -1..-3 and Z -1, 0, 1; a 16-entry ph at index 6 gives X 2 and Z 1.
            if (faseAtual > 2) {
                // sorteia um X, Y e Z para posicionar a mosca no cubo de validacao de coordenadas
                // grid - numero de linhas do grid do mesmo plano 
                for (int i = 0; i < grid_ph.Length; ++i) {

                    // GRID_PH - Posicionamento grid x
                    if (gridXAtual == i) {
                        // GRID_PH - Posicionamento labels
                        if (grid_ph.Length == 16 || grid_ph.Length == 32) {
                            // GRID_16 - Posicionamento grid x
                            if (i < 4) posicaoX = 1;
                            else if (i < 8) posicaoX = 2;
                            else if (i < 12) posicaoX = 3;
                            else if (i < 16) posicaoX = 4;
                            else if (i < 20) posicaoX = -1;
                            else if (i < 24) posicaoX = -2;
                            else if (i < 28) posicaoX = -3;
                            else posicaoX = -4;

							// ph: 16 e 32 sao iguais
                            // GRID_PH - Posicionamento labels
                            if (i ==  0 || i ==  4 || i ==  8 || i == 12 || i == 16 || i == 20 || i == 24 || i == 28) posicaoZ = -2;
                            else if (i == 1 || i == 5 || i == 9 || i == 13 || i == 17 || i == 21 || i == 25 || i == 29) posicaoZ = -1;
                            else if (i == 2 || i == 6 || i == 10 || i == 14 || i == 18 || i == 22 || i == 26 || i == 30) posicaoZ =  1;
                            else posicaoZ =  2;
                        }

						// GRID_PH -> 18
                        if (gridXAtual == i && grid_ph.Length == 18) {
                            // GRID_18 - Posicionamento grid x
                            if (i < 3)  posicaoX = 1;
                            else if (i < 6) posicaoX = 2;
                            else if (i < 9) posicaoX = 3;
                            else if (i < 12) posicaoX = -1;
                            else if (i < 15) posicaoX = -2;
                            else posicaoX = -3;

                            // GRID_PH - Posicionamento labels
                            if (i == 0 || i == 3 || i == 6 || i == 9 || i == 12 || i == 15) posicaoZ = -1;
                            else if (i == 1 || i == 4 || i == 7 || i == 10 || i == 13 || i == 16) posicaoZ =  0;
                            else posicaoZ =  1;
                        }
                        
                    }
                    
                    // GRID_18 - Posicionamento grid y
					if (gridYAtual == i && grid_pv.Length == 18) {
			            // Y follows the pv index the same way: blocks of three for 18 entries
			            // (1..3, -1..-3), blocks of four for 16 or 32 (1..4, -1..-4), and blocks
			            // of three for 9 entries (1..3).
			            if (i < 3) posicaoY = 1;
			            else if (i < 6) posicaoY = 2;
			            else if (i < 9) posicaoY = 3;
			            else if (i < 12) posicaoY = -1;
			            else if (i < 15) posicaoY = -2;
			            else posicaoY = -3;
			        } else {  
				        if (gridYAtual == i) {
				            // GRID_16 E GRID_32 - Posicionamento grid y
			                if (grid_pv.Length == 16 || grid_pv.Length == 32) {
						        if (i < 4) posicaoY = 1;
						        else if (i < 8) posicaoY = 2;
						        else if (i < 12) posicaoY = 3;
						        else if (i < 16) posicaoY = 4;
						        else if (i < 20) posicaoY = -1;
						        else if (i < 24) posicaoY = -2;
						        else if (i < 28) posicaoY = -3;
						        else posicaoY = -4;
					        }
				        }

				        // GRID_9 - Posicionamento grid y
			            if (gridYAtual == i && grid_pv.Length == 9) {
						    if (i < 3) posicaoY = 1;
						    else if (i < 6) posicaoY = 2;
						    else if (i < 9) posicaoY = 3;
						    else posicaoY = 0;
					    }
			        }
                }

                if (escolherPlanoX > -1) {
                    posicaoY = escolherPlanoX == 0 ? 0 : posicaoY;
                    posicaoX = escolherPlanoX == 1 ? 0 : posicaoX;
                }
                // The label reads Z;X;Y because posicaoZ, posicaoX and posicaoY are passed in that
                // order; ph index 6 of 16 with Y 3 shows [1;2;3].
                SetCoordenadas(posicaoZ, posicaoX, posicaoY);
            }


            // An ordinary target takes x and z from the ph object and y from the pv object; a
            // golden one zeroes the same axis in the world position as in the label.
            if (escolherPlanoX == -1) {
                destino_da_mosca = new Vector3(grid_ph[gridXAtual].transform.position.x,
                    grid_pv[gridYAtual].transform.position.y, grid_ph[gridXAtual].transform.position.z);
            } else {
                destino_da_mosca = new Vector3(
                (escolherPlanoX == 1 ? 0 : grid_ph[gridXAtual].transform.position.x), 
                (escolherPlanoX == 0 ? 0 : grid_pv[gridYAtual].transform.position.y),
                                    grid_ph[gridXAtual].transform.position.z);
            }

            // Before phase 5 a destination at the world origin is redrawn; destino_da_mosca is
            // still zero, so the recursive call passes its guard, and each redraw of an ordinary
            // target lowers contagemMoscaDourada once more.
            if (destino_da_mosca.x == 0 && destino_da_mosca.y == 0 && destino_da_mosca.z == 0 && faseAtual < 5)
                Sorteia_Destino(moscaDourada);
            // Restarts the five-draw countdown to the next golden target.
            if (moscaDourada) contagemMoscaDourada = 5;
        }
	}
    
	/// <summary>
	/// A hit needs the aimed point within 0.001 of the destination on all three axes. Either way
	/// the aim, the plane clicks and the destination are cleared, so the next target needs a new
	/// draw and two new clicks.
	/// </summary>
	public void Verifica_Jogada() {
		if (!jogoPausado) {
            audios.PlayLingua();
            lingua.Set_Jogada(ponto_acionado);
			if (Vector3.Distance(ponto_acionado, destino_da_mosca) < 0.001f) {
				clone_rastro = Instantiate(obj_rastro, 
					destino_da_mosca, Quaternion.identity);
				estado = ACERTO;
				Exibe_Rastro(true);
			} else {
                destino_da_mosca = Gera_Posicao_Fora_Da_Cena();
				estado = ERRO;
            }
            ponto_acionado = Vector3.zero;
            ResetarPlanos();
            finalDaJogada = true;
            SetDestinoDaMosca(Vector3.zero);
		}
	}

	/// <summary>
	/// LT objects get LimparClique only from phase 5 on, the phases in which Projecao_Clicada
	/// changes them.
	/// </summary>
	private void ResetarPlanos() {
		for (int i = 0; i < grid_ph.Length; i++) grid_ph[i].SendMessage("LimparClique");
		for (int j = 0; j < grid_pv.Length; j++) grid_pv[j].SendMessage("LimparClique");
        if (faseAtual > 4) for (int k = 0; k < grid_lt.Length; k++) grid_lt[k].SendMessage("LimparClique");
	}

	/// <summary>
	/// Picks the corner of the destination's quadrant at ±1.4 with z 0, counting a zero coordinate
	/// as positive; destination (-0.5, 0.3, z) gives (-1.4, 1.4, 0).
	/// </summary>
	private Vector3 Gera_Posicao_Fora_Da_Cena() {
		return  new Vector3(
			destino_da_mosca.x >= 0 ? 1.4f : -1.4f,
			destino_da_mosca.y >= 0 ? 1.4f : -1.4f, 0
		);
	}

    public void SetCliqueObrigatorio(GameObject ph, GameObject pv) {
        cliqueObrigatorio[0] = ph;
        cliqueObrigatorio[1] = pv;
    }
    
    public GameObject[] GetCliqueObrigatorio() {
        return cliqueObrigatorio;
    }

    public bool IsProjecaoHorizontalClicada()
    {
        return projecaoHorizontalClicada;
    }

    public bool IsJogoPausado() { return jogoPausado; }

    /// <summary>
    /// Compares object identity against the last plane of that kind stored by SetPlanoClicado.
    /// </summary>
    public bool IsPlanoClicado(GameObject plano, bool ph) {
        return ph ? ReferenceEquals(phClicado, plano) : ReferenceEquals(pvClicado, plano);
    }

    public void SetPlanoClicado(GameObject plano, bool ph) {      
        if (ph) phClicado = plano;
        else {
            Debug.Log("SetPlanoClicado: " + plano.name);
            pvClicado = plano;
        }       
    }

    /// <summary>
    /// The aim takes two clicks and is ignored while paused or before the target has arrived: a PH
    /// or LT click stores the full point, and any other tag supplies y and sets JOGADA. From phase
    /// 4 the first click hides the top camera and, for PH, starts the frog turn; from phase 5 each
    /// click swaps the LT and false-LT rotations and the PH and PV layers.
    /// </summary>
    public void Projecao_Clicada(Vector3 coordenadas, string tag) {
        if (!jogoPausado && moscaPosicionada) {
            // Se a LT ou a PH foram acionadas
            if (tag == "PH" || tag == "LT") {
                ponto_acionado = coordenadas;
                projecaoHorizontalClicada = true;

                if (faseAtual > 3) {
                    camera_superior.enabled = false;
                    // Abaixa a camera superior, mas só ajusta a rotacao
                    // para o caso da PH (PH -> 90 certa; LT -> fixa em 90)
                    if (tag == "PH") Set_Rotacao(ponto_acionado.x);

                    // Inverte rotacoes da PH e da LT
                    if (faseAtual > 4) {
                        for (int i = 0; i < grid_lt.Length; i++) {
                            grid_lt[i].transform.localRotation = Quaternion.Euler(90, 90, 90);
                        }
                        for (int i = 0; i < grid_lt_falsa.Length; i++) {         
                            grid_lt_falsa[i].transform.localRotation = Quaternion.Euler(0, 90, 90);
                        }
                        for (int i = 0; i < grid_pv.Length; i++) {                            
                            grid_pv[i].gameObject.layer = LayerMask.NameToLayer("Projecoes");
                        }
                        for (int i = 0; i < grid_ph.Length; i++) {                           
                            grid_ph[i].gameObject.layer = LayerMask.NameToLayer("Espacial");
                        }
                    }
                }
            } else {
                ponto_acionado.y = coordenadas.y;
                estado = JOGADA;
                projecaoHorizontalClicada = false;

                // Inverte rotacoes da PH e da LT
                if (faseAtual > 4) {
                    for (int i = 0; i < grid_lt.Length; i++) {
                        grid_lt[i].transform.localRotation = Quaternion.Euler(0, 90, 90);
                    }
                    for (int i = 0; i < grid_lt_falsa.Length; i++) {                        
                        grid_lt_falsa[i].transform.localRotation = Quaternion.Euler(90, 90, 90);
                    }
                    for (int i = 0; i < grid_pv.Length; i++) {                        
                        grid_pv[i].gameObject.layer = LayerMask.NameToLayer("Espacial");
                    }
                    for (int i = 0; i < grid_ph.Length; i++) {                       
                        grid_ph[i].gameObject.layer = LayerMask.NameToLayer("Projecoes");
                    }
                }
            }
        }

    }

    /// <summary>
    /// An x below 0 turns the frog toward -x and any other x toward +x; Update's GIRANDO branch
    /// returns to AGUARDANDO once the frog faces that way.
    /// </summary>
    private void Set_Rotacao(float x) {
        rotacao = (x < 0) ? GIRAR_ATRAS : GIRAR_FRENTE;
        estado = GIRANDO;
    }

    public void SetCoordenadas(int x, int y, int z) {
        coordenadas.text = "[" + x + ";" + y + ";" + z + "]";
    }

    /// <summary>
    /// Reloads this level's scene, Fase n, or Ajuda for phase 0, yielding each frame until the load
    /// is done.
    /// </summary>
    IEnumerator ReiniciarFase() {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(
            faseAtual > 0 ? "Fase " + faseAtual : "Ajuda");
        while (!asyncLoad.isDone) {
            if (asyncLoad.progress >= 0.95f)
                asyncLoad.allowSceneActivation = true;
            yield return null;
        }
    }

    /// <summary>
    /// Phase 0 goes to Novo jogo, phases 1 to 6 go to the next Fase, and phase 7 goes to Creditos.
    /// </summary>
    IEnumerator CarregarNovaFase() {
        // Time.timeScale is global: the next scene must not start paused.
        SetPause(false);
        string nomeCena = faseAtual == 7 ? "Creditos" : "Fase " + (faseAtual + 1);
        nomeCena = faseAtual > 0 ? nomeCena : "Novo jogo";
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(nomeCena);
        while (!asyncLoad.isDone) {
            if (asyncLoad.progress >= 0.95f)
                asyncLoad.allowSceneActivation = true;
            yield return null;
        }
    }

    /// <summary>
    /// Waits one scaled second, so a pause stretches the wait, then stops the trail if one exists,
    /// lowers the time bar and marks the play finished; it starts on every aim, hit or miss.
    /// </summary>
    IEnumerator Destroi_Rastro () {
        yield return new WaitForSeconds(1);
        if (clone_rastro != null) clone_rastro.Stop();
        barraDeTempo.ReduzirBarra();
        finalDaJogada = true;
    }	
}
