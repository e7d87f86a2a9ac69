/*
 * Base cell for SimUIScrollView, holding the cell's size, an inactive flag and its list index.
 * OnWrapSetup records a new index, raises onWrapSetup, then calls the overridable WrapSetup.
 */
using UnityEngine;
using System;

namespace Simulation
{
	public class SimUICell : MonoBehaviour
	{
		[SerializeField]
		float _width;
		[SerializeField]
		float _height;
		[SerializeField]
		bool _disactive;
		int listIndex_;

		public event Action<int,int> onWrapSetup;

		public float width { get { return _width; } set { _width = value; } }
		public float height { get { return _height; } set { _height = value; } }
		public bool disactive { get { return _disactive; } set { _disactive = value; } }
		public int listIndex { get { return listIndex_; } set { listIndex_ = value; } }

		/// <summary>
		/// Empty hook for subclasses, called after the event subscribers.
		/// </summary>
		public virtual void WrapSetup( int cellNo, int listIndex ) { }

		public void OnWrapSetup( int cellNo, int listIndex )
		{
			// Stored before the handlers run, so they already see the new listIndex.
			listIndex_ = listIndex;
			if ( onWrapSetup != null ) { onWrapSetup( cellNo, listIndex ); }
			WrapSetup( cellNo, listIndex );
		}
	}
}
