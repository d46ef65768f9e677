/*
 * Scales UI elements from zero up to a target along a squared curve lasting one second of fixed
 * time, for the MonoBehaviour given to it. EscalarRoutine resets the start time and runs the Image
 * coroutine on that owner. The GameObject overload advances one step per call, so its caller must
 * call it every frame. Both overloads share the start time and progress fields, so two animations
 * running at once read the same timing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TransformHelper
{
    public class EscalaHelper
    {
        private MonoBehaviour mono;

        private float tempoInicioEstado;
        private float tempoDecorrido;
        private float percentualTempo;

        private float escala;
        private Image elementoImage;
        private GameObject elementoGameObject;

        /// <summary>
        /// Setting the start time here lets the GameObject overload measure from construction.
        /// </summary>
        public EscalaHelper(MonoBehaviour mono)
        {
            this.mono = mono;
            tempoInicioEstado = Time.fixedTime;
        }

        public void EscalarRoutine(Image elemento, float escala)
        {
            tempoInicioEstado = Time.fixedTime;
            mono.StartCoroutine(EscalarElemento(elemento, escala));
        }

        /// <summary>
        /// Each call computes one frame with a target of 1. Once t reaches 1 the start time resets,
        /// so further calls restart the curve from zero.
        /// </summary>
        public void EscalarElemento(GameObject elemento, float escala)
        {
            tempoDecorrido = Time.fixedTime - tempoInicioEstado;
            percentualTempo = tempoDecorrido / 1; //tamanho da curva 
            Debug.Log("tempoDecorrido: " + tempoDecorrido + " - " + percentualTempo);

            elemento.transform.localScale = new Vector3((-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), (-1 + (1 * (1 + Mathf.Pow(percentualTempo, 2)))), 0);

            if (percentualTempo >= 1)
            {
                tempoInicioEstado = Time.fixedTime;
                Debug.Log("EscalarElemento: " + elemento + " - " + escala);
            }
        }

        IEnumerator EscalarElemento(Image elemento, float escala)
        {
            // Um passo por quadro ate a curva chegar ao fim
            do
            {
                tempoDecorrido = Time.fixedTime - tempoInicioEstado;
                // Clamping to 1 makes the final scale exactly escala.
                percentualTempo = Mathf.Min(tempoDecorrido / 1, 1); //tamanho da curva 
                Debug.Log("tempoDecorridoImage: " + tempoDecorrido + " - " + percentualTempo);

                // Simplifies to escala times t squared, for example escala 2 at t = 0.5 gives 0.5.
                elemento.transform.localScale = new Vector3((-escala + (escala * (1 + Mathf.Pow(percentualTempo, 2)))), (-escala + (escala * (1 + Mathf.Pow(percentualTempo, 2)))), 0);

                if (percentualTempo >= 1)
                {
                    tempoInicioEstado = Time.fixedTime;
                    Debug.Log("EscalarElemento: " + elemento + " - " + escala);
                }
                // Waits one frame between steps.
                yield return null;
            } while (percentualTempo < 1);
            // After the curve ends, the coroutine stays alive three more seconds.
            yield return new WaitForSeconds(3);
        }

    }
}
