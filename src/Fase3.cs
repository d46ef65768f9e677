/*
 * Builds the stage 3 board and takes the player through two tutorial screens. Start links the
 * player and its Gerenciador, hides both tutorial canvases, and builds a 4×4 grid of horizontal
 * planes and a 4×4 grid of vertical ones. It then hands both arrays to the Gerenciador. Once the
 * Gerenciador reports the stage started, Update keeps the game paused while the tutorial matching
 * numeroTutorial is showing. FechaTutorial closes that canvas, sets the mosca's destination and
 * advances the shared counter, which moves Update to the next step; after the second tutorial
 * closes, Update does nothing further.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fase3 : MonoBehaviour
{
    
    private GameObject[] grid_ph = new GameObject[16];
    private GameObject[] grid_pv = new GameObject[16];
    /// <summary>
    /// Euler(90, 90, 0) turns the local up axis to world +x, so each vertical plane faces along x;
    /// Monta_Grid puts all their centers at x = 0.
    /// </summary>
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
    /// Entry n is the canvas shown while numeroTutorial equals n.
    /// </summary>
    private Canvas[] tutoriais = new Canvas[2];
    private Vector3 moscaInicial;
    
    void Start()
    {
        // The Gerenciador is read from the same object as Jogador, so the scene needs an active
        // object named Jogador that carries both components.
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        gerenciador = jogador.GetComponent(typeof(Gerenciador)) as Gerenciador;
        gerenciador.SetVariaveisDaFase(3, 11, 9f, 18);
        // 1/40 = 0.025 on every axis; Monta_Grid derives the plane spacing from this value.
        float escala = 1 / 40f;
        planosEscala = new Vector3(escala, escala, escala);

        // GameObject.Find only returns active objects, so the canvases are looked up before the
        // loop below deactivates them.
        tutoriais[0] = GameObject.Find("Tutorial1").GetComponent<Canvas>();
        tutoriais[1] = GameObject.Find("Tutorial2").GetComponent<Canvas>();
        
        foreach (Canvas tutorial in tutoriais)
        {
            tutorial.gameObject.SetActive(false);
        }
        
        jogador.CarregarJogador();
        Monta_Grid();

        // This runs after Monta_Grid because it reads the spawned planes: x and z come from
        // grid_ph[0] and y from grid_pv[0]. At this stage's scale that gives (0.125, 0.125,
        // -0.375).
        moscaInicial = new Vector3(grid_ph[0].transform.position.x, grid_pv[0].transform.position.y, grid_ph[0].transform.position.z);
    }
    
    void Update()
    {
        // Before the stage starts nothing happens. Afterwards, every frame reapplies the pause
        // while a tutorial is open, until FechaTutorial advances the counter.
        if (gerenciador.IsFaseIniciada())
        {
            if (numeroTutorial == 0)
            {
                gerenciador.SetPause(true);
                tutoriais[0].gameObject.SetActive(true);
                return;
            }

            // With the counter at 2 or more neither branch matches, so Update leaves the pause
            // state to the Gerenciador.
            if (numeroTutorial == 1)
            {
                gerenciador.SetPause(true);
                tutoriais[1].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Closes canvas i and advances the counter whatever i is; i must be 0 or 1, or the array index
    /// throws. Closing tutorial 0 only sets the mosca's destination and keeps the pause, which
    /// Update reapplies for tutorial 1. Closing tutorial 1 lifts the pause and targets the origin.
    /// </summary>
    public void FechaTutorial(int i)
    {
        if (i == 0)
        {
            gerenciador.SetDestinoDaMosca(moscaInicial);
        }
        else if (i == 1)
        {
            gerenciador.SetPause(false);
            gerenciador.SetDestinoDaMosca(Vector3.zero);
        }
        
        tutoriais[i].gameObject.SetActive(false);
        numeroTutorial++;
    }
    
    void Monta_Grid()
    {
        // Half of ten times the scale: 0.025 * 10 / 2 = 0.125. Centers sit at odd multiples of
        // meia, so neighbouring planes are 0.25 apart.
        float meia = planosEscala.x * 10 / 2;

        // Horizontal planes lie at y = 0. Each group of four shares an x of 1, 3, 5 or 7 × meia,
        // and z steps through -3, -1, 1, 3 × meia, so index = 4 × x-row + z-column.
        grid_ph[0] = Instantiate(PH, new Vector3(meia, 0, -(meia * 3)), Quaternion.identity);
        grid_ph[1] = Instantiate(PH, new Vector3(meia, 0, -meia), Quaternion.identity);
        grid_ph[2] = Instantiate(PH, new Vector3(meia, 0, meia), Quaternion.identity);
        grid_ph[3] = Instantiate(PH, new Vector3(meia, 0, (meia * 3)), Quaternion.identity);
        
        grid_ph[4] = Instantiate(PH, new Vector3((meia * 3), 0, -(meia * 3)), Quaternion.identity);
        grid_ph[5] = Instantiate(PH, new Vector3((meia * 3), 0, -meia), Quaternion.identity);
        grid_ph[6] = Instantiate(PH, new Vector3((meia * 3), 0, meia), Quaternion.identity);
        grid_ph[7] = Instantiate(PH, new Vector3((meia * 3), 0, (meia * 3)), Quaternion.identity);
        
        grid_ph[8] = Instantiate(PH, new Vector3((meia * 5), 0, -(meia * 3)), Quaternion.identity);
        grid_ph[9] = Instantiate(PH, new Vector3((meia * 5), 0, -meia), Quaternion.identity);
        grid_ph[10] = Instantiate(PH, new Vector3((meia * 5), 0, meia), Quaternion.identity);
        grid_ph[11] = Instantiate(PH, new Vector3((meia * 5), 0, (meia * 3)), Quaternion.identity);
        
        grid_ph[12] = Instantiate(PH, new Vector3((meia * 7), 0, -(meia * 3)), Quaternion.identity);
        grid_ph[13] = Instantiate(PH, new Vector3((meia * 7), 0, -meia), Quaternion.identity);
        grid_ph[14] = Instantiate(PH, new Vector3((meia * 7), 0, meia), Quaternion.identity);
        grid_ph[15] = Instantiate(PH, new Vector3((meia * 7), 0, (meia * 3)), Quaternion.identity);

        foreach (var plano in grid_ph)
        {
            plano.transform.localScale = planosEscala;
        }

        // Vertical planes sit at x = 0, with y taking the row values and z the same four columns,
        // so grid_pv[k] shares its z with grid_ph[k].
        grid_pv[0] = Instantiate(PV, new Vector3(0, meia, -(meia * 3)), Quaternion.identity);
        grid_pv[1] = Instantiate(PV, new Vector3(0, meia, -meia), Quaternion.identity);
        grid_pv[2] = Instantiate(PV, new Vector3(0, meia, meia), Quaternion.identity);
        grid_pv[3] = Instantiate(PV, new Vector3(0, meia, (meia * 3)), Quaternion.identity);
        
        grid_pv[4] = Instantiate(PV, new Vector3(0, (meia * 3), -(meia * 3)), Quaternion.identity);
        grid_pv[5] = Instantiate(PV, new Vector3(0, (meia * 3), -meia), Quaternion.identity);
        grid_pv[6] = Instantiate(PV, new Vector3(0, (meia * 3), meia), Quaternion.identity);
        grid_pv[7] = Instantiate(PV, new Vector3(0, (meia * 3), (meia * 3)), Quaternion.identity);
        
        grid_pv[8] = Instantiate(PV, new Vector3(0, (meia * 5), -(meia * 3)), Quaternion.identity);
        grid_pv[9] = Instantiate(PV, new Vector3(0, (meia * 5), -meia), Quaternion.identity);
        grid_pv[10] = Instantiate(PV, new Vector3(0, (meia * 5), meia), Quaternion.identity);
        grid_pv[11] = Instantiate(PV, new Vector3(0, (meia * 5), (meia * 3)), Quaternion.identity);
        
        grid_pv[12] = Instantiate(PV, new Vector3(0, (meia * 7), -(meia * 3)), Quaternion.identity);
        grid_pv[13] = Instantiate(PV, new Vector3(0, (meia * 7), -meia), Quaternion.identity);
        grid_pv[14] = Instantiate(PV, new Vector3(0, (meia * 7), meia), Quaternion.identity);
        grid_pv[15] = Instantiate(PV, new Vector3(0, (meia * 7), (meia * 3)), Quaternion.identity);

        foreach (var plano in grid_pv)
        {
            plano.transform.localScale = planosEscala;
            plano.transform.localRotation = pv_rotacao;
        }
        
        // The Gerenciador holds these same arrays, so it refers to the planes spawned here.
        gerenciador.grid_ph = grid_ph;
        gerenciador.grid_pv = grid_pv;
    }

    /// <summary>
    /// When run as a coroutine, waits two seconds of scaled time and then lifts the pause.
    /// </summary>
    IEnumerator IniciarFase()
    {
        yield return new WaitForSeconds(2);
        gerenciador.SetPause(false);
    }
}
