using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class JoiasCanvas : MonoBehaviour
{
    private Jogador jogador;
    private bool contadoresAtivados = false;
    private int faseAtual;
    public int joiasParaAvancar;
    private float progresso;

    private float velocidade = 0.5f;

    public Slider barraDeProgresso;
    public ParticleSystem particulas;
    public Text[] contadores = new Text[7];
    public GameObject[] fundos = new GameObject[7];
    public GameObject[] joiaTipo = new GameObject[7];
    private float tempo_inicio = 0f;
    private const float OFFSET = 0.265f;
    public GameObject cloneJoia;
    public Joia scrJoia;
    public Canvas joiasCanvas;

    void Start()
    {
        ///Encontra o objeto que tem no jogo o componente Jogador e armazena na variável jogador
        ///Lá no scrip Jogador tem um método estático que garante que exista apenas um Jogador que é preservado entre níveis

        //Aqui em "Jogador" é o nome do OBJETO no Game do Jogador e não o nome da classe
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        jogador.CarregarJogador();
        Debug.Log("///////jogador.GetJoiasColetadas(): " + jogador.fase);

        //a partir do indice 1 e não do indice zero de propósito, pois é o primeiro quadrado sempre estará ativo
        for (int i = 1; i < contadores.Length; i++)
        {
            // These stay hidden until ativarFundo or SetContadores enables the unlocked ones.
            contadores[i].enabled = false;
        }

        //dando um progresso inicial para evitar erro de divisão por zero
        AumentarBarraDeProgresso(0.0001f);
    }

    // Update is called once per frame
    void Update()
    {

        // This runs once, on the first frame. It relies on faseAtual already being set by
        // ativarFundo.
        if (!contadoresAtivados)
        {
            AtivarContadores();
        }

        // The bar chases progresso at 0.5 per second, so a 0.25 step takes about half a second.
        // Particles run only while it is still catching up.
        if (barraDeProgresso.value < progresso)
        {
            barraDeProgresso.value += velocidade * Time.deltaTime;


            if (!particulas.isPlaying) { particulas.Play(); }
            
        }
        else
        {
            particulas.Stop();

        }

        
    }

    //ativar os contadores na tela do jogo
    public void AtivarContadores()
    {
        
        for (int i = 0;  i < contadores.Length; i++)
        {
            if (i  < faseAtual)
            {
                contadores[i].enabled = true;
            }
        }

        contadoresAtivados = true;
    }
    public void  DesativarCanvas()
    {
        joiasCanvas.gameObject.SetActive(false);
    }

    public void AtivarCanvas()
    {     
       joiasCanvas.gameObject.SetActive(true);     
    }

    public void SetJoiasParaAvancar(int joiasParaAvancar)
    {
        this.joiasParaAvancar = joiasParaAvancar;
    }

    public void ReduzirContadorJoia(int faseAtual)
    {
        // The counter text must parse as an integer. An empty text makes Convert.ToInt32 throw.
        // The count stops at zero, and the bar then no longer grows.
        int total = Convert.ToInt32(contadores[faseAtual - 1].text);

        if (total > 0)
        {
            total--;
            contadores[faseAtual - 1].text = total.ToString();

            // Each gem of the current level adds 1/joiasParaAvancar to the target. With 4 gems
            // needed, each adds 0.25, so four gems take progresso from 0.0001 to about 1.0.
            // joiasParaAvancar must be above zero before any gem arrives.
            AumentarBarraDeProgresso(1 / (float)this.joiasParaAvancar * 1);
        }
    }

    public void AumentarBarraDeProgresso(float progresso)
    {                        
         // O alvo para no maximo da barra (1), senao as particulas nao param mais
         this.progresso = Mathf.Min(this.progresso + progresso, 1f);
    }
    /*nesses tipos de if limpos prefiro ter os deufas e as stutures, mesmo em formato unitário, e a opção
     * de não esquecer uma ponta do código solta em baixo, é claro que nesse exemplo há apenas uma linha de código
     * mas tem outros que o if engloba mais do que 1 linha*/
    public void AtualizarContadores( int indiceJoia, int faseAtual)
    {
        /*Em alguns momentos que faseAtual chega aqui , veio errado como 0, 1 é para ser o mínimo.. pode ser uma seguraça para não permitir 0 */
        faseAtual = faseAtual == 0? 1: faseAtual;

        // indiceJoia must be a valid index into contadores.
        int total = Convert.ToInt32(contadores[indiceJoia].text);
        total++;
        contadores[indiceJoia].text = total.ToString();

        if ((indiceJoia + 1) == faseAtual)
        {
            // Only gems whose type matches the current level (index faseAtual - 1) move the bar.
            // Other types just raise their own counter.
            AumentarBarraDeProgresso(1 / (float)joiasParaAvancar * 1);
        }
    }

    //ativar fundo de quadrados de cores na tela
    public void ativarFundo(int faseAtual)
    {
        this.faseAtual = faseAtual;

        for (int i = 0; i < joiaTipo.Length; i++)
            {
            if (i < faseAtual)
            {
               // Sample gems stack upward by OFFSET. For i = 2, y = -0.9 + 2 * 0.265 = -0.37.
               cloneJoia = Instantiate(joiaTipo[i], new Vector3(-6, -0.9f + (i * OFFSET), -16.08f), Quaternion.identity);
                if (faseAtual == 3)
                {
                    cloneJoia.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
                }
                scrJoia   = (Joia)cloneJoia.GetComponent(typeof(Joia));
                scrJoia.Comeca_Zoom();
                scrJoia.Eh_Amostra();         
                fundos[i].SetActive(true);
                contadores[i].enabled = true;
            }
            
        }


        

        // fundos[faseAtual] is the square after the unlocked ones, so with 7 squares level 7 has
        // none and takes the fixed colour below.
        if (faseAtual < 7) //contorna problema de indece fora do vetor
        {
            
            Image cor = fundos[faseAtual].GetComponent<Image>();
            // The particle material comes from the current level's gem (faseAtual - 1), while the
            // colour comes from the next square. faseAtual must be at least 1.
            Material materialbarraDeProgresso = joiaTipo[faseAtual - 1].GetComponent<Renderer>().sharedMaterial;

            /*Antes estava as atribuições da barra de progresso e do sistema de partículas em um método por fora, fui colocando aqui 
             * por que não fazia sentido de avulsos por causa da definição da cor que também está aqui, Transformei em GameObject
             * para podr usar o método Find entre os filhos e encotnrar a barra de progresso, assim posso mandar parar os efeitos  
             * de partículas assim que a barra encher toda, para evitar o estouro da máquina*/
            barraDeProgresso.gameObject.transform.Find("Fill Area").Find("Fill").GetComponent<Image>().color = cor.color; //pintando o progresso         
            particulas.startColor = cor.color;
            particulas.GetComponent<ParticleSystemRenderer>().material = materialbarraDeProgresso;
            particulas.GetComponent<ParticleSystemRenderer>().material.color = cor.color;
           
       }
        else //se for o ultimo campo pega um cor padrão abaixo
        {
            Color32 cor = new Color32(240, 237, 241, 255);
            Material materialbarraDeProgresso = joiaTipo[faseAtual - 1].GetComponent<Renderer>().sharedMaterial;
            particulas.startColor = cor;
            particulas.GetComponent<ParticleSystemRenderer>().material = materialbarraDeProgresso;
            particulas.GetComponent<ParticleSystemRenderer>().material.color = cor;
        }

    }

    //ao retornar de uma fase para outra, atualiza previamiente o valor anterior dos coletáveis
    public void SetContadores(int[] joiasColetadas)
    {
        //Testando evento onde o array fique null
        if (joiasColetadas == null)  
        {
            joiasColetadas = new int[7]; //método Jogador.inicializarJogador() já resolve isso mas deixo aqui por garantia       
        }

        if (faseAtual > 1)
        {
            Debug.Log("-------SetContadores(int[] joiasColetadas)() faseAtual: " + faseAtual);
            Debug.Log("-------SetContadores(int[] joiasColetadas)() joiasColetadas[0]: " + joiasColetadas[0]);
            // Index faseAtual - 2 is the previous level's count, and faseAtual > 1 keeps it at 0
            // or above. A zero there reloads the saved counts from Jogador.
            if (joiasColetadas[(faseAtual) - 2] == 0  )
            {
                Jogador jogador =  GameObject.Find("Jogador").GetComponent<Jogador>();
                jogador.CarregarJogador();
                joiasColetadas = jogador.GetJoiasColetadas();

                Debug.Log(">>>>>>joiasColetadas[faseAtual-2]: " + jogador.joiasColetadas[0]);
            }
          
        }

            // joiasColetadas needs at least faseAtual entries. Only those counters are written and
            // shown.
            for (int i = 0; i < contadores.Length; i++)
        {
            if (i < faseAtual)
            {
                if (contadores[i].text == "") { contadores[i].text = "0"; }     //problema do nível 1            
                contadores[i].text = joiasColetadas[i].ToString();
                contadores[i].enabled = true;
            }
        }
    }

    //transfoma todos os valores da lista do text e converte em vetor
    public int[] GetContadores()
    {

        // Hidden counters are read as well, so every counter needs numeric text.
        int[] joiasColetadas = new int[contadores.Length];
        for (int i = 0; i < contadores.Length; i++)
        {
            joiasColetadas[i] = Convert.ToInt32(contadores[i].text);
        }
        return joiasColetadas;
    }
}
