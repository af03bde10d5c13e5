/*
 * Singleton that holds three particle GameObject references for shared access.
 */
using UnityEngine;

public class ParticlesHandler : GenericSingleton<ParticlesHandler> {

    public GameObject ParticleForBottles, ParticleForTargets, ParticlesForWinnig;

}
