/*
 * Shows only the cube object whose index matches the capsule color from
 * SimGachaUtil.GetCapsuleColor. A color outside the array's range hides every cube.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUIGachaCubeCapsule : MonoBehaviour
    {
        [SerializeField] private GameObject[] _goCubes;
    	public GameObject[] goCubes { get { return _goCubes;} }

        public void Setup(SimJsonGachaCapsuleData capsuleData) {
            int color = SimGachaUtil.GetCapsuleColor(capsuleData);
            for( int i = 0; i < goCubes.Length; ++i ) {
                goCubes[i].SetActive( i == color );
            }
        }

    }
} // namespace
