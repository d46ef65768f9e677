using UnityEngine;

/// <summary>
/// Classe para exibicao da ajuda e fluxo complexo da fase 1.
/// </summary>
public class Ajuda : MonoBehaviour
{
   //Grid representando os planos
   private GameObject[] grid_ph = new GameObject[4];
   private GameObject[] grid_pv = new GameObject[4];

   //Escala e rotação dos planos projeção PH
   private Vector3 planos_escala = new Vector3(0.05f, 0.05f, 0.05f);
   private Quaternion pv_rotacao = Quaternion.Euler(90, 90, 0);

   //Frentes de tutoriais
   private Canvas[] tutoriais = new Canvas[9];

   private Jogador jogador;
   private Gerenciador gerenciador;

   //Projeções no espaço virtual
   public GameObject PH;
   public GameObject PV;

   //Ponto que sofreu processo de projeção
   private Vector3 ponto_acionado;

   //Estado do script
   private int estado;

   //Constantes dos objetos
   private const float VELOCIDADE = 1.0f;
   private const float FATOR_DE_ESCALA = 1.0f;

   //Auxilia na navegacao entre os tutoriais
   private int numeroTutorial;
   private Vector3 moscaInicial;

   void Start()
   {
      jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
      gerenciador = (Gerenciador)jogador.GetComponent(typeof(Gerenciador));
      gerenciador.SetVariaveisDaFase(0, 5, 10.0f, 20);
      gerenciador.AtivarBtnInicio(false);

      tutoriais[0] = GameObject.Find("Tutorial1").GetComponent<Canvas>();
      tutoriais[1] = GameObject.Find("Tutorial2").GetComponent<Canvas>();
      tutoriais[2] = GameObject.Find("Tutorial3").GetComponent<Canvas>();
      tutoriais[3] = GameObject.Find("Tutorial4").GetComponent<Canvas>();
      tutoriais[4] = GameObject.Find("Tutorial5").GetComponent<Canvas>();
      tutoriais[5] = GameObject.Find("Tutorial6").GetComponent<Canvas>();
      tutoriais[6] = GameObject.Find("Tutorial7").GetComponent<Canvas>();
      tutoriais[7] = GameObject.Find("Tutorial8").GetComponent<Canvas>();
      tutoriais[8] = GameObject.Find("Tutorial9").GetComponent<Canvas>();

      //Desativa todos os tutoriais
      for (int i = 0; i < tutoriais.Length; i++)
      {
         tutoriais[i].gameObject.SetActive(false);
      }

      //Correção do bug de pontuação do tutorial
      jogador.CarregarJogador();
      jogador.joiasColetadas = new int[7];
      jogador.frogoCor = 0;
      jogador.SalvarJogador();

      Monta_Grid();

      // The fly's start point takes x and z from grid_ph[0] and y from grid_pv[0], so with the
      // positions set in Monta_Grid it is (0.25, 0.25, -0.25). It can only be computed after
      // Monta_Grid has filled both arrays.
      moscaInicial = new Vector3(grid_ph[0].transform.position.x, grid_pv[0].transform.position.y, grid_ph[0].transform.position.z);
   }

   void Update()
   {
      // Every frame while the stage runs, the current screen is shown again with play paused. The
      // step changes only when FechaTutorial raises numeroTutorial.
      if (gerenciador.IsFaseIniciada())
      {
         //Primeiro tutorial
         if (numeroTutorial == 0)
         {
            gerenciador.SetPause(true);
            tutoriais[0].gameObject.SetActive(true);
         }

         //Segundo tutorial
         else if (numeroTutorial == 1)
         {
            gerenciador.SetPause(true);
            tutoriais[1].gameObject.SetActive(true);
         }

         //Terceiro tutorial
         else if (numeroTutorial == 2)
         {
            gerenciador.SetPause(true);
            tutoriais[2].gameObject.SetActive(true);
         }

         //Quarto tutorial
         else if (numeroTutorial == 3 && gerenciador.IsMoscaPosicionada())
         {
            gerenciador.SetPause(true);
            tutoriais[3].gameObject.SetActive(true);
         }

         //Quinto tutorial
         else if (numeroTutorial == 4)
         {
            gerenciador.SetPause(true);

            tutoriais[4].gameObject.SetActive(true);

            // This screen closes itself once the highlighted PH plane is clicked. The close
            // unpauses play and sends the fly back from that plane.
            if (gerenciador.IsPlanoClicado(grid_ph[0], true))
            {
               FechaTutorial(4);
            }
         }

         //Sexto tutorial
         else if (numeroTutorial == 5)
         {
            gerenciador.SetPause(true);
            tutoriais[5].gameObject.SetActive(true);
         }

         //Setimo tutorial
         else if (numeroTutorial == 6)
         {
            gerenciador.SetPause(true);

            tutoriais[6].gameObject.SetActive(true);

            if (gerenciador.IsPlanoClicado(grid_pv[0], false))
            {
               FechaTutorial(6);
            }
         }

         //Oitavo tutorial
         else if (numeroTutorial == 7 && gerenciador.IsFinalDaJogada())
         {
            gerenciador.SetPause(true);
            tutoriais[7].gameObject.SetActive(true);
         }

         //Nona tutorial
         else if (gerenciador.GetJoiasCapturadas() == 5)
         {
            gerenciador.SetPause(true);
            tutoriais[8].gameObject.SetActive(true);
         }
      }
   }

   /// <summary>
   /// The i argument is the index of the screen being closed, 0 to 8. Only steps 2 to 8 act on the
   /// game before the screen is hidden.
   /// </summary>
   public void FechaTutorial(int i)
   {
      Debug.Log("numeroTutorial: " + numeroTutorial);

      if (i == 2)
      {
         /**
          * Passando a mosca para o destino onde o usuario devera 
          * realizar o movimento manual com as projeções.
          */
         gerenciador.SetPause(false);
         gerenciador.SetDestinoDaMosca(moscaInicial);

         /**
          * Por padrão a mosca realiza os movimentos finais quando 
          * clica fora do campo de visão das projeções. No tutorial
          * e necessario clicar em uma das projeções e completar os
          * movimentos a partir dela.
          */
         gerenciador.SetCliqueObrigatorio(grid_ph[0], grid_pv[0]);
      }

      else if (i == 3)
      {
         // SendMessage needs a component on that object with a DestacarArea method, and Unity logs
         // an error if none has one.
         grid_ph[0].SendMessage("DestacarArea");
      }

      else if (i == 4)
      {
         gerenciador.SetPause(false);

         /**
          * Assim que o usuario clica no plano PH destacado
          * a mosca e movida de volta para sua posicao original.
          */
         gerenciador.Projecao_Clicada(moscaInicial, "PH");
      }

      else if (i == 5)
      {
         grid_pv[0].SendMessage("DestacarArea");
      }

      else if (i == 6)
      {
         gerenciador.SetPause(false);

         /**
          * Assim que o usuario clica no plano PV destacado
          * a mosca e movida de volta para sua posicao original.
          */
         gerenciador.Projecao_Clicada(moscaInicial, "PV");
      }

      else if (i == 7)
      {
         gerenciador.SetPause(false);

         /**
          * A posicao de destino volta para a opcao padrao na qual
          * as projeções representam um campo de visao.
          */
         gerenciador.SetDestinoDaMosca(Vector3.zero);
      }

      else if (i == 8)
      {
         gerenciador.TutorialFinalizado();
      }

      tutoriais[i].gameObject.SetActive(false);

      // The counter stops advancing at 8, the last index of tutoriais.
      if(i <= 7)
      {
         numeroTutorial++;
      }
   }

   private void Monta_Grid()
   {
      // PH planes lie on y = 0 at x 0.25 or 0.75 and z ±0.25. PV planes below lie on x = 0 at y
      // 0.25 or 0.75 with the same z values.
      grid_ph[0] = Instantiate(PH, new Vector3(0.25f, 0.00f, -0.25f), Quaternion.identity);
      grid_ph[1] = Instantiate(PH, new Vector3(0.25f, 0.00f, 0.25f), Quaternion.identity);
      grid_ph[2] = Instantiate(PH, new Vector3(0.75f, 0.00f, -0.25f), Quaternion.identity);
      grid_ph[3] = Instantiate(PH, new Vector3(0.75f, 0.00f, 0.25f), Quaternion.identity);
      grid_ph[0].transform.localScale = planos_escala;
      grid_ph[1].transform.localScale = planos_escala;
      grid_ph[2].transform.localScale = planos_escala;
      grid_ph[3].transform.localScale = planos_escala;

      grid_pv[0] = Instantiate(PV, new Vector3(0.00f, 0.25f, -0.25f), Quaternion.identity);
      grid_pv[1] = Instantiate(PV, new Vector3(0.00f, 0.25f, 0.25f), Quaternion.identity);
      grid_pv[2] = Instantiate(PV, new Vector3(0.00f, 0.75f, -0.25f), Quaternion.identity);
      grid_pv[3] = Instantiate(PV, new Vector3(0.00f, 0.75f, 0.25f), Quaternion.identity);
      grid_pv[0].transform.localScale = planos_escala;
      grid_pv[1].transform.localScale = planos_escala;
      grid_pv[2].transform.localScale = planos_escala;
      grid_pv[3].transform.localScale = planos_escala;
      // The (90, 90, 0) rotation turns each PV plane to stand in the x = 0 plane.
      grid_pv[0].transform.localRotation = pv_rotacao;
      grid_pv[1].transform.localRotation = pv_rotacao;
      grid_pv[2].transform.localRotation = pv_rotacao;
      grid_pv[3].transform.localRotation = pv_rotacao;

      // The manager receives these same arrays, so both scripts refer to the same plane objects.
      gerenciador.grid_ph = grid_ph;
      gerenciador.grid_pv = grid_pv;
   }

   public void menu()
   {
      // Play is unpaused before leaving, because every tutorial screen pauses it.
      gerenciador.SetPause(false);
      gerenciador.menu();
   }
}
