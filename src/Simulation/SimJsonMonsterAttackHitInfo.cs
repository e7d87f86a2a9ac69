/*
 * Plain record of eight integer fields for one monster attack hit, read and written by its
 * serializer.
 */
namespace Simulation
{
    public class SimJsonMonsterAttackHitInfo
    {
        public int frame;
        public int rate;
        public int guard;
        public int shrinkRate;
        public int downRate;
        public int affectRef;
        public int affectTarget;
        public int attribute;
    }
}
