/*
 * Entry parameter for the holding state, pairing attack parameters with a time, in the same shape
 * as the counter state's parameter.
 */
namespace Rpg {

///--------------------------------------------------------------------------------
///抑止状態移行パラメータ
public class RpgUnitStateHoldingParam
{
public RpgUnitStateAttackParam	attackParam;
public float					spAttackTime;
}
}
