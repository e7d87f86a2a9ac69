/*
 * Runs the quest map window: it fetches the quest list, picks a world, builds its own view and the
 * shared map, then plays a start sequence before it accepts taps, swipes and buttons. Each cmd
 * method is a state machine keyed on phase. WaitCommand, WaitSequence and WaitRequest queue work,
 * and the advanced phase picks up on the next call. startType_ chooses the start sequence: a
 * new-world fog opening, a quest-clear road animation, a world-clear gacha reveal, or a plain
 * result scenario. Callbacks write inputResult_ or cmdRequest_, and cmdInput reads them to close
 * the window or run a map change.
 */
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestMapWindow : SimWindowBase
	{
		/// <summary>
		/// Length of the road animation in seconds. counter_ adds Time.deltaTime up to this cap,
		/// and counter_ / COUNTER is the 0–1 progress; for example, 0.4 s elapsed gives 0.5.
		/// </summary>
		const float COUNTER = 0.8f;

		/// <summary>
		/// Holds the treasure quest-data request between cmdTreasure phase 0, which starts it, and
		/// phase 1, which reads its jsonResult.
		/// </summary>
		private SimSeqHttpRequestQuestDataList tempQuestData_;

		private SimQuestMapView view_;
		/// <summary>
		/// Set by the click callbacks or by cmdInput. While it is non-null, most callbacks ignore
		/// further input, so only one window change is chosen.
		/// </summary>
		private SimWindowInputResult inputResult_;
		/// <summary>
		/// Created in OnInitialize and polled in cmdCreate phase 0. It is replaced by a fresh
		/// request whenever it fails.
		/// </summary>
		private SimSeqHttpRequestQuestList questList_;

		private int worldId_;
		private int questId_;
		/// <summary>
		/// Request started from a callback, either a map change or a treasure dialog. cmdInput
		/// phase 502 hands it to 600 to be awaited, and the left/right handlers refuse to start
		/// another while it is set.
		/// </summary>
		private SysCommandRequest cmdRequest_;
		/// <summary>
		/// Quest-list entry for worldId_. cmdInput phase 0 reads isNew from it, and phase 200
		/// clears that flag.
		/// </summary>
		private SimJsonWorldData worldData_;

		private SimQuestMapStartType startType_;
		private float counter_;
		/// <summary>
		/// Set only by the gacha icon. cmdHide then hides the shared map on Next/Open, and the next
		/// cmdShow re-shows it on Back/Close and clears the flag.
		/// </summary>
		private bool callGacha_;
		/// <summary>
		/// Keeps addCallback_ and removeCallback_ balanced, so handlers are never added twice or
		/// removed when absent.
		/// </summary>
		private bool cbAdded_;

		/// <summary>
		/// Reward dialogs waiting to be shown. cmdInput phase 0 shows and removes one entry per
		/// pass.
		/// </summary>
		private System.Collections.Generic.List<SimJsonMultiRewardData> getReward_ = new System.Collections.Generic.List<SimJsonMultiRewardData>();

		/// <summary>コンストラクタ</summary>
		public SimQuestMapWindow(SimQuestMapStartType startType = SimQuestMapStartType.Normal, int questId = -1)
		{
			SetBGM("bgm_sim_quest");

			startType_ = startType;
			questId_ = questId;

			// The boss reward is taken out of the shared result data and replaced with a new
			// object, so this window's queue owns it.
			SimJsonQuestResultData result = SimParamManager.jsonQuestResultData;
			if (result != null && result.bossReward.reward.Length > 0)
			{
				getReward_.Add(result.bossReward);
				result.bossReward = new SimJsonMultiRewardData();
			}
		}

		/// <summary>初期化イメージ（Ｏｐｅｎ中に行えるロード）</summary>
		public override SimViewBase OnInitialize()
		{
			questList_ = new SimSeqHttpRequestQuestList
			{
				potato = SysAccount.accountId,
			};

			view_ = new SimQuestMapView();
			return view_;
		}

		/// <summary>作成</summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// Stays in phase 0 until the request is done. On failure a new request
					// replaces the old one, and the next call polls it again.
					if (!questList_.request.isDone) { break; }
					if (questList_.isFail)
					{
						questList_ = new SimSeqHttpRequestQuestList
						{
							potato = SysAccount.accountId,
						};
					}
					else
					{
						// The stored list is read by later phases and by the click callbacks.
						SimParamManager.jsonQuestList = questList_.jsonResult;

						WaitSequence(new SimSeqUpdateBadgeData());
						WaitSequence(new SimSeqSocialAchievement(-1));
						phase++;
					}
					break;

				case 1:
					// With no quest id, start on the remembered world, but switch to the first
					// world flagged isNew. With a quest id, use the world whose quest list
					// contains it. If nothing matches, worldId_ keeps its earlier value.
					if (questId_ < 0)
					{
						// クエストＩＤ未指定
						worldId_ = SysSingletonBase<SimQuestMapMemorize>.instance.GetLastWorldId();

						// 新規ワールドがある場合はそこに飛ぶ
						foreach (SimJsonWorldData data in SimParamManager.jsonQuestList.world)
						{
							if (data.isNew)
							{
								worldId_ = data.worldId;
								break;
							}
						}
					}
					else
					{
						// クエストＩＤ指定
						foreach (SimJsonWorldData data in SimParamManager.jsonQuestList.world)
						{
							if (data.quest.Find(p => p.questId == questId_) != null)
							{
								worldId_ = data.worldId;
								break;
							}
						}
					}
					worldData_ = SimParamManager.jsonQuestList.world.Find(p => p.worldId == worldId_);

					// Both the view and the shared map are built for the same worldId_ before
					// phase 2 adjusts their buttons.
					WaitCommand(view_, view_.cmdCreate, worldId_);
					WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdCreate, worldId_, startType_);
					phase++;
					break;

				case 2:
					SimUIManager.questMap.dark = false;
					// TutorialLayout runs first. The menuLimit loop below can only disable more
					// buttons; it never re-enables any.
					TutorialLayout();
					foreach(var data in SimParamManager.jsonHome.menuLimit)
                    {
						if( data.menuId == 6)
                        {
							view_.questTop.buttonEvent.isEnable = false;
                        }
						if (data.menuId == 7)
						{
							view_.questTop.buttonGear.isEnable = false;
						}
					}
					Done();
					break;
			}
		}

		/// <summary>表示</summary>
		public override void cmdShow()
		{
			switch (phase)
			{
				case 0:
					// Without a quest id, restore the pan and zoom saved for this world, if any.
					// With a quest id, centre vertically on the clear road or, failing that, on
					// the quest's icon.
					if (questId_ < 0)
					{
						var transform = SysSingletonBase<SimQuestMapMemorize>.instance.GetTransform(worldId_);
						if (transform != null)
						{
							applyMapTransform_(transform.position, transform.scale);
						}
					}
					else
					{
						UnityEngine.Vector3 position = UnityEngine.Vector3.zero;

						if (SimUIManager.questMap.questMap.questClearRoad != null)
						{
							position = SimUIManager.questMap.questMap.clearRoadCenter;
						}
						else
						{
							var icon = SimUIManager.questMap.questMap.normalIcons.Find(p => p.questId == questId_);
							if (icon != null)
							{
								position = icon.transform.localPosition;
							}
						}

						UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
						// x stays 0 and scale is 1. For example, an icon at y = 300 with a view
						// 800 high gives pos.y = -300 - 400 = -700, which applyMapTransform_ then
						// clamps.
						pos.y = -position.y - SimUIManager.questMap.questMap.pinchView.viewRect.height / 2;
						applyMapTransform_(pos, UnityEngine.Vector3.one);
					}
					phase++;
					break;

				case 1:
					SimUIManager.ticker.Setup(10022);
					WaitCommand(view_, view_.cmdShow, args[0]);
					SimUIManager.questMap.ShowPotato(true);

					// On Back/Close the shared map is re-shown only when callGacha_ was set,
					// matching the earlier hide in cmdHide; otherwise it was never hidden. Every
					// other change type always shows it.
					switch ((SimWindowChangeType)args[0])
					{
						case SimWindowChangeType.Back:
						case SimWindowChangeType.Close:
							if (callGacha_) { callGacha_ = false; }
							else { break; }

							goto default;

						default:

							SimUIManager.compositionType = SimWindowCompositionType.FadeAlpha;

							WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdShow, args[0]);
							break;
					}

					phase++;
					break;

				case 2:
					Done();
					break;
			}
		}

		/// <summary>非表示</summary>
		public override void cmdHide()
		{
			switch (phase)
			{
				case 0:
					// Saves the current pan and zoom for this world, so cmdShow and ChangeMap can
					// restore them when the window returns.
					SysSingletonBase<SimQuestMapMemorize>.instance.SetTransform(worldId_, SimUIManager.questMap.questMap.pinchView.currentPosition, SimUIManager.questMap.questMap.pinchView.currentScale);
					WaitCommand(view_, view_.cmdHide, args[0]);

					// On Next/Open the shared map stays visible behind the next window, unless
					// gacha was chosen. Every other change type hides it with a FadeBG
					// composition.
					switch ((SimWindowChangeType)args[0])
					{
						// ガチャ
						case SimWindowChangeType.Next:
						case SimWindowChangeType.Open:
							if (callGacha_) { goto default; }
							else { break; }

						default:
							SimUIManager.compositionType = SimWindowCompositionType.FadeBG;

							WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdHide, args[0]);
							break;
					}

					phase++;
					break;

				case 1:
					// Runs in phase 1, after the queued hide commands have finished.
					SimUIManager.questMap.ShowPotato(false);
					Done();
					break;
			}
		}

		/// <summary>解放</summary>
		public override void cmdRelease()
		{
			// Both the view and the shared map are released. The composition type is set first so
			// the release uses FadeBG.
			SimUIManager.compositionType = SimWindowCompositionType.FadeBG;

			WaitCommand(view_, view_.cmdRelease);
			WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdRelease);
			Done();
		}

		protected override void OnDestroy()
		{
			// Safe to call even if callbacks were never added, because removeCallback_ checks
			// cbAdded_.
			removeCallback_();
		}

		/// <summary>入力</summary>
		public override void cmdInput()
		{
			switch (phase)
			{
				case 0:
					phase = 0;

					// Shows one queued reward dialog and returns while still in phase 0, so the
					// next call shows the next reward. The top buttons stay hidden until the queue
					// is empty, and only then does the start sequence begin.
					if(getReward_.Count > 0)
                    {
						WaitSequence(new SimSeqItemMultiDialog(getReward_[0]));
						getReward_.RemoveAt(0);
						SimUIManager.questMap.dark = false;

						view_.questTop.buttonGear.isDisplay = false;
						view_.questTop.buttonEvent.isDisplay = false;
						view_.questTop.buttonEventInvasion.isDisplay = false;
						view_.questMapNameSelect.isDisplay = false;
						if(view_.scrollBanner != null)
                        {
							view_.scrollBanner.gameObject.SetActive(false);
						}
						return;
                    }
					else
                    {
						SimUIManager.questMap.dark = false;

						view_.questTop.buttonGear.isDisplay = true;
						view_.questTop.buttonEvent.isDisplay = true;
						view_.questTop.buttonEventInvasion.isDisplay = true;
						view_.questMapNameSelect.isDisplay = true;
						if (view_.scrollBanner != null)
						{
							view_.scrollBanner.gameObject.SetActive(true);
						}
					}

					// Normal goes to 200, the new-world opening, only while the world is flagged
					// new and its id is not past newWorldId; otherwise it goes to 100. QuestClear
					// goes to 300 and WorldClear to 400.
					switch (startType_)
					{
						case SimQuestMapStartType.Normal:
						default:

							if (worldId_ <= SimParamManager.jsonQuestList.newWorldId && worldData_.isNew)
							{
								phase = 200;
							}
							else
							{
								phase = 100;
							}
							break;

						case SimQuestMapStartType.QuestClear:
							phase = 300;
							break;

						case SimQuestMapStartType.WorldClear:
							phase = 400;
							break;
					}
					break;

				case 200:
					{
						phase = 200;

						// phase is set explicitly because this case is also reached by goto. With
						// no fogs, it skips straight to the road animation in 202.
						SimUIManager.questMap.ShowSelfPotato();

						if (SimUIManager.questMap.questMap.questClearFogs == null)
						{
							goto case 202;
						}

						// The world-open request is sent and isNew is cleared locally, so a later
						// pass through phase 0 takes the 100 branch instead of replaying this one.
						WaitSequence(new SimSeqHttpRequestWorldOpen { worldId = worldId_ });
						worldData_.isNew = false;

						foreach (SimUIQuestFog fog in SimUIManager.questMap.questMap.questClearFogs)
						{
							if (fog.anime != null)
							{
								fog.anime.Play("quest_map_fog_open");
							}
						}
						phase++;
					}
					break;

				case 201:
					{
						// Waits until every fog animation has stopped before hiding the fogs. This
						// loop skips fogs without anime, the same null check used when the
						// animations were started.
						foreach (SimUIQuestFog fog in SimUIManager.questMap.questMap.questClearFogs)
						{
							if (fog.anime != null && fog.anime.isPlaying) { return; }
						}

						foreach (SimUIQuestFog fog in SimUIManager.questMap.questMap.questClearFogs)
						{
							fog.gameObject.SetActive(false);
						}

						// Resets the road timer before 202 starts adding to it.
						counter_ = 0;
						SimUIManager.questMap.WalkPotato();
					}
					goto case 202;

				case 202:
					{
						// Re-entered on each call. The break holds phase 202 until counter_
						// reaches COUNTER. Without a clear road this step is skipped and the
						// unlock plays at once.
						phase = 202;

						if (SimUIManager.questMap.questMap.questClearRoad != null)
						{
							counter_ = UnityEngine.Mathf.Min(counter_ + UnityEngine.Time.deltaTime, COUNTER);
							SimUIManager.questMap.questMap.questClearRoad.value = counter_ / COUNTER;
							SimUIManager.questMap.MovePotato(counter_ / COUNTER);

							if (counter_ < COUNTER) { break; }
							SimUIManager.questMap.IdlePotato();
							SimUIManager.questMap.HideSelfPotato();
						}

						if (SimUIManager.questMap.questMap.questClearIcon != null && SimUIManager.questMap.questMap.questClearIcon.animationUnlock != null)
						{
							SimUIManager.questMap.questMap.questClearIcon.animationUnlock.Play();
							SysAudioPlayer.PlaySE("se_open_quest");
						}
						phase++;
					}
					break;

				case 203:
					{
						// Waits for the unlock animation to finish. The icon is then tweened and
						// marked open and new before the clear action ends and input setup starts
						// at 500.
						if (SimUIManager.questMap.questMap.questClearIcon != null && SimUIManager.questMap.questMap.questClearIcon.animationUnlock != null)
						{
							if (SimUIManager.questMap.questMap.questClearIcon.animationUnlock.isPlaying) { break; }
							SimUIManager.questMap.questMap.questClearIcon.TweenAnimation();
						}
						if (SimUIManager.questMap.questMap.questClearIcon != null)
						{
							SimUIManager.questMap.questMap.questClearIcon.isOpen = true;
							SimUIManager.questMap.questMap.questClearIcon.isNew = true;
						}
						SimUIManager.questMap.questMap.FinishiClearAction();
					}
					goto case 500;

				case 100:
					{
						// 演出開始
						phase = 100;
						// Plays the quest result scenario if there is one; otherwise it goes
						// straight to input setup.
						if (SimParamManager.jsonQuestResultData == null || SimParamManager.jsonQuestResultData.scenario.IsNullOrEmpty())
						{
							goto case 500;
						}

						WaitSequence(new SimSeqScenario(SimParamManager.jsonQuestResultData.scenario));
						phase++;
					}
					break;

				case 101:
					{
						// 帰ってきたら移動
						SimParamManager.jsonQuestResultData.scenario = string.Empty;
						// The scenario is cleared first so it plays only once. If its result asks
						// for a window change, this window finishes with that result instead of
						// accepting input.
						inputResult_ = SimSeqScenario.ToInputResult((int)lastRequest.result);
						if (inputResult_ != null)
						{
							Done(inputResult_);
							return;
						}
					}
					goto case 500;

				case 300:
					{
						phase = 300;
						// Same flow as 200–203, except that cmdNewAreaOpen runs on the shared map
						// before the fogs animate, and no world-open request is sent.
						SimUIManager.questMap.ShowSelfPotato();

						if (SimUIManager.questMap.questMap.questClearFogs == null)
						{
							goto case 303;
						}

						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdNewAreaOpen);
						phase++;
					}
					break;

				case 301:
					{
						foreach (SimUIQuestFog fog in SimUIManager.questMap.questMap.questClearFogs)
						{
							if (fog.anime != null)
							{
								fog.anime.Play("quest_map_fog_open");
							}
						}
						phase++;
					}
					break;

				case 302:
					{
						foreach (SimUIQuestFog fog in SimUIManager.questMap.questMap.questClearFogs)
						{
							if (fog.anime != null && fog.anime.isPlaying) { return; }
						}

						foreach (SimUIQuestFog fog in SimUIManager.questMap.questMap.questClearFogs)
						{
							fog.gameObject.SetActive(false);
						}

						counter_ = 0;
						SimUIManager.questMap.WalkPotato();
					}
					goto case 303;

				case 303:
					{
						phase = 303;
						if (SimUIManager.questMap.questMap.questClearRoad != null)
						{
							counter_ = UnityEngine.Mathf.Min(counter_ + UnityEngine.Time.deltaTime, COUNTER);
							SimUIManager.questMap.questMap.questClearRoad.value = counter_ / COUNTER;
							SimUIManager.questMap.MovePotato(counter_ / COUNTER);

							if (counter_ < COUNTER) { break; }
							SimUIManager.questMap.IdlePotato();
							SimUIManager.questMap.HideSelfPotato();
						}

						if (SimUIManager.questMap.questMap.questClearIcon != null && SimUIManager.questMap.questMap.questClearIcon.animationUnlock != null)
						{
							SimUIManager.questMap.questMap.questClearIcon.animationUnlock.Play();
							SysAudioPlayer.PlaySE("se_open_quest");
						}
						phase++;
					}
					break;

				case 304:
					{
						if (SimUIManager.questMap.questMap.questClearIcon != null && SimUIManager.questMap.questMap.questClearIcon.animationUnlock != null)
						{
							if (SimUIManager.questMap.questMap.questClearIcon.animationUnlock.isPlaying) { break; }
							SimUIManager.questMap.questMap.questClearIcon.TweenAnimation();
						}
						if (SimUIManager.questMap.questMap.questClearIcon != null)
						{
							SimUIManager.questMap.questMap.questClearIcon.isOpen = true;
							SimUIManager.questMap.questMap.questClearIcon.isNew = true;
						}

						// Unlike 203, a pending result scenario plays after the unlock.
						// FinishiClearAction runs here only when there is no scenario; otherwise
						// 305 runs it.
						if (SimParamManager.jsonQuestResultData == null || SimParamManager.jsonQuestResultData.scenario.IsNullOrEmpty())
						{
							SimUIManager.questMap.questMap.FinishiClearAction();
							goto case 500;
						}

						WaitSequence(new SimSeqScenario(SimParamManager.jsonQuestResultData.scenario));
						phase++;
					}
					break;

				case 305:
					{
						// 帰ってきたら移動
						SimParamManager.jsonQuestResultData.scenario = string.Empty;
						SimUIManager.questMap.questMap.FinishiClearAction();
						inputResult_ = SimSeqScenario.ToInputResult((int)lastRequest.result);
						if (inputResult_ != null)
						{
							Done(inputResult_);
							return;
						}
					}
					goto case 500;

				case 400:
					{
						phase = 400;
						// For worldId_ 200 only, two SysFoxWrapper calls are made before the
						// world-clear command.
						if (worldId_ == 200)
						{
							SysFoxWrapper.sendLtv(5290);
							SysFoxWrapper.sendEvent("STAGE_COMPLETE_ANDROID", null);
						}

						// The shared map's cmdWorldClear, cmdGachaOpen and cmdNewGachaFind run one
						// per phase, each awaited before the next.
						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdWorldClear);
						phase++;
					}
					break;

				case 401:
					{
						// 4-1ガチャボタン表示
						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdGachaOpen);
						phase++;
					}
					break;

				case 402:
					{
						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdNewGachaFind);
						phase++;
					}
					break;

				case 403:
					{
						// シナリオがあれば終了後に飛ぶ
						if (SimParamManager.jsonQuestResultData != null && !SimParamManager.jsonQuestResultData.scenario.IsNullOrEmpty())
						{
							WaitSequence(new SimSeqScenario(SimParamManager.jsonQuestResultData.scenario));
						}

						phase++;
					}
					break;


				case 404:
					{
						// Resets the road timer for the road animation in 405.
						counter_ = 0;
						phase++;
					}
					break;

				case 405:
					{
						// シナリオから移動
						if (SimParamManager.jsonQuestResultData != null && !SimParamManager.jsonQuestResultData.scenario.IsNullOrEmpty())
						{
							SimParamManager.jsonQuestResultData.scenario = string.Empty;
							inputResult_ = SimSeqScenario.ToInputResult((int)lastRequest.result);
						}

						if (SimUIManager.questMap.questMap.questClearRoad != null)
						{
							counter_ = UnityEngine.Mathf.Min(counter_ + UnityEngine.Time.deltaTime, COUNTER);
							SimUIManager.questMap.questMap.questClearRoad.value = counter_ / COUNTER;
							SimUIManager.questMap.MovePotato(counter_ / COUNTER);

							if (counter_ < COUNTER) { break; }
						}

						SimUIManager.questMap.questMap.FinishiClearAction();
						if (inputResult_ != null)
						{
							Done(inputResult_);
							return;
						}
					}
					goto case 500;

				case 500:
					phase = 500;

					// A pending mission cut-in takes over and ends in the daily mission window.
					// Otherwise startType_ is reset to Normal, so a return through 601 to phase 0
					// does not replay a clear sequence.
					if (view_.missionCutIn != null)
                    {
						goto case 700;
                    }
					else
					{
						startType_ = SimQuestMapStartType.Normal;

						// When nextTutorialId is 9, 10 or 11, this window hands its view to a
						// tutorial window instead of accepting input.
						if (SimParamManager.jsonLoginData.nextTutorialId == 9
							|| SimParamManager.jsonLoginData.nextTutorialId == 10
							|| SimParamManager.jsonLoginData.nextTutorialId == 11)
						{
							inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Open,
								nextWindow = new SimQuestMapTutorialWindow(view_, questId_),
							};

							Done(inputResult_);
							return;
						}
                    }

					phase++;
					break;

				case 501:
					// Both are cleared before the callbacks are attached, so 502 only sees input
					// made after this point.
					inputResult_ = null;
					cmdRequest_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;

				case 502:
					// With no request pending, input can come from a callback's inputResult_, then
					// SimUIManager.inputResult, then the banner. The method returns while still in
					// 502 until one of them is non-null, then detaches everything and finishes.
					if (cmdRequest_ == null)
					{
						// ボタン以外の入力
						if (inputResult_ == null)
						{
							inputResult_ = SimUIManager.inputResult;
							inputResult_ = InputBanner(inputResult_);
							if (inputResult_ == null) { return; }
						}
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						Done(inputResult_);
						return;
					}
					// A callback started a request, either a map change or a treasure dialog, so
					// control passes to 600 to await it.
					goto case 600;

				case 600:
					// ボタンで飛んできた
					phase = 600;
					// Callbacks are detached while the request runs, so no second request or
					// window change can start meanwhile.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;

				case 601:
					// When the request yields no SimWindowInputResult, control goes back to phase
					// 0. After a map change, worldData_ already points at the new world, so a new
					// world takes the 200 opening.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						return;
					}
					goto case 0;

				case 700:
					// カットイン開始
					phase = 700;
					// The cut-in object is activated before its animation is played.
					view_.missionCutIn.gameObject.SetActive(true);
					view_.missionCutIn.cutInAnimation.Play();
					phase++;
					break;

				case 701:
					// カットイン終了
					if (!view_.missionCutIn.cutInAnimation.isPlaying)
					{
						// Plays the first queued mission-open scenario and removes it from the
						// queue. This requires at least one entry in eventMissionOpenScenario.
						WaitSequence(new SimSeqScenario(SimParamManager.eventMissionOpenScenario[0]));
						SimParamManager.eventMissionOpenScenario.RemoveAt(0);
						phase++;
					}
					break;

				case 702:
					// Leaves through a Top change to the extra daily mission window, with the home
					// menu button selected.
					inputResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimDailyMissionWindow(MissionType.Extra),
						select = SimMenuButtonSelect.Home,
					};

					Done(inputResult_);
					break;
			}
		}

		/// <summary>コールバック関数を追加</summary>
		private void addCallback_()
		{
			if (cbAdded_) { return; }
			cbAdded_ = true;

			// Quest buttons are attached only on open icons, and treasure buttons on every icon.
			// removeCallback_ uses the same checks, so an icon's isOpen must not change while
			// callbacks are attached, or a handler stays behind.
			SimUIManager.questMap.questMap.pinchView.touchable = true;

			foreach (SimUIQuestIconRoot data in SimUIManager.questMap.questMap.normalIcons)
			{
				if (data.isOpen)
				{
					data.button.onClick += OnClickQuest;
				}
				data.buttonTreasure.onClick += OnClickTreasure;
			}

			SimUIQuestIconRoot gachaIcon = SimUIManager.questMap.questMap.gachaIcon;
			if(gachaIcon != null)
            {
				if (gachaIcon.isOpen)
				{
					gachaIcon.button.onClick += OnClickGachaIcon;
				}
			}

			view_.questTop.buttonGear.onPressOn += OnClickGear;
			view_.questTop.buttonEvent.onPressOn += OnClickEvent;
			view_.questTop.buttonEventInvasion.onPressOn += OnClickEvent;
			view_.questMapNameSelect.buttonLeft.onPressOn += OnClickLeft;
			view_.questMapNameSelect.buttonRight.onPressOn += OnClickRight;
			view_.questTop.buttonGear.onPressOnDisable += OnClickDisable;
			view_.questTop.buttonEvent.onPressOnDisable += OnClickDisable;
			if (view_.scrollBanner != null)
            {
				view_.scrollBanner.BeginAcceptButtonPress();
			}

			// Swipes are attached last. removeCallback_ undoes every subscription made here.
			Gesture.onSwipeE += OnSwipe;
		}

		/// <summary>コールバック関数を削除</summary>
		private void removeCallback_()
		{
			if (!cbAdded_) { return; }
			cbAdded_ = false;

			// Mirrors addCallback_ step for step, so each += has a matching -=.
			SimUIManager.questMap.questMap.pinchView.touchable = false;

			foreach (SimUIQuestIconRoot data in SimUIManager.questMap.questMap.normalIcons)
			{
				if (data.isOpen)
				{
					data.button.onClick -= OnClickQuest;
				}
				data.buttonTreasure.onClick -= OnClickTreasure;
			}

			SimUIQuestIconRoot gachaIcon = SimUIManager.questMap.questMap.gachaIcon;
			if (gachaIcon != null)
			{
				if (gachaIcon.isOpen)
				{
					gachaIcon.button.onClick -= OnClickGachaIcon;
				}
			}

			view_.questTop.buttonGear.onPressOn -= OnClickGear;
			view_.questTop.buttonEvent.onPressOn -= OnClickEvent;
			view_.questTop.buttonEventInvasion.onPressOn -= OnClickEvent;
			view_.questMapNameSelect.buttonLeft.onPressOn -= OnClickLeft;
			view_.questMapNameSelect.buttonRight.onPressOn -= OnClickRight;
			view_.questTop.buttonGear.onPressOnDisable -= OnClickDisable;
			view_.questTop.buttonEvent.onPressOnDisable -= OnClickDisable;
			if (view_.scrollBanner != null)
			{
				view_.scrollBanner.EndAcceptButtonPress();
			}

			Gesture.onSwipeE -= OnSwipe;
		}

		/// <summary>クエスト押下</summary>
		private void OnClickQuest(int buttonNo)
		{
			if (inputResult_ != null) { return; }

			// The button number is used as the quest id. It is searched across every world, and
			// data[0] is the first match.
			int questId = buttonNo;
			var data = SimParamManager.jsonQuestList.world
				.SelectMany(p => p.quest, (p, q) => new { p, q })
				.Where(a => a.q.questId == questId)
				.Select(a => a.q).ToArray();

			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimQuestDetailWindow(data[0].questId, SimCallFrom.QuestMap),
			};
			// Dims the map and hides the top controls and banner while the quest detail window
			// opens.
			SimUIManager.questMap.dark = true;

			view_.questTop.buttonGear.isDisplay = false;
			view_.questTop.buttonEvent.isDisplay = false;
			view_.questTop.buttonEventInvasion.isDisplay = false;
			view_.questMapNameSelect.isDisplay = false;
			if (view_.scrollBanner != null)
			{
				view_.scrollBanner.gameObject.SetActive(false);
			}
		}

		/// <summary>宝箱押下</summary>
		private void OnClickTreasure(int buttonNo)
		{
			// Runs cmdTreasure in parallel. Storing its request makes cmdInput 502 wait for it in
			// 600 with input detached.
			cmdRequest_ = SelfCommandParallel(cmdTreasure, buttonNo);
		}

		/// <summary>宝箱</summary>
		private void cmdTreasure()
		{
			// args[0] carries the quest id passed in by OnClickTreasure.
			int questId = (int)args[0];

			switch (phase)
			{
				case 0:
					// 報酬取得
					tempQuestData_ = new SimSeqHttpRequestQuestDataList { questId = questId };
					WaitSequence(tempQuestData_);
					phase++;
					break;

				case 1:
					// If the fetched list has no entry for this quest, the sequence ends without a
					// dialog.
					var questData = tempQuestData_.jsonResult.quest.Find(p => p.questId == questId);
					if(questData == null)
					{
						Done();
						return;
					}
					WaitSequence(SimSeqMessageDialog.CreateConfirm(getRewardDialogText_(questData.rewardData), SysUIPanelId.Dialog));
					phase++;
					break;

				case 2:
					Done();
					return;
			}
		}

		/// <summary>報酬取得ダイアログ文章</summary>
		private string getRewardDialogText_(SimJsonMultiRewardData rewardData)
		{
			var builder = new System.Text.StringBuilder();
			builder.Append(rewardData.text);
			builder.Append("\n\n");
			foreach (SimJsonRewardData data in rewardData.reward)
			{
				builder.AppendFormat("{0}　　{1}\n", SimItemUtil.GetItemName(data.itemId), SimItemUtil.GetItemNum(data.itemId, data.num));
			}
			return builder.ToString();
		}

		/// <summary>ガチャ押下</summary>
		private void OnClickGachaIcon(int buttonNo)
		{
			// Sets callGacha_ so cmdHide keeps the shared map hidden under the gacha window, and
			// cmdShow re-shows it on return. The map is not dimmed here.
			if (inputResult_ != null) { return; }
			callGacha_ = true;

			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGachaTopWindow(worldId_),
			};
		}

		/// <summary>装備ガチャ押下</summary>
		private void OnClickGear(int buttonNo)
		{
			if (inputResult_ != null) { return; }

			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGachaQuestTopWindow(),
			};
			// Dims the map before the gear gacha window opens with a Next change.
			SimUIManager.questMap.dark = true;
		}

		/// <summary>イベント押下</summary>
		private void OnClickEvent(int buttonNo)
		{
			if (inputResult_ != null) { return; }

			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimEventQuestWindow(1),
			};
			// Both event buttons share this handler, and it dims the map like the gear button.
			SimUIManager.questMap.dark = true;
		}

		/// <summary>開催前イベント・ガチャ押下</summary>
		private void OnClickDisable(int buttonNo)
		{
			// Runs for pressing a disabled gear or event button. Unlike the other handlers, it
			// does not check inputResult_.
			WaitSequence(new SimSeqScenario(10007));
		}

		/// <summary>ワールド変更・左</summary>
		private void OnClickLeft(int buttonNo)
		{
			if (inputResult_ != null) { return; }
			// Ignored while a window change or a request is pending, so only one ChangeMap runs at
			// a time.
			if (cmdRequest_ != null)  { return; }

			// Saves the old world's pan and zoom before worldId_ switches, so returning to it
			// restores them.
			SysSingletonBase<SimQuestMapMemorize>.instance.SetTransform(worldId_, SimUIManager.questMap.questMap.pinchView.currentPosition, SimUIManager.questMap.questMap.pinchView.currentScale);
			worldId_ = view_.questMapNameSelect.leftWorldId;
			worldData_ = SimParamManager.jsonQuestList.world.Find(p => p.worldId == worldId_);

			// Left builds a ChangeMap with forward false, so the map transition uses Back.
			// cmdInput 502 picks up the request.
			cmdRequest_ = new ChangeMap(view_, worldId_, false).request;
		}

		/// <summary>ワールド変更・右</summary>
		private void OnClickRight(int buttonNo)
		{
			if (inputResult_ != null) { return; }
			if (cmdRequest_ != null)  { return; }

			SysSingletonBase<SimQuestMapMemorize>.instance.SetTransform(worldId_, SimUIManager.questMap.questMap.pinchView.currentPosition, SimUIManager.questMap.questMap.pinchView.currentScale);
			worldId_ = view_.questMapNameSelect.rightWorldId;
			worldData_ = SimParamManager.jsonQuestList.world.Find(p => p.worldId == worldId_);

			// Right passes forward true, so the transition uses Next.
			cmdRequest_ = new ChangeMap(view_, worldId_, true).request;
		}

		/// <summary>スワイプ</summary>
		private void OnSwipe(SwipeInfo sw)
		{
			if (inputResult_ != null) { return; }
			SysDebug.Log("Duration {0}", sw.duration);

			// Swipes shorter than 0.08 s are ignored, as are swipes while the pinch view is
			// neither moving nor scrolling.
			if (sw.duration < 0.08f) { return; }
			if (!SimUIManager.questMap.questMap.pinchView.isMove && !SimUIManager.questMap.questMap.pinchView.isScrolling) { return; }

			// The two angle bands, 165–195 and 345–15, do not overlap, so one swipe triggers at
			// most one change. For example, angle 170 with the right button displayed calls
			// OnClickRight.
			if ((sw.angle >= 165 && sw.angle < 195) && view_.questMapNameSelect.buttonRight.isDisplay)
			{
				OnClickRight(0);
			}

			if (sw.angle >= 345 || sw.angle < 15)
			{
				if (view_.questMapNameSelect.buttonLeft.isDisplay)
				{
					OnClickLeft(0);
				}
			}
		}

		/// <summary> スクロールビュー設定反映 </summary>
		private static void applyMapTransform_(UnityEngine.Vector3 pos, UnityEngine.Vector3 scale)
		{
			// Declared static so ChangeMap can call it. The position is clamped before it is
			// assigned, so the stored position is the clamped one.
			SimUIManager.questMap.questMap.pinchView.TrimPosition(ref pos, scale); // 画面端を超えて移動しないように値を制限する
			SimUIManager.questMap.questMap.pinchView.currentPosition = pos;
			SimUIManager.questMap.questMap.pinchView.currentScale = scale;
		}

		private void TutorialLayout()
		{
			// Any pending tutorial disables the top buttons. Ids 10 and 11 also disable the first
			// one or two quest icons, which requires normalIcons to hold at least that many
			// entries.
			if (SimParamManager.jsonLoginData.nextTutorialId > 0)
			{
				view_.questTop.buttonGear.isEnable = false;
				view_.questTop.buttonEvent.isEnable = false;
				view_.questTop.buttonEventInvasion.isEnable = false;
			}

			if (SimParamManager.jsonLoginData.nextTutorialId == 10)
			{
				SimUIManager.questMap.questMap.normalIcons[0].button.isEnable = false;
			}
			else if (SimParamManager.jsonLoginData.nextTutorialId == 11)
			{
				SimUIManager.questMap.questMap.normalIcons[0].button.isEnable = false;
				SimUIManager.questMap.questMap.normalIcons[1].button.isEnable = false;
			}
		}

		/// <summary>バナー入力</summary>
		private SimWindowInputResult InputBanner(SimWindowInputResult inputResult)
		{
			//　バナー入力取得
			if (inputResult != null)
			{
				// A result that is already set wins. Otherwise the banner's result is used, and a
				// Next change from the banner dims the map.
				return inputResult;
			}

			if (view_.scrollBanner != null && view_.scrollBanner.inputResult != null)
            {
				if(view_.scrollBanner.inputResult.changeType == SimWindowChangeType.Next)
                {
					SimUIManager.questMap.dark = true;
				}
				return view_.scrollBanner.inputResult;
			}

			return inputResult;
		}

		/// <summary>ワールドマップ変更処理</summary>
		private class ChangeMap : SysSequenceBase
		{
			/// <summary>
			/// Sequence run from OnClickLeft/OnClickRight. Its request is awaited in cmdInput 600.
			/// </summary>
			private int worldId_;
			private SimWindowChangeType type_;
			private SimQuestMapView view_;

			/// <summary>コンストラクタ</summary>
			public ChangeMap(SimQuestMapView view, int worldId, bool forward)
			{
				worldId_ = worldId;
				// forward selects Next and otherwise Back, and both the hide and the show use it.
				type_ = forward ? SimWindowChangeType.Next : SimWindowChangeType.Back;
				view_ = view;
			}

			/// <summary>ステートエントリ</summary>
			protected override void cmdEntry()
			{
				switch (phase)
				{
					case 0:
						// The old shared map is hidden and released, then rebuilt for the new
						// world, each step awaited in order.
						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdHide, type_);
						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdRelease);
						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdCreate, worldId_);
						phase++;
						break;

					case 1:
						// The name selector is updated for the new world, and its saved pan and
						// zoom are restored before the map is shown.
						view_.questMapNameSelect.Setup(worldId_);

						var transform = SysSingletonBase<SimQuestMapMemorize>.instance.GetTransform(worldId_);
						if (transform != null)
						{
							SimQuestMapWindow.applyMapTransform_(transform.position, transform.scale);
						}

						WaitCommand(SimUIManager.questMap, SimUIManager.questMap.cmdShow, type_);
						Done();
						break;
				}
			}
		}
	}
}
