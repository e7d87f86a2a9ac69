/*
 * Initializes the test units through the unit manager singleton in one step and then finishes. It
 * also holds a two-step routine that instantiates every Particle and GearBurst resource prefab at
 * the origin and logs the count; on the next step it destroys them all and clears the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Rpg
{
    public class RpgSeqInitialize : DRAROTEC.SysSequenceBase
    {
        /// <summary>
        /// Objects created by the particle routine: filled in its first step and emptied in its
        /// second.
        /// </summary>
        private List<GameObject> particles_ = new List<GameObject>();

        public RpgSeqInitialize() : base() { }
        protected override void OnDestroy() {
            base.OnDestroy();
        }
        #region SEQUENCE
        protected override void cmdEntry()
        {
            switch(phase) {
            case 0:
                SysSingletonBase<RpgUnitManager>.instance.testUnitInitialize_();
                phase++; break;
            case 1:
                Done();
                break;
            }
        }
        private void cmdPrePlayParticle()
        {
            switch(phase) {
            case 0: {
                    // Keeps the holders of the two particle types, then flattens their resources
                    // into one sequence of resource entries.
                    var particles = SysSingletonBase<RpgResourceManager>.instance.resourceHolders
                        .Where(p => p.type == RpgResourceType.Particle || p.type == RpgResourceType.GearBurst)
                        .SelectMany(p => p.resources, (p, q) => q);
                    foreach(var p in particles) {
                        particles_.Add(Instantiate(p.prefab, Vector3.zero, Quaternion.identity) as GameObject);
                    }
                    DRAROTEC.SysDebug.Log("Played Dummy Particles. num={0}", particles_.Count);
                    phase++;
                }
                break;
            case 1:
                foreach(var p in particles_) {
                    Destroy(p);
                }
                particles_.Clear();
                Done();
                break;
            }
        }
        #endregion
    }
}
