/*
 * Builds this level's layout of planes when the scene starts and hands it to the Gerenciador
 * component on the player object. Start finds the object named "Jogador", reads its Jogador and
 * Gerenciador components, passes four level values, loads the player, then calls Monta_Grid.
 * Monta_Grid makes 32 PH copies along +x and -x and 32 PV copies along +y and -y. It also places
 * four LT and four LTFalsa copies on the z axis, with every group sharing the same four z columns.
 * After setup, Update only calls the Gerenciador's IsFaseIniciada each frame.
 */
using UnityEngine;

public class Fase7 : MonoBehaviour
{
    /// <summary>
    /// Found by name in Start, and every later step depends on it. If the scene has no object named
    /// "Jogador", GameObject.Find returns null and Start throws at the first GetComponent call.
    /// </summary>
    private Jogador jogador;
    /// <summary>
    /// Read from the same GameObject as jogador rather than searched for separately. It receives
    /// the four finished arrays at the end of Monta_Grid.
    /// </summary>
    private Gerenciador gerenciador;
     /// <summary>
     /// Template objects that Monta_Grid clones: PH 32 times, PV 32 times, and LT and LTFalsa four
     /// times each. The templates themselves are never moved or rescaled here.
     /// </summary>
     public GameObject PH;
    public GameObject PV;
    public GameObject LT;
    public GameObject LTFalsa;

    /// <summary>
    /// The lengths match the hard-coded indices in Monta_Grid. For PH and PV, indices 0–15 fill the
    /// positive side and 16–31 the negative side, while LT and LTFalsa get one element per z
    /// column. Changing a length without changing the indices leaves null slots or throws
    /// IndexOutOfRangeException.
    /// </summary>
    GameObject[] grid_ph = new GameObject[32];
    GameObject[] grid_pv = new GameObject[32];
    GameObject[] grid_lt = new GameObject[4];
    GameObject[] grid_lt_falsa = new GameObject[4];

    //posições e rotações
    Vector3 planosEscala;
    /// <summary>
    /// Scale for the LT and LTFalsa copies. It is set in Start from fixed numbers and does not use
    /// FATOR_DE_ESCALA.
    /// </summary>
    Vector3 planosEscalaLT;
    /// <summary>
    /// Applied to every PV copy after instantiation. PH copies get Euler(0, 90, 0) and LTFalsa
    /// copies Euler(90, 90, 90), both written inline instead.
    /// </summary>
    Quaternion pv_rotacao = Quaternion.Euler(90, 90, 0);
    Quaternion lt_rotacao = Quaternion.Euler(0, 90, 90);
    Vector3 ponto_acionado;
    int numeroTutorial = 10, estado;
    private Canvas[] tutoriais =  new Canvas[1];
    
    private const float VELOCIDADE = 1.0f;
    /// <summary>
    /// Multiplies the PH/PV width and height, and at 1 leaves them unchanged. Because distancia is
    /// derived from the width, raising it also spreads the four z columns apart.
    /// </summary>
    private const float FATOR_DE_ESCALA = 1;
    private Vector3 moscaInicial;

    // Start is called before the first frame update
    void Start()
    {
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        gerenciador = jogador.GetComponent(typeof(Gerenciador)) as Gerenciador;
        // Four values for this level are passed to the Gerenciador before the grid is built; their
        // meaning is defined by Gerenciador.
        gerenciador.SetVariaveisDaFase(7, 15, 7, 14);
        float largura, altura;

        // With FATOR_DE_ESCALA at 1, the width is 0.025 and the height 0.023222223. The width
        // fills the x and y of the scale and the height its z.
        largura = 0.025f * FATOR_DE_ESCALA;
        altura = 0.023222223f * FATOR_DE_ESCALA;

        // Must be assigned before Monta_Grid runs, because Monta_Grid derives its column spacing
        // from planosEscala.x. With the default zero vector, distancia would be 0 and every copy
        // would land at z = 0.
        planosEscala = new Vector3(largura, largura, altura); // plano horizontal/vertical
        planosEscalaLT = new Vector3(0.005f, 0.125f, 0.177f); // longitudinal

        jogador.CarregarJogador();
        // Runs last, after both components are resolved, since Monta_Grid ends by writing its
        // arrays into gerenciador.
        Monta_Grid();
    }

    // Update is called once per frame
    void Update()
    {
        // The only per-frame work of this component, delegated entirely to the Gerenciador.
        gerenciador.IsFaseIniciada();
    }

    /// <summary>
    /// Instantiates every grid object with identity rotation, then sets scale and rotation group by
    /// group in loops, and finally stores all four arrays in the Gerenciador. Each group is laid
    /// out over the same four z columns.
    /// </summary>
    private void Monta_Grid()
    {
        // distancia = 0.025 * 10 / 2 = 0.125, so the four columns sit at z = -0.375, -0.125, 0.125
        // and 0.375. That is 0.25 apart and centred on z = 0.
        float distancia = planosEscala.x * 10 / 2f;
        // With each += 0.2246, the four front rows of PH sit at x = 0.205, 0.4296, 0.6542 and
        // 0.8788.
        float deslocamentoPH = 0.205f;
        // --------------------------------------------------PH----------------------------------------------------------
        //---------------------------FRENTE--------------------------
        grid_ph[0] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[1] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[2] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[3] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia * 3), Quaternion.identity);

        deslocamentoPH += 0.2246f;

        grid_ph[4] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[5] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[6] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[7] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia * 3), Quaternion.identity);

        deslocamentoPH += 0.2246f;

        grid_ph[8] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[9] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[10] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[11] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia * 3), Quaternion.identity);

        deslocamentoPH += 0.2246f;

        grid_ph[12] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[13] = Instantiate(PH, new Vector3(deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[14] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[15] = Instantiate(PH, new Vector3(deslocamentoPH, 0, distancia * 3), Quaternion.identity);
        //---------------------------TRÁS----------------------------
        deslocamentoPH = 0.206f;
        // The back side restarts at 0.206 and steps by 0.22461, giving x = -0.206, -0.43061,
        // -0.65522 and -0.87983. The sign is applied inside the Vector3, so deslocamentoPH itself
        // stays positive.
        grid_ph[16] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[17] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[18] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[19] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia * 3), Quaternion.identity);

        deslocamentoPH += 0.22461f;

        grid_ph[20] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[21] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[22] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[23] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia * 3), Quaternion.identity);

        deslocamentoPH += 0.22461f;

        grid_ph[24] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[25] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[26] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[27] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia * 3), Quaternion.identity);

        deslocamentoPH += 0.22461f;

        grid_ph[28] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -(distancia * 3)), Quaternion.identity);
        grid_ph[29] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, -distancia), Quaternion.identity);
        grid_ph[30] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia), Quaternion.identity);
        grid_ph[31] = Instantiate(PH, new Vector3(-deslocamentoPH, 0, distancia * 3), Quaternion.identity);


        // Scale and rotation are applied after all copies exist, replacing the identity rotation
        // given to Instantiate. These copies have no parent, so localScale and localRotation act
        // in world space.
        for (int i = 0; i < grid_ph.Length; i++)
        {
            grid_ph[i].transform.localScale = planosEscala;
            grid_ph[i].transform.localRotation = Quaternion.Euler(0, 90, 0);
        }


        float deslocamentoPV = 0.205f;
        // --------------------------------------------------PV----------------------------------------------------------
        //---------------------------CIMA--------------------------
        grid_pv[0] = Instantiate(PV, new Vector3(0, deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        // PV mirrors PH on the y axis, with x fixed at 0 and the same four z columns. The upper
        // rows sit at y = 0.205, 0.4296, 0.6542 and 0.8788.
        grid_pv[1] = Instantiate(PV, new Vector3(0, deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[2] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[3] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia * 3), Quaternion.identity);

        deslocamentoPV += 0.2246f;

        grid_pv[4] = Instantiate(PV, new Vector3(0, deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[5] = Instantiate(PV, new Vector3(0, deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[6] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[7] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia * 3), Quaternion.identity);

        deslocamentoPV += 0.2246f;

        grid_pv[8] = Instantiate(PV, new Vector3(0, deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[9] = Instantiate(PV, new Vector3(0, deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[10] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[11] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia * 3), Quaternion.identity);

        deslocamentoPV += 0.2246f;

        grid_pv[12] = Instantiate(PV, new Vector3(0, deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[13] = Instantiate(PV, new Vector3(0, deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[14] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[15] = Instantiate(PV, new Vector3(0, deslocamentoPV, distancia * 3), Quaternion.identity);
        //---------------------------BAIXO---------------------------
        deslocamentoPV = 0.206f;
        // The lower rows restart at 0.206 and step by 0.2246, giving y = -0.206, -0.4306, -0.6552
        // and -0.8798.
        grid_pv[16] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[17] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[18] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[19] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia * 3), Quaternion.identity);

        deslocamentoPV += 0.2246f;

        grid_pv[20] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[21] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[22] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[23] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia * 3), Quaternion.identity);

        deslocamentoPV += 0.2246f;

        grid_pv[24] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[25] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[26] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[27] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia * 3), Quaternion.identity);

        deslocamentoPV += 0.2246f;

        grid_pv[28] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -(distancia * 3)), Quaternion.identity);
        grid_pv[29] = Instantiate(PV, new Vector3(0, -deslocamentoPV, -distancia), Quaternion.identity);
        grid_pv[30] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia), Quaternion.identity);
        grid_pv[31] = Instantiate(PV, new Vector3(0, -deslocamentoPV, distancia * 3), Quaternion.identity);


        for (int i = 0; i < grid_pv.Length; i++)
        {
            grid_pv[i].transform.localScale = planosEscala;
            grid_pv[i].transform.localRotation = pv_rotacao; 
        }


        //------------------------------------DESLOCAMENTO-----------------------------
        
       // grid_lt
        grid_lt[0] = Instantiate(LT, new Vector3(0, 0, -(distancia * 3)), Quaternion.identity);
        // LT copies sit on the z axis itself (x = y = 0), one in each column, between the PH rows
        // and the PV rows.
        grid_lt[1] = Instantiate(LT, new Vector3(0, 0, -distancia), Quaternion.identity);
        grid_lt[2] = Instantiate(LT, new Vector3(0, 0, distancia), Quaternion.identity);
        grid_lt[3] = Instantiate(LT, new Vector3(0, 0, distancia * 3), Quaternion.identity);

        for (int i = 0; i < grid_lt.Length; i++)
        {
            grid_lt[i].transform.localScale = planosEscalaLT;
            grid_lt[i].transform.localRotation = lt_rotacao;
        }

        /// grid_lt_falsa
        grid_lt_falsa[0] = Instantiate(LTFalsa, new Vector3(0, 0, -(distancia * 3)), Quaternion.identity);
        // LTFalsa copies take exactly the same four positions as the LT copies. They differ only
        // in rotation: Euler(90, 90, 90) here versus lt_rotacao for LT.
        grid_lt_falsa[1] = Instantiate(LTFalsa, new Vector3(0, 0, -distancia), Quaternion.identity);
        grid_lt_falsa[2] = Instantiate(LTFalsa, new Vector3(0, 0, distancia), Quaternion.identity);
        grid_lt_falsa[3] = Instantiate(LTFalsa, new Vector3(0, 0, distancia * 3), Quaternion.identity);

        for (int i = 0; i < grid_lt_falsa.Length; i++)
        {
            grid_lt_falsa[i].transform.localScale = planosEscalaLT;
            grid_lt_falsa[i].transform.localRotation = Quaternion.Euler(90, 90, 90);
        }

        // Arrays are reference types, so the Gerenciador and this component hold the same arrays
        // and the same instances. The hand-off happens only after every slot has been filled and
        // configured.
        gerenciador.grid_ph = grid_ph;
        gerenciador.grid_pv = grid_pv;
        gerenciador.grid_lt = grid_lt;
        gerenciador.grid_lt_falsa = grid_lt_falsa;
    }


}
