/*
 * Serializable record of an attack number and three power values: an additive amount, a multiplier
 * and a random rate. Each is exposed through a read-only getter over its public serialized field.
 */
using UnityEngine;

namespace Rpg
{
    [System.Serializable]
    public class RpgWeaponBiattackParam
    {
        [SerializeField] public int _attackNo;
        [SerializeField] public int _powerAdditive;
        [SerializeField] public float _powerMultiply;
        [SerializeField] public float _powerRandomRate;

        public int attackNo { get { return _attackNo; } }
        public int powerAdditive { get { return _powerAdditive; } }
        public float powerMultiply { get { return _powerMultiply; } }
        public float powerRandomRate { get { return (_powerRandomRate); } }
    }
}
