using UnityEngine;

/// <summary>
/// Records incoming rays without making the element react; Father is assigned elsewhere because
/// there is no parent at first.
/// </summary>
public class ReceiverCage : ElementIO {
    public override void initialize() {
        // auto assignée car pas de parent au début (méthode override)
    }

    public void OnTriggerEnter(Collider other) {
        LightSignal oLight = other.GetComponent<LightSignal>();
        if (oLight) {
            Emitter oEm = oLight.ParentEmitter;
            
            //check if it's the father (do not manage self lightsignal)
            if(oEm.Father == Father) // Check test
                return;
            
            // save the incoming ray!
            if(!Father.IncomingRays.Contains(oLight)) {
                Father.IncomingRays.Add(oLight);
                // Zero is stored as the hit point so HitPoints stays the same length as
                // IncomingRays.
                Father.HitPoints.Add(Vector3.zero);
            }

            oLight.HitElement = Father;
        }
    }
}
