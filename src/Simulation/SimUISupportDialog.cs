/*
 * Support dialog view that exposes its scroll view, open animation and close button.
 * BeginAcceptButtonPress resets result to 0, and Setup only calls release_.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUISupportDialog : MonoBehaviour
	{
		[SerializeField]SimUIScrollView _scrollView;
		[SerializeField]Animation _animeOpen;
		[SerializeField]SimUIButton _buttonClose;
		int result_;
		public int result{get{return result_;}}
		public Action onUpdate;
		public Animation animeOpen{get{return _animeOpen;}}
		public SimUIScrollView scrollView{get{ return _scrollView; }}
		public SimUIButton buttonClose{get{ return _buttonClose;}}

		public void Setup( SimJsonQuestMenu jsonData )
		{			
			release_();
		}

		public void BeginAcceptButtonPress()
		{
			result_ = 0;
		}
		public void EndAcceptButtonPress()
		{
			
		}
		protected void OnButtonPressOn(int buttonNo)
		{
			result_ = buttonNo;
		}


		void OnDestroy()
		{
			release_();
		}

		void release_()
		{
			
		}
		public void Update()
		{
			// Each frame runs whatever handler a caller has placed in onUpdate, if one is set.
			if( onUpdate != null ) onUpdate();
		}

		void OnUpdate()
		{
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				OnButtonPressOn(1);
			}
		}
	}
}
