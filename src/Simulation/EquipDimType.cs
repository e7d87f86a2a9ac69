/*
 * Equip dimension kinds run 0 to 3, so Num at 4 equals their count.
 */
namespace Simulation
{
    enum EquipDimType
    {
        Equip_Favorite

      , LevelMax_LimitMax

      , AwakeMax

      , Tutorial

      , Num
    }
}
