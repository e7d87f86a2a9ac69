/*
 * Holds one face-picker carousel cell: its two hunter models, indexed as male and female by
 * SimUIFaceChange, plus the 1-based face number and face data assigned by Setup.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIFaceHunterModel : MonoBehaviour
	{
		[SerializeField] private SimUIHunterModel[] _hunterModels;

        private int                 faceNo_ = -1;
        private SimJsonFaceData     faceData_;

        public SimUIHunterModel[]   hunterModels            { get { return _hunterModels; } }
        public int                  faceNo          { set { faceNo_ = value; } get { return faceNo_; } }
        public SimJsonFaceData      faceData        { set { faceData_ = value; } get { return faceData_; } }

    }
}
