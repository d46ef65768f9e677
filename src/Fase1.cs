/*
 * Runs level 1 as a scripted tutorial. Start registers the level with the Gerenciador on the
 * Jogador object, hides six tutorial canvases found by name and clears the saved gems. It then
 * builds a 2×2 grid of PH and PV planes and shares it with Gerenciador. While the phase runs,
 * Update shows the canvas for numeroTutorial and pauses play. FechaTutorial carries out that
 * step's action, hides the canvas and advances the counter, so steps run strictly in order 0 to 5.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Fase1 : MonoBehaviour {

	private Jogador jogador;
	private Gerenciador gerenciador;

	private GameObject[] grid_ph = new GameObject[4];
	private GameObject[] grid_pv = new GameObject[4];
	private Vector3 planos_escala = new Vector3(.05f, .05f, .05f);
    private Quaternion pv_rotacao = Quaternion.Euler(90, 90, 0);
	public GameObject PH;
	public GameObject PV;
	private Vector3 ponto_acionado = new Vector3();
	private int estado;
    private const float VELOCIDADE = 1;
    private const float FATOR_DE_ESCALA = 1;
	private int numeroTutorial;
	private Vector3 moscaInicial = new Vector3();
	/// <summary>
	/// Indexed by tutorial step, 0 to 5; FechaTutorial(i) hides tutoriais[i].
	/// </summary>
	private Canvas[] tutoriais = new Canvas[6];

	void Start () {
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        gerenciador = jogador.GetComponent(typeof(Gerenciador)) as Gerenciador;
        gerenciador.SetVariaveisDaFase (1, 7, 10f, 20);
        gerenciador.AtivarBtnInicio(false);

		// GameObject.Find only returns active objects, so these canvases must be active when the
		// scene starts; they are hidden right after.
		tutoriais[0] = GameObject.Find("Tutorial1") .GetComponent<Canvas> ();
		tutoriais[1] = GameObject.Find("Tutorial2") .GetComponent<Canvas> ();
		tutoriais[2] = GameObject.Find("Tutorial3") .GetComponent<Canvas> ();
		tutoriais[3] = GameObject.Find("Tutorial4") .GetComponent<Canvas> ();
		tutoriais[4] = GameObject.Find("Tutorial5") .GetComponent<Canvas> ();
		tutoriais[5] = GameObject.Find("Tutorial6") .GetComponent<Canvas> ();

		for(int i = 0; i < tutoriais.Length; i++) {
			tutoriais[i].gameObject.SetActive(false);
		}

		jogador.CarregarJogador();
		// Starting level 1 overwrites the collected gems with seven zeros and saves; loading first
		// keeps the other saved fields intact.
		jogador.joiasColetadas = new int[]{0, 0, 0, 0, 0, 0, 0};
		jogador.SalvarJogador();
		Monta_Grid ();
		// Combines X and Z of the first PH cell with Y of the first PV cell, giving (0.25, 0.25,
		// -0.25).
		moscaInicial = new Vector3(grid_ph[0].transform.position.x, grid_pv[0].transform.position.y, grid_ph[0].transform.position.z);
	}

	void Update() {
		if (gerenciador.IsFaseIniciada()) {
			// Steps 0 and 3 stay open until FechaTutorial is called from outside Update. Step 1
			// waits for the fly to be placed, steps 2 and 4 close themselves once the required
			// plane is clicked, and step 5 waits for the move to end. Paused state and activation
			// are set again every frame while a step is open.
			if (numeroTutorial == 0) {
				gerenciador.SetPause(true);
				tutoriais[0].gameObject.SetActive(true);
			} else if (numeroTutorial == 1) {
				if (gerenciador.IsMoscaPosicionada()) {
					gerenciador.SetPause(true);
					tutoriais[1].gameObject.SetActive(true);
				}
			} else if (numeroTutorial == 2) {
				gerenciador.SetPause(true);
				tutoriais[2].gameObject.SetActive(true);
				// true selects the horizontal plane check, and false in step 4 the vertical one.
				if (gerenciador.IsPlanoClicado(grid_ph[0], true)) {
					FechaTutorial(2);
				}
			} else if (numeroTutorial == 3) {
				gerenciador.SetPause(true);
				tutoriais[3].gameObject.SetActive(true);
			} else if (numeroTutorial == 4) {
				gerenciador.SetPause(true);
				tutoriais[4].gameObject.SetActive(true);
				if (gerenciador.IsPlanoClicado(grid_pv[0], false)) {
					FechaTutorial(4);
				}
			} else if (numeroTutorial == 5) {
				if (gerenciador.IsFinalDaJogada()) {
					gerenciador.SetPause(true);
					tutoriais[5].gameObject.SetActive(true);
				}
			}
		}	
	}

	/// <summary>
	/// The caller passes the current step; the counter is incremented regardless of i, and an i
	/// outside 0 to 5 throws on the array access. Once the counter reaches 6, Update shows nothing
	/// more.
	/// </summary>
	public void FechaTutorial(int i) {
		if (i == 0) {
			gerenciador.SetPause(false);
			gerenciador.SetDestinoDaMosca(moscaInicial);
			// Restricts the allowed clicks to the first PH and PV cells, the ones steps 2 and 4
			// wait for.
			gerenciador.SetCliqueObrigatorio(grid_ph[0], grid_pv[0]);

		} else if (i == 1) {
			// SendMessage requires a receiver for DestacarArea on the plane object; without one
			// Unity logs an error.
			grid_ph[0].SendMessage("DestacarArea");

		} else if (i == 2) {
			gerenciador.SetPause(false);			
			gerenciador.Projecao_Clicada(moscaInicial, "PH");
		} else if (i == 3) {			
			grid_pv[0].SendMessage("DestacarArea");
		} else if (i == 4) {
			gerenciador.SetPause(false);			
			gerenciador.Projecao_Clicada(moscaInicial, "PV");
		} else if (i == 5) {
			gerenciador.SetPause(false);			
			// The last step sends the fly to the origin.
			gerenciador.SetDestinoDaMosca(Vector3.zero);
		}

		tutoriais[i].gameObject.SetActive(false);
		numeroTutorial++;
	}

	/// <summary>
	/// PH cells sit at y 0 with x 0.25 or 0.75 and z ±0.25. PV cells sit at x 0 with y 0.25 or
	/// 0.75, rotated by (90, 90, 0). All are scaled to 0.05, and Gerenciador receives these same
	/// arrays.
	/// </summary>
	private void Monta_Grid()  {
		grid_ph[0] = Instantiate(PH, new Vector3(0.25f, 0, -0.25f), Quaternion.identity);
		grid_ph[1] = Instantiate(PH, new Vector3(0.25f, 0, 0.25f), Quaternion.identity);

		grid_ph[2] = Instantiate(PH, new Vector3(0.75f, 0, -0.25f), Quaternion.identity);
		grid_ph[3] = Instantiate(PH, new Vector3(0.75f, 0, 0.25f), Quaternion.identity);

		grid_ph[0].transform.localScale = planos_escala;
		grid_ph[1].transform.localScale = planos_escala;
		grid_ph[2].transform.localScale = planos_escala;
		grid_ph[3].transform.localScale = planos_escala;

		grid_pv[0] = Instantiate(PV, new Vector3(0f, 0.25f, -0.25f), Quaternion.identity);
		grid_pv[1] = Instantiate(PV, new Vector3(0f, 0.25f, 0.25f), Quaternion.identity);

		grid_pv[2] = Instantiate(PV, new Vector3(0f, 0.75f, -0.25f), Quaternion.identity);
		grid_pv[3] = Instantiate(PV, new Vector3(0f, 0.75f, 0.25f), Quaternion.identity);

		grid_pv[0].transform.localScale = planos_escala;
		grid_pv[1].transform.localScale = planos_escala;
		grid_pv[2].transform.localScale = planos_escala;
		grid_pv[3].transform.localScale = planos_escala;

		grid_pv[0].transform.localRotation = pv_rotacao;
		grid_pv[1].transform.localRotation = pv_rotacao;
		grid_pv[2].transform.localRotation = pv_rotacao;
		grid_pv[3].transform.localRotation = pv_rotacao;

		gerenciador.grid_ph = grid_ph;
		gerenciador.grid_pv = grid_pv;
	}

    private void PosicionarBotoes() {
        var cameraRect = gerenciador.GetCameraSuperiorRect();
        Vector3 tempVector;

        // Example: a 1080 high rect gives metade = 540 and no offset; 900 gives metade = 450 and an
        // offset of 90.
        var metade = cameraRect.height / 2;
        var deslocamento = 0.0f;
        if (cameraRect.height != 540) {
            deslocamento = 540 - metade;
        }        
        
        // Takes the buttons of the two click tutorials, steps 2 and 4; only the first button of
        // each is moved.
        var btnProj1 = tutoriais[2].GetComponentsInChildren<Button>();
        var btnProj2 = tutoriais[4].GetComponentsInChildren<Button>();

        Component[] btns;
        btns = btnProj1;

        if (deslocamento != 0) {
            var tempRect = btns[0].GetComponent<RectTransform>().rect;
            tempRect.width = metade;
            tempRect.height = metade;
        }

        tempVector = btns[0].transform.position;
        // Places the button at the camera rect's x plus the offset; for example, x = 0 and height
        // 900 give 90.
        tempVector.x = cameraRect.x + deslocamento;
        btns[0].transform.position = tempVector;

        btns = btnProj2;
        if (deslocamento != 0) {
            var tempRect = btns[0].GetComponent<RectTransform>().rect;
            tempRect.width = metade;
            tempRect.height = metade;
        }
        tempVector = btns[0].transform.position;
        tempVector.x = cameraRect.x + deslocamento;
        btns[0].transform.position = tempVector;
    }
}
