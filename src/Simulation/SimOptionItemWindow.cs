/*
 * Runs the item list window. OnInitialize starts an item-get HTTP request, and cmdCreate polls it,
 * starting a new request on failure and passing the JSON result to the view on success. cmdInput
 * registers the tab and cell callbacks. A tab press re-sorts the list and registers the callbacks
 * again. A cell press opens a detail panel, and the loop then waits in phases 100 to 102 for the
 * close button and the animations before starting over. Any other window input ends the command
 * with that result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// SimOptionItemWindow
	/// </summary>
	public class SimOptionItemWindow : SimWindowBase
	{
		// private variables.
		private SimOptionItemView view_ = null;
		private SimWindowInputResult inputResult_ = null;
		private int selectedTab_=0;
		private SimSeqHttpRequestItemGet requestItemGet_ = null;
		private bool openDetail_ = false;
		bool changeTab_ = false;

		/// <summary>
		/// OnInitialize.
		/// </summary>
		/// <returns></returns>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("option_item");

			requestItemGet_ = new SimSeqHttpRequestItemGet();

			view_ = new SimOptionItemView();

			return view_;
		}

		/// <summary>
		/// cmdCreate.
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			// wait for item request.
			case 0:
				if(requestItemGet_.request.isDone != true)
				{
					return;
				}

				if(requestItemGet_.isFail == true)
				{
					// A failed request is replaced by a new one while phase stays 0, so polling
					// continues on the new request.
					requestItemGet_ = new SimSeqHttpRequestItemGet();
				}
				else
				{
					WaitCommand(view_, view_.cmdCreate, requestItemGet_.jsonResult);

					requestItemGet_ = null;

					phase++;
				}
				break;

			case 1:
				Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow.
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10080);
			SelfCommand(base.cmdShow, args[0]);

			Done();
		}

		/// <summary>
		/// cmdInput.
		/// </summary>
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase = 0;

				inputResult_ = null;

				addCallback_();

				SimUIManager.BeginAcceptButtonPress();

				phase++;
				break;

			case 1:
				// A pending cell press is handled before a tab change or a window input.
				if(openDetail_ == true)
				{
					goto case 100;
				}

				// A tab press has rebuilt the cells, so the callbacks are removed and case 0 adds
				// them again with new button numbers.
				if(changeTab_ == true)
				{
					changeTab_ = false;
					removeCallback_();
					goto case 0;	// beginに戻る.
				}
				else
				{
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_ == null) { return; }
					}

					removeCallback_();

					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;

			// closeにて復帰.
			case 100:
				phase = 100;
				removeCallback_();

				SimUIManager.EndAcceptButtonPress();

				// The close handler is added only to the panel that is currently shown.
				if(view_.itemDetail.gameObject.activeSelf == true)
				{
					view_.itemDetail.okButton.onClick += OnClickClose;
				}
				if(view_.itemDetailRainbowGear.gameObject.activeSelf == true)
				{
					view_.itemDetailRainbowGear.okButton.onClick += OnClickClose;
				}

				phase++;
				break;

			case 101:
				// Phase 101 waits for the opening animation to end and for OnClickClose to clear
				// openDetail_.
				if(view_.itemDetail.gameObject.activeSelf == true &&
					view_.itemDetail.animOpen.IsAnimating() == true)
				{ }
				else if(view_.itemDetailRainbowGear.gameObject.activeSelf == true &&
					view_.itemDetailRainbowGear.animOpen.IsAnimating() == true)
				{ }
				else if(openDetail_ == false)
				{
					phase++;
				}
				break;

			case 102:
				// Phase 102 waits for the closing animation, then hides both panels, removes the
				// close handlers and restarts at case 0.
				if(view_.itemDetail.gameObject.activeSelf == true &&
					view_.itemDetail.animOpen.IsAnimating() == true)
				{ }
				else if(view_.itemDetailRainbowGear.gameObject.activeSelf == true &&
					view_.itemDetailRainbowGear.animOpen.IsAnimating() == true)
				{ }
				else
				{
					view_.itemDetail.gameObject.SetActive(false);
					view_.itemDetailRainbowGear.gameObject.SetActive(false);
					view_.itemDetail.okButton.onClick -= OnClickClose;
					view_.itemDetailRainbowGear.okButton.onClick -= OnClickClose;
					goto case 0;
				}
				break;
			}
		}

		/// <summary>
		/// cmdRelease.
		/// </summary>
		public override void cmdRelease()
		{
			Done();
		}

		/// <summary>
		/// Adds the callback.
		/// </summary>
		private void addCallback_()
		{
			// コールバックを追加.
			foreach(var button in view_.tabItem.tabButton)
			{
				button.button.onPressOn += OnPressTab;
			}
			// Each cell's buttonNo is its position in cellItem, which OnClickCell uses to index
			// back into the list.
			int buttonNo = 0;
			foreach(var button in view_.cellItem)
			{
				button.button.buttonNo=buttonNo++;
				button.button.onClick+=OnClickCell;
			}
		}
		
		/// <summary>
		/// Removes the callback.
		/// </summary>
		private void removeCallback_()
		{
			// コールバックを削除.
			foreach(var button in view_.tabItem.tabButton)
			{
				button.button.onPressOn -= OnPressTab;
			}
			foreach(var button in view_.cellItem)
			{
				button.button.onClick-=OnClickCell;
			}
		}
		
		/// <summary>
		/// タブが押された.
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnPressTab(int buttonNo)
		{
			switch(buttonNo)
			{
			// Tab buttons 0 to 4 map to tab values 1 to 5; any other number is ignored.
			case 0: selectedTab_ = 1; break;
			case 1: selectedTab_ = 2; break;
			case 2: selectedTab_ = 3; break;
			case 3: selectedTab_ = 4; break;
			case 4: selectedTab_ = 5; break;
			default: return;
			}

			view_.Sort(selectedTab_, true);
			if(view_.tabItem != null)
			{
				view_.tabItem.Setup(selectedTab_, true);
			}

			changeTab_ = true;
		}

		/// <summary>
		/// セルが押された.
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnClickCell(int buttonNo)
		{
			// The cell's listIndex points into the view's sorted list, which can differ from the
			// cell's position.
			int listIndex=view_.cellItem[buttonNo].listIndex;
			openDetail_=true;
			var data = view_.sortItemList[listIndex];
			// The item with id 10000002 uses the itemDetailRainbowGear panel; every other item
			// uses itemDetail.
			if(data.id == 10000002)
			{
				view_.itemDetailRainbowGear.Setup(data);
				view_.itemDetailRainbowGear.gameObject.SetActive(true);
				view_.itemDetailRainbowGear.animOpen.PlayForward();
			}
			else
			{
				view_.itemDetail.Setup(data);
				view_.itemDetail.gameObject.SetActive(true);
				view_.itemDetail.animOpen.PlayForward();
			}
		}

		/// <summary>
		/// Ons the click close.
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnClickClose(int buttonNo)
		{
			// Clearing openDetail_ lets cmdInput phase 101 move on once the animation stops.
			openDetail_=false;

			if(view_.itemDetail.gameObject.activeSelf == true)
			{
				view_.itemDetail.animOpen.PlayReverse();
			}
			if(view_.itemDetailRainbowGear.gameObject.activeSelf == true)
			{
				view_.itemDetailRainbowGear.animOpen.PlayReverse();
			}
		}
	}
}
