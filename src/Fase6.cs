/*
 * Sets up a level with a single tutorial and a grid that is mirrored on two axes. Start finds the
 * Jogador object and its Gerenciador, registers the level's settings, hides the tutorial canvas,
 * loads the player and builds the grid, whose arrays are handed to Gerenciador. Horizontal planes
 * extend to both sides of x = 0, and vertical planes extend both above and below y = 0. Once the
 * level has started, Update keeps play paused and shows the tutorial until FechaTutorial closes it
 * and resumes play.
 */
using UnityEngine;

public class Fase6 : MonoBehaviour
{

    Jogador jogador;
    Gerenciador gerenciador;

    public GameObject PH, PV, LT, LTFalsa;

    /// <summary>
    /// Filled by Monta_Grid: 18 horizontal and 18 vertical planes, each set in three z rows, plus
    /// three real and three false lines.
    /// </summary>
    GameObject[] grid_ph = new GameObject[18];
    GameObject[] grid_pv = new GameObject[18];
    GameObject[] grid_lt = new GameObject[3];
    GameObject[] grid_lt_falsa = new GameObject[3];

    Quaternion pv_rotacao = Quaternion.Euler(90, 90, 0);
    Quaternion lt_rotacao = Quaternion.Euler(0, 90, 90);

    Vector3 planosEscala;
    Vector3 planosEscalaLT;
    Vector3 ponto_acionado;

    /// <summary>
    /// Holds a single canvas, so FechaTutorial must be passed 0.
    /// </summary>
    Canvas[] tutoriais = new Canvas[1];

    private int estado;

    #region Constantes

    private const float VELOCIDADE = 1.0f;
    private const float FATOR_DE_ESCALA = 1.0f;

    #endregion

    #region Tutorial
    /// <summary>
    /// Goes from 0 to 1 when the tutorial is closed; from then on Update shows nothing.
    /// </summary>
    private int numeroTutorial;
    #endregion

    //Posição da mosca na tela
    Vector3 moscaInicial;
    void Start()
    {
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        // Gerenciador is read from the same GameObject as Jogador, so the scene needs an active
        // object named Jogador carrying both components.
        gerenciador = (Gerenciador)jogador.GetComponent(typeof(Gerenciador));
        gerenciador.SetVariaveisDaFase(6,14,8,15);

        // Monta_Grid derives metade from this x scale: 0.03333333 * 10 / 2 is about 0.1667, which
        // puts the z rows at -0.3333, 0 and +0.3333.
        float escala = 0.03333333f;
        planosEscala = new Vector3(escala, escala, 0.03f);
        planosEscalaLT = new Vector3(0.01f, 0.165f, 0.25f);

        // GameObject.Find only returns active objects, so the canvas must start active; it is
        // hidden right after the lookup and shown again by Update.
        tutoriais[0] = GameObject.Find("Tutorial1").GetComponent<Canvas>();

        for (int i = 0; i < tutoriais.Length; i++)
        {
            tutoriais[i].gameObject.SetActive(false);
        }

        jogador.CarregarJogador(); //Pego o estado do jogador

        // Runs last because it reads planosEscala and writes into gerenciador, and both are set
        // above.
        Monta_Grid();
    }

    void Update()
    {
        // Runs every frame, so the pause and the canvas are reapplied until FechaTutorial moves
        // the counter past 0.
        if (gerenciador.IsFaseIniciada())
        {
            if (this.numeroTutorial == 0)
            {
                gerenciador.SetPause(true);
                tutoriais[0].gameObject.SetActive(true); //Primeiro tutorial
                return;
            }
        }
    }

    /// <summary>
    /// Closing index 0 resumes play and advances the counter, which stops Update from showing the
    /// tutorial again.
    /// </summary>
    public void FechaTutorial(int i)
    {
        if (i == 0)
        {
            gerenciador.SetPause(false);
        }
        tutoriais[i].gameObject.SetActive(false);
        this.numeroTutorial++;
        return;
    }

    #region Gride

    /// <summary>
    /// Objects are created without a parent, so setting localRotation in the loops below sets their
    /// world rotation and replaces the identity passed to Instantiate.
    /// </summary>
    private void Monta_Grid()
    {

        float metade = planosEscala.x * 10 / 2;

        // x offsets step by 0.295, giving columns at 0.275, 0.57 and 0.865, each filled in the
        // order -metade*2, 0, +metade*2.
        float aux_pos = 0.275f;

        grid_ph[0] = Instantiate(PH, new Vector3(aux_pos, 0, -metade * 2), Quaternion.identity);
        grid_ph[1] = Instantiate(PH, new Vector3(aux_pos, 0, 0), Quaternion.identity);
        grid_ph[2] = Instantiate(PH, new Vector3(aux_pos, 0, +metade * 2), Quaternion.identity);

        aux_pos += 0.295f;

        grid_ph[3] = Instantiate(PH, new Vector3(aux_pos, 0, -metade * 2), Quaternion.identity);
        grid_ph[4] = Instantiate(PH, new Vector3(aux_pos, 0, 0), Quaternion.identity);
        grid_ph[5] = Instantiate(PH, new Vector3(aux_pos, 0, +metade * 2), Quaternion.identity);

        aux_pos += 0.295f;

        grid_ph[6] = Instantiate(PH, new Vector3(aux_pos, 0, -metade * 2), Quaternion.identity);
        grid_ph[7] = Instantiate(PH, new Vector3(aux_pos, 0, 0), Quaternion.identity);
        grid_ph[8] = Instantiate(PH, new Vector3(aux_pos, 0, +metade * 2), Quaternion.identity);

        // Reset so that indices 9 to 17 mirror indices 0 to 8 at negative x.
        aux_pos = 0.275f;

        grid_ph[9] = Instantiate(PH, new Vector3(-aux_pos, 0, -metade * 2), Quaternion.identity);
        grid_ph[10] = Instantiate(PH, new Vector3(-aux_pos, 0, 0), Quaternion.identity);
        grid_ph[11] = Instantiate(PH, new Vector3(-aux_pos, 0, +metade * 2), Quaternion.identity);

        aux_pos += 0.295f;

        grid_ph[12] = Instantiate(PH, new Vector3(-aux_pos, 0, -metade * 2), Quaternion.identity);
        grid_ph[13] = Instantiate(PH, new Vector3(-aux_pos, 0, 0), Quaternion.identity);
        grid_ph[14] = Instantiate(PH, new Vector3(-aux_pos, 0, +metade * 2), Quaternion.identity);

        aux_pos += 0.295f;

        grid_ph[15] = Instantiate(PH, new Vector3(-aux_pos, 0, -metade * 2), Quaternion.identity);
        grid_ph[16] = Instantiate(PH, new Vector3(-aux_pos, 0, 0), Quaternion.identity);
        grid_ph[17] = Instantiate(PH, new Vector3(-aux_pos, 0, +metade * 2), Quaternion.identity);

        for (int i = 0; i < grid_ph.Length; i++)
        {
            grid_ph[i].transform.localScale = planosEscala;
            grid_ph[i].transform.localRotation = Quaternion.Euler(0, 90, 0);
        }


        // Vertical planes sit at x = 0, stacked upward at y = 0.276, 0.569 and 0.862, in the same
        // three z rows.
        float deslocamentoPV = 0.276f;

        grid_pv[0] = Instantiate(PV, new Vector3(0, deslocamentoPV, -metade * 2), Quaternion.identity);
        grid_pv[1] = Instantiate(PV, new Vector3(0, deslocamentoPV, 0), Quaternion.identity);
        grid_pv[2] = Instantiate(PV, new Vector3(0, deslocamentoPV, +metade * 2), Quaternion.identity);

        deslocamentoPV += 0.293f;

        grid_pv[3] = Instantiate(PV, new Vector3(0, deslocamentoPV, -metade * 2), Quaternion.identity);
        grid_pv[4] = Instantiate(PV, new Vector3(0, deslocamentoPV, 0), Quaternion.identity);
        grid_pv[5] = Instantiate(PV, new Vector3(0, deslocamentoPV, +metade * 2), Quaternion.identity);

        deslocamentoPV += 0.293f;

        grid_pv[6] = Instantiate(PV, new Vector3(0, deslocamentoPV, -metade * 2), Quaternion.identity);
        grid_pv[7] = Instantiate(PV, new Vector3(0, deslocamentoPV, 0), Quaternion.identity);
        grid_pv[8] = Instantiate(PV, new Vector3(0, deslocamentoPV, +metade * 2), Quaternion.identity);

        // Reset so that indices 9 to 17 mirror indices 0 to 8 below the origin, at y = -0.276,
        // -0.569 and -0.862.
        deslocamentoPV = 0.276f;

        grid_pv[9] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -metade * 2), Quaternion.identity);
        grid_pv[10] = Instantiate(PV, new Vector3(0, -deslocamentoPV, 0), Quaternion.identity);
        grid_pv[11] = Instantiate(PV, new Vector3(0, -deslocamentoPV, +metade * 2), Quaternion.identity);

        deslocamentoPV += 0.293f;

        grid_pv[12] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -metade * 2), Quaternion.identity);
        grid_pv[13] = Instantiate(PV, new Vector3(0, -deslocamentoPV, 0), Quaternion.identity);
        grid_pv[14] = Instantiate(PV, new Vector3(0, -deslocamentoPV, +metade * 2), Quaternion.identity);

        deslocamentoPV += 0.293f;

        grid_pv[15] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -metade * 2), Quaternion.identity);
        grid_pv[16] = Instantiate(PV, new Vector3(0, -deslocamentoPV, 0), Quaternion.identity);
        grid_pv[17] = Instantiate(PV, new Vector3(0, -deslocamentoPV, +metade * 2), Quaternion.identity);

        for (int i = 0; i < grid_pv.Length; i++)
        {
            grid_pv[i].transform.localScale = planosEscala;
            grid_pv[i].transform.localRotation = pv_rotacao;
        }

        grid_lt[0] = Instantiate(LT, new Vector3(0, 0, -metade * 2), Quaternion.identity);
        grid_lt[1] = Instantiate(LT, new Vector3(0, 0, 0), Quaternion.identity);
        grid_lt[2] = Instantiate(LT, new Vector3(0, 0, +metade * 2), Quaternion.identity);

        // Real and false lines share the same three positions at x = 0, y = 0 and differ only in
        // rotation.
        for (int i = 0; i < grid_lt.Length; i++)
        {
            grid_lt[i].transform.localScale = planosEscalaLT;
            grid_lt[i].transform.localRotation = lt_rotacao;
        }

        grid_lt_falsa[0] = Instantiate(LTFalsa, new Vector3(0, 0, -metade * 2), Quaternion.identity);
        grid_lt_falsa[1] = Instantiate(LTFalsa, new Vector3(0, 0, 0), Quaternion.identity);
        grid_lt_falsa[2] = Instantiate(LTFalsa, new Vector3(0, 0, +metade * 2), Quaternion.identity);

        for (int i = 0; i < grid_lt_falsa.Length; i++)
        {
            grid_lt_falsa[i].transform.localScale = planosEscalaLT;
            grid_lt_falsa[i].transform.localRotation = Quaternion.Euler(90, 90, 90);
        }

        // Gerenciador receives these same objects. Within each array, indices cover the three z
        // rows for one offset before moving to the next offset.
        gerenciador.grid_ph = grid_ph;
        gerenciador.grid_pv = grid_pv;
        gerenciador.grid_lt = grid_lt;
        gerenciador.grid_lt_falsa = grid_lt_falsa;
    }

    #endregion
}
