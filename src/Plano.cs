/*
 * Makes a tagged projection plane clickable and highlightable. The tag (PH, PV, LT or LT Falsa)
 * picks which sprite pair is used and which camera viewport a click must fall in. A click is
 * passed to the Gerenciador on the Jogador object only after three checks: a fly is placed, any
 * required plane for the current step is respected, and the plane's tag fits that step. Accepted
 * clicks also advance the Gerenciador's list of required clicks.
 */
using UnityEngine;

public class Plano : MonoBehaviour 
{
    public Sprite PH_Normal;
    public Sprite PH_Destaque;
    public Sprite PV_Normal;
    public Sprite PV_Destaque;
    public Sprite LT_Normal;
    public Sprite LT_Destaque;

    private GameObject jogador;
    private Gerenciador gerenciador;

    /// <summary>
    /// Copied once in Start, so later changes to the camera viewports are not seen here.
    /// </summary>
    private Rect rectCameraSuperior;
    private Rect rectCameraFrontal;

    void Start()
    {
        jogador = GameObject.Find("Jogador");
        gerenciador = (Gerenciador)jogador.GetComponent(typeof(Gerenciador));
        rectCameraSuperior = gerenciador.GetCameraSuperiorRect();
        rectCameraFrontal = gerenciador.GetCameraFrontalRect();
    }

    void Update()
    {
    }

    public void LimparClique()
    {
        // Any tag other than PH or PV, including LT Falsa, uses the LT sprites.
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = (gameObject.tag == "PH" ? PH_Normal :
                                                                        (gameObject.tag == "PV" ? PV_Normal :
                                                                            LT_Normal));
    }

    public void DestacarArea()
    {
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = (gameObject.tag == "PH" ? PH_Destaque :
                                                                        (gameObject.tag == "PV" ? PV_Destaque :
                                                                            LT_Destaque));
    }

    void OnMouseDown()
    {
        GameObject[] cliqueObrigatorio = gerenciador.GetCliqueObrigatorio();
        // False means the first, horizontal step is pending and cliqueObrigatorio[0] applies; true
        // means the second step, where cliqueObrigatorio[1] applies.
        bool isClicarHorizontal = gerenciador.IsProjecaoHorizontalClicada();

        if (gerenciador.IsMoscaPosicionada())
        {
            // While paused, only the required plane for the current step gets through; when not
            // paused, every plane passes this gate.
            if (
                !gerenciador.IsJogoPausado() || (
                    gerenciador.IsJogoPausado() &&
                    (
                        (
                            isClicarHorizontal == false &&
                            cliqueObrigatorio[0] != null &&
                            cliqueObrigatorio[0] == gameObject
                        ) || (
                            gerenciador.IsJogoPausado() &&
                            isClicarHorizontal &&
                            cliqueObrigatorio[1] != null &&
                            cliqueObrigatorio[1] == gameObject
                        )
                    )
                )
            )
            {
                // PH and LT clicks must land in the upper camera's rectangle, and PV and LT Falsa
                // clicks in the front camera's, both in screen pixels.
                if (
                        (
                            gameObject.tag == "PH"
                            && rectCameraSuperior.Contains(Input.mousePosition)
                        )
                        ||
                        (
                            gameObject.tag == "PV"
                            && rectCameraFrontal.Contains(Input.mousePosition)
                        )
                        ||
                        (
                            (
                                gameObject.tag == "LT"
                                && rectCameraSuperior.Contains(Input.mousePosition)
                            ) || (
                                gameObject.tag == "LT Falsa"
                                && rectCameraFrontal.Contains(Input.mousePosition)
                            )
                        )
                    )
                {
                    // Accepts the required plane or, when none is required, a plane whose tag fits
                    // the step: PH or LT first, then PV or LT Falsa. Example: unpaused, nothing
                    // required, first step pending, a click on a PV plane inside the front view
                    // passes both earlier checks but fails here.
                    if (
                            (
                                isClicarHorizontal == false &&
                                cliqueObrigatorio[0] != null &&
                                cliqueObrigatorio[0] == gameObject
                            ) || (
                                isClicarHorizontal &&
                                cliqueObrigatorio[1] != null &&
                                cliqueObrigatorio[1] == gameObject
                            ) || (
                                isClicarHorizontal == false &&
                                cliqueObrigatorio[0] == null &&
                                (
                                    gameObject.tag == "PH" ||
                                    gameObject.tag == "LT"
                                )
                            ) || (
                                isClicarHorizontal &&
                                cliqueObrigatorio[1] == null &&
                                (
                                    gameObject.tag == "PV" ||
                                    gameObject.tag == "LT Falsa"
                                )
                            )
                        )
                    {
                        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite =
                                    (gameObject.tag == "PH" ? PH_Destaque :
                                        (
                                            gameObject.tag == "PV" ? PV_Destaque : LT_Destaque
                                        )
                                    );

                        // The boolean passed is true only for a PH plane.
                        gerenciador.SetPlanoClicado(gameObject, (gameObject.tag == "PH"));

                        gerenciador.Projecao_Clicada(gameObject.transform.position, gameObject.tag);
                        // Clears the first required click but keeps the second; once the second is
                        // made, both are cleared.
                        if (isClicarHorizontal == false && cliqueObrigatorio[0] != null)
                        {
                            gerenciador.SetCliqueObrigatorio(null, cliqueObrigatorio[1]);
                        }
                        if (isClicarHorizontal && cliqueObrigatorio[1] != null)
                        {
                            gerenciador.SetCliqueObrigatorio(null, null);
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerEnter(Collider objeto)
    {
        // Removes objects tagged Projetante that enter this plane's trigger.
        if (objeto.gameObject.tag == "Projetante")
        {
            Destroy(objeto.gameObject);
        }
    }

}
