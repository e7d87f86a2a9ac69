/*
 * Who drives a unit: Operation is 1, AI is 2, and 0 is Invalid.
 */
namespace Rpg
{
    public enum RpgUnitOperationType
    {
        Invalid = 0,
        Operation,
        AI,
    };
}
