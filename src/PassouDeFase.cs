/*
 * Shows the end-of-stage scene. Start finds and disables the camera named Camera Final de Fase.
 * PlayPassouDeFase moves it to (0, 0, -20), enables it and plays the Passou de Fase clip.
 */
using UnityEngine;

public class PassouDeFase : MonoBehaviour
{
    private Camera cameraFinalDeFase;
    private Animation animacaoFase;

    void Start()
    {
        cameraFinalDeFase = GameObject.Find("Camera Final de Fase").GetComponent<Camera>();
        cameraFinalDeFase.enabled = false;
        animacaoFase = gameObject.GetComponent<Animation>();
    }

    public void PlayPassouDeFase()
    {
        cameraFinalDeFase.transform.position = new Vector3(0f, 0f, -20f);
        cameraFinalDeFase.enabled = true;
        animacaoFase.Play("Passou de Fase");
    }
}
