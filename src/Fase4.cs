/*
 * Builds the stage 4 board and runs a four-step guided first move. Start hides four tutorial
 * canvases and spawns 18 horizontal planes in six x rows on both sides of x = 0, plus 9 vertical
 * ones, then hands both arrays to the Gerenciador. Update reads numeroTutorial each frame: it
 * pauses to show each tutorial and waits for clicks on grid_ph[12] and then grid_pv[3]. Between
 * steps it unpauses so the mosca can move. FechaTutorial performs each step's action and advances
 * the shared counter. From 4 onward, neither method touches the pause.
 */
using UnityEngine;

public class Fase4 : MonoBehaviour
{
    
    private GameObject[] grid_ph = new GameObject[18];
    private GameObject[] grid_pv = new GameObject[9];
    private Quaternion pv_rotacao = Quaternion.Euler(90, 90, 0);

    private Jogador jogador;
    private Gerenciador gerenciador;

    public GameObject PH;
    public GameObject PV;
    
    private Vector3 planosEscala;
    private Vector3 ponto_acionado;
    private int estado;
    private const float VELOCIDADE = 1.0f;
    private const float FATOR_DE_ESCALA = 1.0f;
    private int numeroTutorial = 0;
    /// <summary>
    /// Entry n is shown while numeroTutorial equals n.
    /// </summary>
    private Canvas[] tutoriais = new Canvas[4];
    private Vector3 moscaInicial;
    
    void Start()
    {
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        gerenciador = jogador.GetComponent(typeof(Gerenciador)) as Gerenciador;
        gerenciador.SetVariaveisDaFase(4, 12, 9f, 17);
        // 3/90 = 1/30 on every axis, which makes meia in Monta_Grid about 0.1667.
        float escala = 3 / 90f;
        planosEscala = new Vector3(escala, escala, escala);

        // GameObject.Find only returns active objects, so all four canvases must be found before
        // the loop below deactivates them.
        tutoriais[0] = GameObject.Find("Tutorial1").GetComponent<Canvas>();
        tutoriais[1] = GameObject.Find("Tutorial2").GetComponent<Canvas>();
        tutoriais[2] = GameObject.Find("Tutorial3").GetComponent<Canvas>();
        tutoriais[3] = GameObject.Find("Tutorial4").GetComponent<Canvas>();
        
        foreach (Canvas tutorial in tutoriais)
        {
            tutorial.gameObject.SetActive(false);
        }
        
        jogador.CarregarJogador();
        Monta_Grid();

        // grid_ph[12] gives x = -3 × meia = -0.5 and z = -2 × meia ≈ -0.333, and grid_pv[3] gives
        // y = 3 × meia = 0.5. The target is therefore (-0.5, 0.5, -0.333), which lies on the two
        // planes the tutorial later requires clicking.
        moscaInicial = new Vector3(grid_ph[12].transform.position.x, grid_pv[3].transform.position.y, grid_ph[12].transform.position.z);
    }

    void Update()
    {
        if (gerenciador.IsFaseIniciada())
        {
            if (numeroTutorial == 0)
            {
                // Resent every frame until tutorial 0 closes; the three values go to the
                // Gerenciador as they are.
                gerenciador.SetCoordenadas(-1, -2, 2);
                gerenciador.SetPause(true);
                tutoriais[0].gameObject.SetActive(true);
                return;
            }

            // While the counter is 1 but the mosca is not yet in place, control falls to the final
            // else, whose counter <= 3 check unpauses the game so the move can finish.
            if (numeroTutorial == 1 && gerenciador.IsMoscaPosicionada())
            {
                gerenciador.SetPause(true);
                tutoriais[1].gameObject.SetActive(true);

                // As soon as the required horizontal plane registers a click, step 1 closes from
                // here.
                if (gerenciador.IsPlanoClicado(grid_ph[12],true))
                {
                    FechaTutorial(1);
                    return;
                }
            }
            else if (numeroTutorial == 2)
            {
                gerenciador.SetPause(true);
                tutoriais[2].gameObject.SetActive(true);
                
                // Likewise, step 2 closes once the required vertical plane registers a click.
                if (gerenciador.IsPlanoClicado(grid_pv[3],false))
                {
                    FechaTutorial(2);
                    return;
                }
            }
            else
            {
                // Step 3 waits for the Gerenciador to report the end of the move; until then the
                // game stays unpaused below.
                if (numeroTutorial == 3 && gerenciador.IsFinalDaJogada())
                {
                    gerenciador.SetPause(true);
                    tutoriais[3].gameObject.SetActive(true);
                    return;
                }

                // At 4 or above this is skipped, leaving the pause to the Gerenciador.
                if (numeroTutorial <= 3)
                {
                    gerenciador.SetPause(false);
                }
            }
        }
        
    }
    /// <summary>
    /// Step 0 aims the mosca at moscaInicial, restricts the required clicks to the two target
    /// planes and highlights the horizontal one. Step 1 highlights the vertical one, unpauses and
    /// reports the PH projection at moscaInicial. Step 2 reports the PV projection, and step 3
    /// unpauses and targets the origin. i must be 0 to 3.
    /// </summary>
    public void FechaTutorial(int i)
    {
        if (i == 0)
        {
            gerenciador.SetDestinoDaMosca(moscaInicial);
            gerenciador.SetCliqueObrigatorio(grid_ph[12], grid_pv[3]);
            
            // SendMessage calls DestacarArea on every script of the plane and, by default, logs an
            // error if none defines it.
            grid_ph[12].SendMessage("DestacarArea");
        }
        else if (i == 1)
        {
            grid_pv[3].SendMessage("DestacarArea");
            gerenciador.SetPause(false);
            gerenciador.Projecao_Clicada(moscaInicial, "PH");
        }
        else if (i == 2)
        {
            gerenciador.SetPause(false);
            gerenciador.Projecao_Clicada(moscaInicial, "PV");
        }
        else if (i == 3)
        {
            gerenciador.SetPause(false);
            gerenciador.SetDestinoDaMosca(Vector3.zero);
        }
        
        tutoriais[i].gameObject.SetActive(false);
        numeroTutorial++;
    }
    
    void Monta_Grid()
    {
        // 0.0333 * 10 / 2 ≈ 0.1667. X rows are odd multiples of meia and z columns are -2, 0 and 2
        // × meia, so spacing is 2 × meia both ways.
        float meia = planosEscala.x * 10 / 2;

        // Fileira do centro

        grid_ph[0] = Instantiate(PH, new Vector3(meia, 0, -(meia * 2)), Quaternion.identity);
        grid_ph[1] = Instantiate(PH, new Vector3(meia, 0, 0), Quaternion.identity);
        grid_ph[2] = Instantiate(PH, new Vector3(meia, 0, (meia * 2)), Quaternion.identity);

        // x 3
        
        grid_ph[3] = Instantiate(PH, new Vector3((meia * 3), 0, -(meia * 2)), Quaternion.identity);
        grid_ph[4] = Instantiate(PH, new Vector3((meia * 3), 0, 0), Quaternion.identity);
        grid_ph[5] = Instantiate(PH, new Vector3((meia * 3), 0, (meia * 2)), Quaternion.identity);
        
        // x 5
        
        grid_ph[6] = Instantiate(PH, new Vector3((meia * 5), 0, -(meia * 2)), Quaternion.identity);
        grid_ph[7] = Instantiate(PH, new Vector3((meia * 5), 0, 0), Quaternion.identity);
        grid_ph[8] = Instantiate(PH, new Vector3((meia * 5), 0, (meia * 2)), Quaternion.identity);
        
        //Negativo x1
        grid_ph[9] = Instantiate(PH, new Vector3(-meia, 0, -(meia * 2)), Quaternion.identity);
        grid_ph[10] = Instantiate(PH, new Vector3(-meia, 0, 0), Quaternion.identity);
        grid_ph[11] = Instantiate(PH, new Vector3(-meia, 0, (meia * 2)), Quaternion.identity);
        
        //Negativo x3
        grid_ph[12] = Instantiate(PH, new Vector3(-(meia * 3), 0, -(meia * 2)), Quaternion.identity);
        grid_ph[13] = Instantiate(PH, new Vector3(-(meia * 3), 0, 0), Quaternion.identity);
        grid_ph[14] = Instantiate(PH, new Vector3(-(meia * 3), 0, (meia * 2)), Quaternion.identity);
        
        //Negativo x5
        
        grid_ph[15] = Instantiate(PH, new Vector3(-(meia * 5), 0, -(meia * 2)), Quaternion.identity);
        grid_ph[16] = Instantiate(PH, new Vector3(-(meia * 5), 0, 0), Quaternion.identity);
        grid_ph[17] = Instantiate(PH, new Vector3(-(meia * 5), 0, (meia * 2)), Quaternion.identity);

        
        foreach (var plano in grid_ph)
        {
            plano.transform.localScale = planosEscala;
        }

        // Vertical planes sit at x = 0 in three y rows by the same three z columns, with index = 3
        // × y-row + z-column. grid_pv[3] is therefore at y = 3 × meia, z = -2 × meia.
        grid_pv[0] = Instantiate(PV, new Vector3(0, meia, -(meia * 2)), Quaternion.identity);
        grid_pv[1] = Instantiate(PV, new Vector3(0, meia, 0), Quaternion.identity);
        grid_pv[2] = Instantiate(PV, new Vector3(0, meia, (meia * 2)), Quaternion.identity);
        
        grid_pv[3] = Instantiate(PV, new Vector3(0, (meia * 3), -(meia * 2)), Quaternion.identity);
        grid_pv[4] = Instantiate(PV, new Vector3(0, (meia * 3), 0), Quaternion.identity);
        grid_pv[5] = Instantiate(PV, new Vector3(0, (meia * 3), (meia * 2)), Quaternion.identity);
        
        grid_pv[6] = Instantiate(PV, new Vector3(0, (meia * 5), -(meia * 2)), Quaternion.identity);
        grid_pv[7] = Instantiate(PV, new Vector3(0, (meia * 5), 0), Quaternion.identity);
        grid_pv[8] = Instantiate(PV, new Vector3(0, (meia * 5), (meia * 2)), Quaternion.identity);
        
        foreach (var plano in grid_pv)
        {
            plano.transform.localScale = planosEscala;
            plano.transform.localRotation = pv_rotacao;
        }

        // The Gerenciador holds these same arrays, including the two target planes named by the
        // tutorial.
        gerenciador.grid_ph = grid_ph;
        gerenciador.grid_pv = grid_pv;
    }
}
