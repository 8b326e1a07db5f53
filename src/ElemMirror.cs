using UnityEngine;

/// <summary>
/// Classe modélisant l'élément Miroir
/// instanciable : true
/// </summary>
public class ElemMirror : ElemBasics
{
    public bool DoubleFace { get; set; }

    public override void Start()
    {
        base.Start();
        // Set in Start after Type has been parsed, since Awake runs before the type is known.
        DoubleFace = Type == eElemType.MirrorDouble;
    }

    public override void initialize()
    {
        base.initialize();
    }

    public override void ReactToRay(Emitter _oSourceEmitter)
    {
        base.ReactToRay(_oSourceEmitter);
        Vector3 v = ComputeReflection(_oSourceEmitter);
        if (v != Vector3.zero)
        {
            Emitter oNewEmitter = (Emitter)Instantiate(Resources.Load("Prefabs/Emitter", typeof(Emitter)));
            oNewEmitter.transform.parent = transform;
            oNewEmitter.Father = this;

            oNewEmitter.transform.forward = v;
            // The new emitter starts at the hit point of this beam, pushed 1/256 unit outward so
            // the new beam does not hit this mirror again.
            oNewEmitter.transform.position = HitPoints[IncomingRays.IndexOf(_oSourceEmitter.AssociatedRay)] + v / 256f;
            EmittersList.Add(oNewEmitter);
            oNewEmitter.launchRay(_oSourceEmitter.AssociatedRay.Intensity, _oSourceEmitter.AssociatedRay.RayColor, _oSourceEmitter);
        }
    }

    /// <summary>
    /// Fonction de calcul de la direction de réfléxion du miroir simple ou double
    /// </summary>
    /// <param name="_oSourceEmitter">Sortie envoyant le rayon à réfléchir</param>
    /// <returns>Direction de la sortie du rayon en sortie du miroir</returns>
    private Vector3 ComputeReflection(Emitter _oSourceEmitter)
    {
        Vector3 v1 = _oSourceEmitter.transform.forward;
        Vector3 v2 = transform.forward;
        // A one-sided mirror reflects only beams that meet its front face, that is moving against
        // its forward vector.
        if (!DoubleFace && Vector3.Dot(v1, v2) > 0)
        { //Mode simple et rayon du mauvais coté
            return Vector3.zero;
        }
        Vector3 v3 = Vector3.Reflect(v1, v2);
        // A beam reflected straight back or straight through is dropped, so only turning
        // reflections create a new emitter.
        if (v3 != v1 && v3 != -v1)
        {
            return v3;
        }
        else return Vector3.zero;
    }
}
