// Working replacement for LeanTween (the tweening library), written from BarraDeTempo's calls:
// scaleY, setOnComplete and cancel. A tween moves localScale.y linearly on Time.deltaTime, ends
// exactly on its target and then calls its action. The engine stand-in advances tweens every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
    internal GameObject alvo;
    internal float de, para, duracao, decorrido;
    internal Action aoConcluir;

    public LTDescr setOnComplete(Action onComplete)
    {
        aoConcluir = onComplete;
        return this;
    }
}

public class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        var tween = new LTDescr { alvo = gameObject, de = gameObject.transform.localScale.y, para = to, duracao = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => ReferenceEquals(t.alvo, gameObject));

    public static void update()
    {
        foreach (var t in tweens.ToList())
        {
            if (!tweens.Contains(t)) continue;
            if (t.alvo == null)
            {
                tweens.Remove(t);
                continue;
            }
            t.decorrido += Time.deltaTime;
            bool fim = t.decorrido >= t.duracao;
            Vector3 escala = t.alvo.transform.localScale;
            escala.y = fim ? t.para : t.de + (t.para - t.de) * t.decorrido / t.duracao;
            t.alvo.transform.localScale = escala;
            if (!fim) continue;
            tweens.Remove(t);
            t.aoConcluir?.Invoke();
        }
    }
}
