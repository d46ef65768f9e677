/*
 * Runs the start menu. It reads saved player data, applies the sound setting on the first frame,
 * lays out five colour buttons each frame and plays an intro where images grow in turn. Update
 * steps a small state machine: the sign grows, then the logo, then it waits until a frog colour is
 * picked, after which the play button grows. Jogar writes a fresh save from the choices and loads
 * the difficulty scene, while the other public methods open, close or confirm the options and quit
 * dialogs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class NovoJogo : MonoBehaviour
{
    private AudioSource som;
    private Camera camera;
    private Jogador jogador;
    private bool somLigado = false;

    public Canvas opcoes;
    public Canvas confirmacaoInicio;
    public Canvas confirmacaoSair;
    public Button btnSom;
    public Text btnSomText;

    public Image logo;
    public Image placa;
    public Button btnJogar;
    /// <summary>
    /// Indexed by the FROGO_ constants; the index of the picked button becomes the saved frogoCor.
    /// </summary>
    private Button[] frogos = new Button[5];

    private int frogoSelecionado;
    private const int FROGO_VERDE = 0;
    private const int FROGO_ROSA = 1;
    private const int FROGO_AZUL = 2;
    private const int FROGO_ROXO = 3;
    private const int FROGO_AMARELO = 4;


    private float tempoInicioEstado;
    private float tempoDecorrido;
    private float percentualTempo;
    private Vector3 tempVector;

    /// <summary>
    /// Transitions follow the names, not numeric order. INICIO goes to EXIBIR_LOGO (2), which goes
    /// to AGUARDAR (1), where nothing grows until FrogoSelecionado moves it to EXIBIR_BOTAO; that
    /// state ends the intro at JOGAR.
    /// </summary>
    private const int INICIO = 0;
    private const int EXIBIR_LOGO = 2;
    private const int AGUARDAR = 1;
    private const int EXIBIR_BOTAO = 3;
    private const int JOGAR = 4;
    private int estado;

    private Button btnLigarSom;
    private Button btnDesligarSom;
    private Canvas confirmacao;
    private bool scriptIniciado = false;

    void Start()
    {
        camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        jogador.CarregarJogador();
        // Copied here so that AlternarSom can flip it and Jogar can save it.
        somLigado = jogador.somLigado == 1 ? true : false;

        Debug.Log("Novojogo.jogador.somLigado: " + jogador.somLigado);

        opcoes.gameObject.SetActive(false);
        confirmacaoInicio.gameObject.SetActive(false);
        confirmacaoSair.gameObject.SetActive(false);
        
        logo = GameObject.Find("Logo").GetComponent<Image>();
        placa = GameObject.Find("Placa Escolha o Seu").GetComponent<Image>();
        btnJogar = GameObject.Find("BtnJogar").GetComponent<Button>();
        frogos[FROGO_VERDE] = GameObject.Find("BtnFrogoVerde").GetComponent<Button>();
        frogos[FROGO_ROSA] = GameObject.Find("BtnFrogoRosa").GetComponent<Button>();
        frogos[FROGO_AZUL] = GameObject.Find("BtnFrogoAzul").GetComponent<Button>();
        frogos[FROGO_ROXO] = GameObject.Find("BtnFrogoRoxo").GetComponent<Button>();
        frogos[FROGO_AMARELO] = GameObject.Find("BtnFrogoAmarelo").GetComponent<Button>();

        frogos[FROGO_VERDE].onClick.AddListener(() => this.FrogoSelecionado(FROGO_VERDE));
        frogos[FROGO_ROSA].onClick.AddListener(() => this.FrogoSelecionado(FROGO_ROSA));
        frogos[FROGO_AZUL].onClick.AddListener(() => this.FrogoSelecionado(FROGO_AZUL));
        frogos[FROGO_ROXO].onClick.AddListener(() => this.FrogoSelecionado(FROGO_ROXO));
        frogos[FROGO_AMARELO].onClick.AddListener(() => this.FrogoSelecionado(FROGO_AMARELO));
        btnJogar.onClick.AddListener(() => this.Jogar());
    }

    public void DesligarSom()
    {
        AudioListener.volume = 0;
        jogador.somLigado = 0;
        jogador.SalvarJogador();

    }

    public void LigarSom()
    {
        AudioListener.volume = 1;
        jogador.somLigado = 1;
        jogador.SalvarJogador();
    }

    void Update()
    {
        // Runs once, on the first frame, after Start has loaded the player; either branch also
        // writes the save.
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

        OrganizaBotoes();
        if (estado == INICIO)
        {
            EscalarImagem(placa, EXIBIR_LOGO);
        }
        if (estado == EXIBIR_LOGO)
        {
            EscalarImagem(logo, AGUARDAR);
        }
        if (estado == EXIBIR_BOTAO) {
            EscalarBotao(btnJogar, JOGAR);
        }
    }

    public void SetSomLigado(bool somLigado)
    {
        this.somLigado = somLigado;
    }

    public void menu()
    {
        opcoes.gameObject.SetActive(true);
    }

    public void Voltar()
    {
        opcoes.gameObject.SetActive(false);
    }

    public void ConfirmarInicio()
    {
        confirmacaoInicio.gameObject.SetActive(true);
    }

    public void ConfirmarInicioCancelar()
    {
        confirmacaoInicio.gameObject.SetActive(false);
    }

    public void ConfirmarInicioEfetivar()
    {
        // Returns to the Splash scene without saving anything here.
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
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void AlternarSom()
    {
        Debug.Log("Novojogo.cs AlternarSom jogador.somLigado antes: " + jogador.somLigado);
        // Sets the global listener volume, relabels the button with the next action and stores the
        // new state as 1 or 0.
        if (somLigado)
        {
            AudioListener.volume = 0;
            btnSomText.text = "Ligar Som";
            somLigado = false;
        } else
        {
            AudioListener.volume = 1;
            btnSomText.text = "Desligar Som";
            somLigado = true;
        }

        jogador.somLigado = somLigado ? 1 : 0;
        jogador.SalvarJogador();
        Debug.Log("Novojogo.cs AlternarSom jogador.somLigado depois: " + jogador.somLigado);
    }

    private void OrganizaBotoes()
    {
        // Worked layout for a 1000-pixel-wide screen: blue at 500, yellow at 800, green at 200,
        // pink halfway at 350 and purple at 650. Only x changes; y and z are kept. The width is
        // halved in integers, so 1001 also gives 500.
        int largura = Screen.width;
        float meio = largura / 2;
        frogos[FROGO_AZUL].transform.position = new Vector3(
            meio,
            frogos[FROGO_AZUL].transform.position.y,
            frogos[FROGO_AZUL].transform.position.z
        );

        float largo = largura - 200;
        frogos[FROGO_AMARELO].transform.position = new Vector3(
            largo,
            frogos[FROGO_AMARELO].transform.position.y,
            frogos[FROGO_AMARELO].transform.position.z
        );

        float curto = 200f;
        frogos[FROGO_VERDE].transform.position = new Vector3(
            curto,
            frogos[FROGO_VERDE].transform.position.y,
            frogos[FROGO_VERDE].transform.position.z
        );

        float meioEsquerdo = (meio + curto) / 2;
        frogos[FROGO_ROSA].transform.position = new Vector3(
            meioEsquerdo,
            frogos[FROGO_ROSA].transform.position.y,
            frogos[FROGO_ROSA].transform.position.z
        );

        float meioDireito = (meio + largo) / 2;
        frogos[FROGO_ROXO].transform.position = new Vector3(
            meioDireito,
            frogos[FROGO_ROXO].transform.position.y,
            frogos[FROGO_ROXO].transform.position.z
        );
    }

    public void Jogar()
    {
        // Clears the stored player first, so the new save holds only these values: chosen colour,
        // stage 1, current sound state and the policy flag.
        jogador.ApagarJogador();
        jogador.frogoCor = frogoSelecionado;
        jogador.fase = 1;
        jogador.somLigado = this.somLigado ? 1 : 0;
        jogador.politicaAceita = 1;
        jogador.SalvarJogador();
        SceneManager.LoadSceneAsync("Dificuldade");
    }

    public void FrogoSelecionado (int idx)
    {
        // The picked button is shown at full opacity and disabled so it cannot be clicked again.
        // All others are dimmed and re-enabled, so picking another colour moves the choice.
        for(int x = 0; x < frogos.Length; x += 1)
        {
            if (idx != x)
            {
                frogos[x].image.color = new Color(100f, 100f, 100f, .6f);
                frogos[x].enabled = true;
            } else
            {
                frogos[x].image.color = new Color(255f, 255f, 255f, 1f);
                frogos[x].enabled = false;
                frogoSelecionado = x;
            }
        }
        // Jumps to EXIBIR_BOTAO from any state, so choosing a colour before the intro ends stops
        // the sign and logo from growing further.
        estado = EXIBIR_BOTAO;
    }

    private void EscalarImagem (Image elemento, int proximoEstado)
    {
        // Grows the image by 0.1 per call on x and y equally, with z set to 0, and advances estado
        // once x reaches 1. An element already at scale 1 or more never advances the state.
        if (elemento.transform.localScale.x < 1f)
        {
            tempVector = elemento.transform.localScale;
            tempVector.x += .1f;

            elemento.transform.localScale = new Vector3(tempVector.x, tempVector.x, 0f);

            if (elemento.transform.localScale.x >= 1f)
            {
                estado = proximoEstado;
            }
        }
    }

    /// <summary>
    /// Same growth and state change as EscalarImagem, applied to the play button.
    /// </summary>
    private void EscalarBotao(Button elemento, int proximoEstado)
    {
        if (elemento.transform.localScale.x < 1f)
        {
            tempVector = elemento.transform.localScale;
            tempVector.x += .1f;
            elemento.transform.localScale = new Vector3(tempVector.x, tempVector.x, 0f);
            if (elemento.transform.localScale.x >= 1f)
            {
                estado = proximoEstado;
            }
        }
    }
}
