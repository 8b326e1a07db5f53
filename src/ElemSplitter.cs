/*
 * Splits each received ray into two copies with the same intensity and colour, launched from the
 * first two emitters, and registers only the first copy as crossing the linked square.
 */
using UnityEngine;

/// <summary>
/// Classe modélisant l'élément Diviseur
/// instanciable : true
/// </summary>
public class ElemSplitter : ElemBasics
{
    public override void initialize()
    {
        base.initialize();
    }

    public override void ReactToRay(Emitter _oSourceEmitter)
    {
        base.ReactToRay(_oSourceEmitter);

        LightSignal rs = _oSourceEmitter.AssociatedRay;
        int n = rs.Intensity;
        Color c = rs.RayColor;

        EmittersList[0].launchRay(n, c, _oSourceEmitter);
        EmittersList[1].launchRay(n, c, _oSourceEmitter);

        LinkedSquare.addRayCrossing(EmittersList[0].AssociatedRay);
    }
}
