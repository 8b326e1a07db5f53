/*
 * Catches rays entering this receiver's trigger collider. On the first contact from each ray, it
 * records the hit on the owning element. Every entry is then forwarded to the element's
 * ReactToRay.
 */
using UnityEngine;

public class Receiver : ElementIO
{

    #region methods

    public void RayCollision(Emitter _oSourceEmitter)
    {
        eElemType eType = Father.Type;
        // The generic receiver sound is skipped for walls, triggers, alterators and targets.
        if(!Father.IsWall && 
          eType != eElemType.Trigger 
            && eType != eElemType.Alterator 
            && eType != eElemType.Target
            )
            GlobalVariables.audioManager.playRandomSound ("Receiver_0", 5, Father.LinkedSquare.audio);

        Father.ReactToRay(_oSourceEmitter);
    }
    
    public void OnTriggerEnter(Collider other)
    {
        LightSignal oLight = other.GetComponent<LightSignal>();
        
        if (oLight)
        {
            Emitter oEm = oLight.ParentEmitter;

            //check if it's the father (do not manage self lightsignal)
            if (oEm.Father == Father) // Check test
                return;

            // save the incoming ray!
            if (!Father.IncomingRays.Contains(oLight)) {
                // The hit and contact point are stored once per ray, but RayCollision below still
                // runs on every entry.
                Father.Hit = true;
                Father.HitPoints.Add(oLight.getContactPoint());
                Father.IncomingRays.Add(oLight);
            }

            oLight.HitElement = Father;

            // The ray is first marked as having hit this element, then the element reacts to the
            // emitter that sent it.
            RayCollision(oEm);
        }
    }
    #endregion
}
