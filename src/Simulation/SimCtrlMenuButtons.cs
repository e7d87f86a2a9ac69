/*
 * Builds a bottom menu bar of six buttons from a prefab and turns presses on them into a
 * SimWindowInputResult that callers read through inputResult. cmdCreate loads and instantiates the
 * bar, reapplies the stored visibility and enable state, and subscribes to badge updates.
 * BeginAcceptButtonPress and EndAcceptButtonPress attach and detach the press handlers. Changing
 * which buttons are enabled reruns both the selection highlight and the badge refresh, since both
 * stay off on disabled buttons. The guild button instead starts a parallel command that fetches
 * guild data before choosing a window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimCtrlMenuButtons : SysCommandExecuter
	{
		/// <summary>
		/// The slide-in animation runs SPAN steps, moving the bar from a Y offset of FROM up to 0.
		/// </summary>
		const float		SPAN = 15;
		const float		FROM = -300;

		private	float		counter_;

		private	SysResourceRequest	resRequest_;
		private	GameObject	goResources_;
		private	SimUIMenuButtons menuButtons_;

		private	bool isDisplay_;
		private	bool isEnable_			= true;
		/// <summary>
		/// The setter ignores None, so once a button is selected the selection can only move to
		/// another button.
		/// </summary>
		private	SimMenuButtonSelect	select_ = SimMenuButtonSelect.None;

		/// <summary>
		/// Keeps the press handlers from being added twice, which would run each handler twice per
		/// press.
		/// </summary>
		private	bool	isAcceptTap_;
		/// <summary>
		/// Set by the press handlers and by cmdGuildMenu, and cleared by BeginAcceptButtonPress;
		/// null means no press has been handled since then.
		/// </summary>
		private	SimWindowInputResult	inputResult_;



		SimSeqHttpRequestGuildHome guildHome_;

		//-----

		public	bool	isDisplay
		{
			get { return isDisplay_; }
			set
			{
				isDisplay_ = value;

				if(goResources_ != null)
				{
					goResources_.SetActive(isDisplay_);
				}
			}
		}

		public	bool	isEnable
		{
			get { return isEnable_; }
			set
			{
				isEnable_ = value;

				if(menuButtons_ != null)
				{
					if(menuButtons_.buttonHome		!= null) menuButtons_.buttonHome.isEnable	= isEnable_;
					if(menuButtons_.buttonPvp		!= null) menuButtons_.buttonPvp.isEnable	= isEnable_;
					if(menuButtons_.buttonEquip		!= null) menuButtons_.buttonEquip.isEnable	= isEnable_;
					if(menuButtons_.buttonGuild		!= null) menuButtons_.buttonGuild.isEnable	= isEnable_;
					if(menuButtons_.buttonGacha		!= null) menuButtons_.buttonGacha.isEnable	= isEnable_;
					if(menuButtons_.buttonShop		!= null) menuButtons_.buttonShop.isEnable	= isEnable_;
				}

				updateDisplay_();
			}
		}

		public	void	BeginAcceptButtonPress()
		{
			// Cleared before the early returns, so a call discards an earlier result even when the
			// bar does not exist.
			inputResult_	= null;

			if(menuButtons_ == null)
			{
				return;
			}

			if(isAcceptTap_)
			{
				return;
			}

			if(menuButtons_.buttonHome		!= null) menuButtons_.buttonHome.onPressOn		+= OnPressHome;
			if(menuButtons_.buttonPvp		!= null) menuButtons_.buttonPvp.onPressOn		+= OnPressPvp;
			if(menuButtons_.buttonEquip		!= null) menuButtons_.buttonEquip.onPressOn		+= OnPressEquip;
			if(menuButtons_.buttonGuild		!= null) menuButtons_.buttonGuild.onPressOn		+= OnPressGuild;
			if(menuButtons_.buttonGacha		!= null) menuButtons_.buttonGacha.onPressOn		+= OnPressGacha;
			if(menuButtons_.buttonShop		!= null) menuButtons_.buttonShop.onPressOn		+= OnPressShop;

			isAcceptTap_ = true;
		}
		public	void	EndAcceptButtonPress()
		{
			if(menuButtons_ == null)
			{
				return;
			}

			if(!isAcceptTap_)
			{
				return;
			}

			if(menuButtons_.buttonHome		!= null) menuButtons_.buttonHome.onPressOn		-= OnPressHome;
			if(menuButtons_.buttonPvp		!= null) menuButtons_.buttonPvp.onPressOn		-= OnPressPvp;
			if(menuButtons_.buttonEquip		!= null) menuButtons_.buttonEquip.onPressOn		-= OnPressEquip;
			if(menuButtons_.buttonGuild		!= null) menuButtons_.buttonGuild.onPressOn		-= OnPressGuild;
			if(menuButtons_.buttonGacha		!= null) menuButtons_.buttonGacha.onPressOn		-= OnPressGacha;
			if(menuButtons_.buttonShop		!= null) menuButtons_.buttonShop.onPressOn		-= OnPressShop;

			isAcceptTap_ = false;
		}

		public	SimWindowInputResult		inputResult
		{
			get { return inputResult_; }
		}

		/// <summary>
		/// Sets the buttons directly without touching isEnable_, so a later isEnable assignment
		/// sets all six to one value again.
		/// </summary>
		public	void	HomeOtherNone()
		{
			if(menuButtons_ != null)
			{
				if(menuButtons_.buttonHome		!= null) menuButtons_.buttonHome.isEnable	= true;
				if(menuButtons_.buttonPvp		!= null) menuButtons_.buttonPvp.isEnable	= false;
				if(menuButtons_.buttonEquip		!= null) menuButtons_.buttonEquip.isEnable	= false;
				if(menuButtons_.buttonGuild		!= null) menuButtons_.buttonGuild.isEnable	= false;
				if(menuButtons_.buttonGacha		!= null) menuButtons_.buttonGacha.isEnable	= false;
				if(menuButtons_.buttonShop		!= null) menuButtons_.buttonShop.isEnable	= false;
			}

			updateDisplay_();
		}
		public	void	EquipOtherNone()
		{
			if(menuButtons_ != null)
			{
				if(menuButtons_.buttonHome		!= null) menuButtons_.buttonHome.isEnable	= false;
				if(menuButtons_.buttonPvp		!= null) menuButtons_.buttonPvp.isEnable	= false;
				if(menuButtons_.buttonEquip		!= null) menuButtons_.buttonEquip.isEnable	= true;
				if(menuButtons_.buttonGuild		!= null) menuButtons_.buttonGuild.isEnable	= false;
				if(menuButtons_.buttonGacha		!= null) menuButtons_.buttonGacha.isEnable	= false;
				if(menuButtons_.buttonShop		!= null) menuButtons_.buttonShop.isEnable	= false;
			}

			updateDisplay_();
		}

		public	SimMenuButtonSelect	select
		{
			get
			{
				return select_;
			}
			set
			{
				if(value == SimMenuButtonSelect.None)return;
				select_ = value;

				if(menuButtons_ == null)
				{
					return;
				}

		
				// A button is highlighted only when it is the selection and is enabled; selecting
				// Equip while the equip button is disabled leaves no button highlighted.
				menuButtons_.selectHome		= select_ == SimMenuButtonSelect.Home	&& menuButtons_.buttonHome.isEnable;
				menuButtons_.selectPvp		= select_ == SimMenuButtonSelect.Pvp	&& menuButtons_.buttonPvp.isEnable;
				menuButtons_.selectEquip	= select_ == SimMenuButtonSelect.Equip	&& menuButtons_.buttonEquip.isEnable;
				menuButtons_.selectGuild	= select_ == SimMenuButtonSelect.Guild	&& menuButtons_.buttonGuild.isEnable;
				menuButtons_.selectGacha	= select_ == SimMenuButtonSelect.Gacha	&& menuButtons_.buttonGacha.isEnable;
				menuButtons_.selectShop		= select_ == SimMenuButtonSelect.Shop	&& menuButtons_.buttonPvp.isEnable;
			}
		}

		private	void	updateDisplay_()
		{
			select = select_;

			OnBadgeData(SimParamManager.jsonBadgeData);		// ここで強制的にメニューボタンの更新をしてしまってる
		}

		public	Transform	GetTransform(SimMenuButtonSelect select)
		{
			switch(select)
			{
			case SimMenuButtonSelect.Home:		return menuButtons_.buttonHome.transform;
			case SimMenuButtonSelect.Pvp:		return menuButtons_.buttonPvp.transform;
			case SimMenuButtonSelect.Equip:		return menuButtons_.buttonEquip.transform;
			case SimMenuButtonSelect.Guild:		return menuButtons_.buttonGuild.transform;
			case SimMenuButtonSelect.Gacha:		return menuButtons_.buttonGacha.transform;
			case SimMenuButtonSelect.Shop:		return menuButtons_.buttonShop.transform;
			}

			return null;
		}

		public	void	cmdCreate()
		{

			switch(phase)
			{
			case 0:
				// An existing bar finishes the command at once, so repeated creates do not load a
				// second copy.
				if(menuButtons_ != null)
				{
					Done();
					break;
				}

				resRequest_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/Top/SimMenuButtons.prefab", SysResourceLoadType.Async);

				// Advancing to phase 1 makes later runs poll the request instead of starting
				// another load.
				phase++;
				break;
			case 1:
				if(!resRequest_.isDone)
				{
					break;
				}

				goResources_	= SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Bottom, resRequest_.prefab);
				menuButtons_	= goResources_.GetComponent<SimUIMenuButtons>();

				// Reapplies the stored values so isDisplay and isEnable assigned before the bar
				// existed take effect on it.
				isDisplay		= isDisplay_;
				isEnable		= isEnable_;

				// Subscribes for later changes and calls the handler once so the badges show the
				// current data immediately.
				SimParamManager.onBadgeData += OnBadgeData;
				OnBadgeData(SimParamManager.jsonBadgeData);

				Done();
				break;
			}
		}

		public	void	cmdDestroy()
		{
			release_();

			Done();
		}

		public	void	cmdAnimationIn()
		{
			var go = menuButtons_.inAnimation.gameObject;

			// Phase 0 shows the bar if hidden, resets the counter and falls through to the first
			// step in the same run. Each run adds 1 and sets Y to FROM*(SPAN-counter)/SPAN: the
			// first step gives -300*14/15 = -280, and the fifteenth gives 0 and finishes.
			switch(phase)
			{
			case 0:
				if(!isDisplay)
				{
					isDisplay = true;
				}

				counter_	= 0;
				goto case 1;
			case 1:
				phase = 1;

				counter_ = Mathf.Clamp(counter_ + 1, 0, SPAN);

				go.transform.SetLocalPositionY(FROM * (SPAN - counter_) / SPAN);

				if(counter_ >= SPAN)
				{
					Done();
				}
				break;
			}
		}

		private void	cmdGuildMenu()
		{
			switch(phase)
			{
			case 0:
				// Raises the raycast priority of the system layer while the request runs; the
				// matching pop is in phase 2, so every path through this command must reach it.
				SysUIPanelManager.PushRaycastPriority(SysUILayerId.System);
				guildHome_ = new SimSeqHttpRequestGuildHome();

				phase++;
				break;
			case 1:
				if(guildHome_ != null)
				{
					if(!guildHome_.request.isDone )
					{
						break;
					}

					// The stored guild home data is replaced only on success, else the previous
					// value stays; the guild recovery time is reset either way.
					if(guildHome_.isSuccess){
						SimParamManager.jsonGuildHome	= guildHome_.jsonResult;
					}
					SimRecoveryTimeManager.ResetGuild();
					guildHome_	= null;
				}
				phase++;
				break;
			case 2:
				// A guild id above 0 opens the guild home window, passing whether gvgStatus is 0;
				// null data or an id of 0 opens the guild info window. Both windows are told not
				// to request guild home again, since phase 1 already did.
				if (SimParamManager.jsonGuildHome != null && SimParamManager.jsonGuildHome.guild.id > 0)
				{
					inputResult_ = new SimWindowInputResult
					{
						changeType	= SimWindowChangeType.Top,
						nextWindow	= new SimGuildWindow(null, SimGuildWinodwType.Home, (SimParamManager.jsonBadgeData.gvgStatus == 0)) { dontRequestGuildHome = true},
						select		= SimMenuButtonSelect.Guild
					};
				}
				else
				{
					inputResult_ = new SimWindowInputResult
					{
						changeType	= SimWindowChangeType.Top,
						nextWindow	= new SimGuildInfoWindow(true)	{ dontRequestGuildHome = true },
						select		= SimMenuButtonSelect.Guild
					};
				}

				SysUIPanelManager.PopRaycastPriority(SysUILayerId.System);
				Done();
				break;
			}
		}

		//-----

		protected	override	void	OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		//-----

		private	void	release_()
		{
			if(goResources_ != null)
			{
				GameObject.Destroy(goResources_);
				goResources_ = null;
				menuButtons_ = null;
				// The press handlers were on the destroyed buttons, so the flag is cleared to let
				// BeginAcceptButtonPress subscribe again on a new bar.
				isAcceptTap_ = false;
			}

			// Unsubscribed whether or not the object is still there (a scene's teardown may
			// destroy it first).
			SimParamManager.onBadgeData -= OnBadgeData;

			if(resRequest_ != null)
			{
				resRequest_.UnloadAsset();
				resRequest_ = null;
			}
		}

		private	void	OnBadgeData(SimJsonBadgeData badgeData)
		{
			// Null badge data leaves the current badges unchanged. Each badge below is forced off
			// on a disabled button.
			if(badgeData == null) return;

			menuButtons_.markButtonHome		= (badgeData.eventQuest || badgeData.missionReward > 0)	&& menuButtons_.buttonHome.isEnable;
			menuButtons_.markButtonPvp		= badgeData.pvp									&& menuButtons_.buttonPvp.isEnable;
			menuButtons_.numberButtonEquip	= 0;
			// Outside a free gacha the number is fp divided by 200, for example 400 gives 2; with
			// a free gacha the number is 0 and the mark shows instead.
			menuButtons_.numberButtonGacha	= !badgeData.isFree && menuButtons_.buttonGacha.isEnable ? badgeData.fp / 200 : 0;
			menuButtons_.markButtonGacha	= badgeData.isFree												&& menuButtons_.buttonGacha.isEnable;
			menuButtons_.markButtonShop		= badgeData.shop												&& menuButtons_.buttonShop.isEnable;
			menuButtons_.markButtonGuild	= (badgeData.guildScout || badgeData.guildJoinRequest || badgeData.guildLodge)	&& menuButtons_.buttonGuild.isEnable;
			// The guild count adds both logs, for example 3 guild log entries and 2 gvg entries
			// give 5.
			menuButtons_.numberButtonGuild	= menuButtons_.buttonGuild.isEnable	? badgeData.guildLog + badgeData.gvgGuildLog : 0;

			menuButtons_.SetMarkButtonGvG(badgeData.gvgStatus, badgeData.gvgStartTime);
		}

		private	void	OnPressHome(int buttonNo)
		{
			// Each press handler replaces any earlier result, so the caller sees only the newest
			// one.
			inputResult_ = new SimWindowInputResult
			{
				changeType	= SimWindowChangeType.Top,
				nextWindow	= new SimHomeQuestWindow(null),
				select		= SimMenuButtonSelect.Home
			};
		}

		private	void	OnPressPvp(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType	= SimWindowChangeType.Top,
				nextWindow	= new SimPvpWindow(),
				select		= SimMenuButtonSelect.Pvp
			};
		}

		private	void	OnPressEquip(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType	= SimWindowChangeType.Top,
				nextWindow	= new SimEquipWindow(),
				select		= SimMenuButtonSelect.Equip
			};
		}

		private	void	OnPressGuild(int buttonNo)
		{
			// Runs as a parallel command; inputResult stays null until the guild request is done
			// and phase 2 sets it.
			SelfCommandParallel(cmdGuildMenu);
		}

		private	void	OnPressGacha(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType	= SimWindowChangeType.Top,
				nextWindow	= new SimGachaTopWindow(1),
				select		= SimMenuButtonSelect.Gacha
			};
		}

		private	void	OnPressShop(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType	= SimWindowChangeType.Top,
				nextWindow	= new SimShopWindow(false, false),
				select		= SimMenuButtonSelect.Shop
			};
		}
	}
}
