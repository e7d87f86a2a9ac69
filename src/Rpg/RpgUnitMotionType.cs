/*
 * Unit motions in bands: reactions count from Idle at 1, Attack01 to Attack09 are 101 to 109, and
 * Angry 200.
 */
namespace Rpg
{
    public enum RpgUnitMotionType
    {
        Invalid = 0,
        Idle,
        Damaged,
        Guard,
        Dodge,
        Reflect,
        Dead,
        GearBurst,
        Attack01 = 101,
        Attack02,
        Attack03,
        Attack04,
        Attack05,
        Attack06,
        Attack07,
        Attack08,
        Attack09,
        Angry = 200,
        Struggle,
    };
}
