/*
 * Provides an in-battle debug panel as a singleton MonoBehaviour. Each frame, Update fills the
 * player's own hunter gauges to capacity when a debug or tutorial flag is set, maps the Z to M
 * keys to fixed time scales, relabels monster views for the selected info type, and applies
 * pending heal requests. OnGUI draws NPC guard stats, kill, speed and recovery buttons, and
 * optional status readouts. Both read battleMaster without a null check, so it must be assigned
 * before the first Update or OnGUI. Recovery clicks are stored in fields by OnGUI and consumed by
 * the next Update, so healing runs in the frame loop rather than inside a GUI event.
 */
using System;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Command;
using Rpg.Battle.Data;

namespace Rpg.Battle {
		public class BattleDebugger : MonoBehaviour{
				public BattleMaster battleMaster{ get; set; }
				/// <summary>
				/// Awake sets this and OnDestroy clears it, so it is null before Awake and after
				/// destruction. With two instances, the last to run Awake wins, and destroying
				/// either one nulls it.
				/// </summary>
				public static BattleDebugger Instance {
						get; 
						private set;
				}
				private void Awake ()
				{
						Instance = this;		
				}
				private void OnDestroy(){
						Instance = null;
				}
				/// <summary>
				/// Set by the recovery buttons in OnGUI and cleared by Update as it heals, so each
				/// click heals once.
				/// </summary>
				private bool monsterRecovery;
				private bool hunterReconeryAll;

				/// <summary>
				/// Toggled in OnGUI; while set, the own hunter's four gear burst rates are listed.
				/// </summary>
				private bool checkGearBurstRate;
				private float chainComboNum;

				/// <summary>
				/// Per-NPC guard counts and AI label. OnGUI only displays these and nothing in this
				/// class writes them.
				/// </summary>
				public struct HunterDebugInfo
				{
						public int NPCHunterPerNormalGuard;
						public int NPCHunterPerJustGuard;
						public string npcCurrentAI;
				}

				/// <summary>
				/// Four fixed slots, indices 0 to 3. OnGUI draws one label block for every slot,
				/// however many hunters are in the battle.
				/// </summary>
				public HunterDebugInfo[] hunterDebugInfo = new HunterDebugInfo[4] ;

				private bool showMonsterStatus;
				private bool showHunterStatus;
				private Vector2 scrollPosition = Vector2.zero;
				/// <summary>
				/// One scroll position per hunter, indexed by the hunter's order in HunterList when
				/// OnGUI draws the hunter list.
				/// </summary>
				private Vector2[] scrollHunterPosition = new Vector2[4]{Vector2.zero,Vector2.zero,Vector2.zero,Vector2.zero};

		
				/// <summary>
				/// The forced-status passes run first, then the one-shot recovery flags are
				/// consumed. Monsters heal through the shared MonsterCommon status, which is
				/// skipped when null, while each hunter's own Life is set to its MaxLife.
				/// </summary>
				private void Update(){
						SetHunterStatusForcibly ();
						SetMonsterStatusForcibly ();

						if (monsterRecovery) {
								monsterRecovery = false;
								MonsterCommonStatus monsterStatus = battleMaster.MonsterCommon;
								if (monsterStatus != null) {
										monsterStatus.Life = monsterStatus.MaxLife;
								}
						}
						if (hunterReconeryAll) {
								hunterReconeryAll = false;
								foreach (Hunter hunter in battleMaster.HunterList) {
										hunter.Status.Life = hunter.Status.MaxLife;
								}
						}
						
				}

				/// <summary>
				/// Does nothing unless the battler with this id is a Hunter. Otherwise it takes a
				/// HunterExtraDamage command from battleMaster.Enqueue, sets damage equal to
				/// MaxLife and the resulting Life to 0, and calls Execute right away. AffecterId is
				/// -1 rather than any battler's id.
				/// </summary>
				private void HunterKill(int id){
						Hunter hunter = battleMaster.GetBattler(id) as Hunter;
						if (hunter != null) {
								HunterExtraDamage command = battleMaster.Enqueue<HunterExtraDamage> ();
								command.AffecterId = -1;
								command.TargetId = id;
								command.Damage = hunter.Status.MaxLife;
								command.Life = 0;
								command.DamageType = DamageType.Normal;
								command.Execute (battleMaster);
						}
				}
				/// <summary>
				/// Same approach for the leader monster, using Int32MaxLife as the damage. TargetId
				/// is not set here, and nothing happens when there is no leader monster.
				/// </summary>
				private void MonsterKill(){
						Monster monster = battleMaster.LeaderMonster;
						if (monster != null) {
								MonsterExtraDamage command = battleMaster.Enqueue<MonsterExtraDamage> ();
								command.AffecterId = -1;
								command.Damage = monster.Status.Int32MaxLife;
								command.Life = 0;
								command.DamageType = DamageType.Normal;
								command.Execute (battleMaster);
						}
				}



				/// <summary>
				/// Only hunters with IsMyOwn are touched. While either HunterMax flag is set, all
				/// four gear burst gauges and the monster burst gauge are reset to capacity every
				/// frame, so they never appear to drain.
				/// </summary>
				private void SetHunterStatusForcibly(){
						foreach (Hunter hunter in battleMaster.HunterList) {
								HunterStatus status = hunter.Status;

								if (status.IsMyOwn) {

										if (RpgDebugFlag.GetFlag (RpgDebugFlagType.HunterMax) || TutorialFlag.GetFlag(TutorialFlagType.HunterMax)) {
				          		status.SetBurstGauge (GearType.Weapon, status.GetBurstCapacity(GearType.Weapon));
						      		status.SetBurstGauge (GearType.Helmet, status.GetBurstCapacity(GearType.Helmet));
						      		status.SetBurstGauge (GearType.Armor, status.GetBurstCapacity(GearType.Armor));
						      		status.SetBurstGauge (GearType.Gauntlet, status.GetBurstCapacity(GearType.Gauntlet));
										status.SetMonsterBurstGauge (status.GetMonsterBurstCapacity());
										}

										// Z, X, C, V, B, N and M set the time scale to 0.1, 0.2,
										// 0.5, 1, 2, 4 and 8. These keys sit inside the IsMyOwn
										// branch, so they respond only while such a hunter is in
										// HunterList.
										if(Input.GetKeyDown(KeyCode.Z)){
								   		Time.timeScale = 0.1f;
						   		  }

				   		    if(Input.GetKeyDown(KeyCode.X)){
				     		    Time.timeScale = 0.2f;
				   		    }

						      if(Input.GetKeyDown(KeyCode.C)){
						   		   Time.timeScale = 0.5f;
						      }

						      if(Input.GetKeyDown(KeyCode.V)){
				     		    Time.timeScale = 1f;
						      }

						      if(Input.GetKeyDown(KeyCode.B)){
						   		    Time.timeScale = 2f;
						      }
						      if(Input.GetKeyDown(KeyCode.N)){
				     		    Time.timeScale = 4f;
						      }
						      if(Input.GetKeyDown(KeyCode.M)){
				     		    Time.timeScale = 8f;
								  }
						}
				}
			}

			/// <summary>
			/// Overwrites every monster's View.Name each frame based on
			/// Debug.MonsterInfoMenu.NowInfoType, so any name set elsewhere is replaced. Any other
			/// info type clears the name to empty.
			/// </summary>
			private void SetMonsterStatusForcibly(){
				
						foreach (Monster monster in battleMaster.MonsterList) {
								MonsterStatus status = monster.Status;
								switch (Debug.MonsterInfoMenu.NowInfoType) {
								case Debug.MonsterInfoMenu.InfoType.AI:
										monster.View.Name = string.Format ("Low level: {0}", status.OrderAttackId);
										break;
								case Debug.MonsterInfoMenu.InfoType.Action:
										// SubAction 1 and 4 both show WeakPoint, 2 shows Trap and
										// 3 shows Counter. Any other value shows nothing.
										switch(monster.Status.SubAction){
										case 1:
										case 4:
												monster.View.Name = "WeakPoint";
												break;
										case 2:
												monster.View.Name = "Trap";
												break;
										case 3:
												monster.View.Name = "Counter";
												break;
										default:
												monster.View.Name = string.Empty;
												break;
										}
										break;
								case Debug.MonsterInfoMenu.InfoType.Position:
										monster.View.Name = monster.Status.IsGround ? "On Ground" : "Not Ground";
										break;
								default:
										monster.View.Name = string.Empty;
										break;

								}
						}
				}


				/// <summary>
				/// Keeps the scale within 0.1 to 8. For example, 1 + 1 gives 2, 8 + 1 is capped
				/// back to 8, 1 − 1 gives 0 and is raised to 0.1, and 0.1 + 1 gives 1.1.
				/// </summary>
				private void AddSpeed(float addSpeed){
						Time.timeScale = Mathf.Max (0.1f, Time.timeScale + addSpeed);
						if (Time.timeScale > 8f) {
								Time.timeScale = 8f;
						}
		    }
				/// <summary>
				/// Runs for every GUI event, possibly several times per frame, so the styles are
				/// rebuilt and buttons are checked on each call.
				/// </summary>
				private void OnGUI()
				{
						GUIStyleState debugState = new GUIStyleState();
						GUIStyle debugStyle = new GUIStyle();
						debugStyle.fontSize = 15;
						debugState.textColor = new Color(1,0,1,1);
						debugStyle.normal = debugState;

						GUIStyle debugStyle20 = new GUIStyle();
						debugStyle20.fontSize = 20;
						debugState.textColor = new Color(0.5f,0.16f,0.90f,1);
						debugStyle20.normal = debugState;



						// Holds the last hunter in the list with IsMyOwn, or null if there is
						// none. Gear burst rates are shown only when it is non-null.
						MonsterCommonStatus monsterStatus = battleMaster.MonsterCommon;
						HunterStatus myOwnStatus = null;
						foreach (Hunter hunter in battleMaster.HunterList) {
								if (hunter.Status.IsMyOwn){
										myOwnStatus = hunter.Status;
								}
						}
						// Unless ShowDebugButtons is set, nothing is drawn and no button can fire.
						if (!RpgDebugFlag.GetFlag (RpgDebugFlagType.ShowDebugButtons)) {
								return;
						}
						for (int loop00 = 0; loop00 < hunterDebugInfo.Length; loop00 ++) {
								// Each slot gets a 200×100 area at the right edge, stepped 50 px
								// apart. Slot 0 starts 200 px above the bottom and slot 3 starts
								// 50 px above it.
								GUILayout.BeginArea (new Rect (Screen.width - 200, 50 * loop00 + Screen.height - 200, 200, 100));
								GUILayout.Label ("NPC" + loop00 + " : Just:" + hunterDebugInfo [loop00].NPCHunterPerJustGuard.ToString () + " Normal:" + hunterDebugInfo [loop00].NPCHunterPerNormalGuard.ToString (), debugStyle);
								GUILayout.Label (hunterDebugInfo [loop00].npcCurrentAI, debugStyle);
								GUILayout.EndArea ();
						}

								float maxWidth = Screen.width;
								float maxHeight = Screen.height;

								// The button column is 150 px wide against the right edge,
								// starting at y = 60 and 500 px tall.
								GUILayout.BeginArea(new Rect(maxWidth - 150, 60, 150, 500));
								if (GUILayout.Button("monsterKill",GUILayout.Height(50)))
								{
										SysDebug.Log("Monster Kill!!!");
										MonsterKill();
								}
								if (GUILayout.Button("hunterKill00",GUILayout.Height(50)))
								{
										HunterKill(0);
								}
								if (GUILayout.Button("hunterKill01",GUILayout.Height(50)))
								{
										HunterKill(1);
								}
								if (GUILayout.Button("hunterKill02",GUILayout.Height(50)))
								{
										HunterKill(2);
								}
								if (GUILayout.Button("hunterKill03",GUILayout.Height(50)))
								{
										HunterKill(3);
								}	

								// The speed buttons move the time scale by ±1 through AddSpeed,
								// clamped to 0.1 to 8. Reset returns it to exactly 1.
								if (GUILayout.Button("battle speed up",GUILayout.Height(50)))
								{
										AddSpeed(1f);
								}
								if (GUILayout.Button("battle speed down",GUILayout.Height(50)))
								{
										AddSpeed(-1f);
								}	
								if (GUILayout.Button("battle speed reset",GUILayout.Height(50)))
								{
										Time.timeScale = 1f;
								}	
								GUILayout.Space(20);
								// Button returns true only for the event in which it was clicked,
								// so the click is kept until Update heals and clears it.
								monsterRecovery |= GUILayout.Button("monsterRecovery",GUILayout.Height(60));
								hunterReconeryAll |= GUILayout.Button("hunterRecoveryAll" ,GUILayout.Height(60));

								GUILayout.EndArea();

								// The main area covers the screen except a 200 px strip on the
								// right and the bottom 100 px, which hold the button column and
								// the NPC blocks.
								GUILayout.BeginArea(new Rect (0, 0, maxWidth - 200, maxHeight - 100));

								// The toggle states live in fields, so they persist across frames
								// and GUI events.
								checkGearBurstRate = GUILayout.Toggle(checkGearBurstRate,"GearBurstRate");
								showMonsterStatus = GUILayout.Toggle (showMonsterStatus, "ShowMonsterState");
								showHunterStatus = GUILayout.Toggle (showHunterStatus, "ShowMonsterStatus");

								if (checkGearBurstRate && myOwnStatus != null) {
										GUILayout.Label ("Weapon : " + myOwnStatus.GetBurstRate(GearType.Weapon), debugStyle);
										GUILayout.Label ("Helmet："	 + myOwnStatus.GetBurstRate(GearType.Helmet), debugStyle);
										GUILayout.Label ("Armor："	 + myOwnStatus.GetBurstRate(GearType.Armor), debugStyle);
										GUILayout.Label ("Gauntlet："+ myOwnStatus.GetBurstRate(GearType.Gauntlet), debugStyle);
								}


			        	Monster leaderMonster = battleMaster.LeaderMonster;
					      // Both status lists sit inside this check, so neither appears while
					      // there is no leader monster.
					      if (leaderMonster != null) {

										//monster一覧
										if(showMonsterStatus){
					    		    foreach (Monster monster in battleMaster.MonsterList) {

					   			        int conditionCounter = 0;
					      		      int resistValueAdded = 0;
										        // HP and Stun are read from the shared MonsterCommon
										        // status, while power, defence and tolerances come
										        // from each monster.
										        GUILayout.Label("■Monster" + monster.Id.ToString() + "■", debugStyle20);
										        scrollPosition = GUILayout.BeginScrollView (scrollPosition);
					      		      GUILayout.Box("HP：" + monsterStatus.Life + "/" + monsterStatus.MaxLife, debugStyle);
					   			        GUILayout.Label("Stun：" + monsterStatus.StunRate, debugStyle);
				       			      GUILayout.Label("Power : " + monster.Power (battleMaster, null), debugStyle);
				       			      GUILayout.Label("Defence : " + monster.Defence (battleMaster, null), debugStyle);
				       			      GUILayout.Label("Critical : " + monster.Critical, debugStyle);
				      		     		
				       				    // The counter is the value stored under the condition's
				       				    // name, or 0 when absent. The shown tolerance is
				       				    // floor(base + (100 − base) × counter / resistUp), using
				       				    // float division. For example, base 40, counter 1 and
				       				    // resistUp 4 give 40 + 60 × 0.25 = 55, and a counter equal
				       				    // to resistUp gives 100.
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Poison.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Poison.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.PoisonTolerance(battleMaster, null) + (100 - monster.PoisonTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("PoisonTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Blind.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Blind.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.BlindTolerance(battleMaster, null) + (100 - monster.BlindTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("BlindTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Angry.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Angry.ToString()] : 0;
				       				    // Angry and Struggle tolerances are read as properties,
				       				    // while the other tolerances are methods called with
				       				    // battleMaster and null.
				       				    resistValueAdded = Mathf.FloorToInt(monster.AngryTolerance + (100 - monster.AngryTolerance) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("AngryTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Struggle.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Struggle.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.StruggleTolerance + (100 - monster.StruggleTolerance) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("StruggleTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       						conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Stun.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Stun.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.StunTolerance(battleMaster, null) + (100 - monster.StunTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("StunTolerance : " + resistValueAdded, debugStyle);

				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Sleep.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Sleep.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.SleepTolerance(battleMaster, null) + (100 - monster.SleepTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("SleepTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Flames.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Flames.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.FlamesTolerance(battleMaster, null) + (100 - monster.FlamesTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("FlamesTolerance : " + resistValueAdded, debugStyle);

				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Freeze.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Freeze.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.FreezeTolerance(battleMaster, null) + (100 - monster.FreezeTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("FreezeTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Bind.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Bind.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.BindTolerance(battleMaster, null) + (100 - monster.BindTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
				       					  GUILayout.Label("BindTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       				    conditionCounter = monster.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Shock.ToString()) ? monster.Condition.ConditionCounterList[Monster.ConditionFactor.Shock.ToString()] : 0;
				       				    resistValueAdded = Mathf.FloorToInt(monster.ShockTolerance(battleMaster, null) + (100 - monster.ShockTolerance(battleMaster, null)) * (conditionCounter / (float)BattleRules.Instance.resistUp));
       					      		GUILayout.Label("ShockTolerance : " + resistValueAdded, debugStyle);
				       			      	
				       					  GUILayout.Label("Attribute : " + monster.Attribute.ToString(), debugStyle);

							          GUILayout.EndScrollView();
								        	}
						     	}

								//hunter一覧
										if(showHunterStatus){
											// Counts hunters in list order so that each hunter
											// keeps its own scroll position between GUI events.
											int loop00 = 0;
											foreach (Hunter hunter in battleMaster.HunterList) {
												GUILayout.Label("■Hunter" + hunter.Id.ToString() + "■", debugStyle20);
												scrollHunterPosition[loop00] = GUILayout.BeginScrollView (scrollHunterPosition[loop00]);
												GUILayout.Box("HP：" + hunter.Status.Life + "/" + hunter.Status.MaxLife, debugStyle);
												// Hunter stats are evaluated with the leader monster
												// as the opponent.
												GUILayout.Label("Power : " + hunter.Power (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("Defence : " + hunter.Defence (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("Critical : " + hunter.Critical (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("AddStunRate : " + hunter.AddStunRate, debugStyle);
												GUILayout.Label("PowFire : " + hunter.PowFire (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("PowWater : " + hunter.PowWater (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("PowWood : " + hunter.PowWood (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("PowLight : " + hunter.PowLight (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("PowDark : " + hunter.PowDark (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("DefFire : " + hunter.DefFire (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("DefWater : " +hunter.DefWater (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("DefWood : " + hunter.DefWood (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("DefLight : " + hunter.DefLight (battleMaster, leaderMonster), debugStyle);
												GUILayout.Label("DefDark : " + hunter.DefDark (battleMaster, leaderMonster), debugStyle);
												GUILayout.EndScrollView();
												loop00 ++;
									   	}
									   }
				        }

								GUILayout.EndArea();

				}
		}
}
