/*
 * Runs the drop-item presentation and then credits the drops to the battle context. DropRecall
 * creates a fly effect for each drop entry of every monster. Each effect is chosen by item kind
 * and rarity tier and aimed at that kind's resource bar slot. DropRecall then hides the monster
 * and waits until the effects have landed. GetDropItem walks the same drop lists again to add
 * counts, track the highest rarity per kind and acquire items, then refreshes the resource bar.
 * Both passes build a bitmask of the kinds seen, indexed by ItemKind, which picks the sounds to
 * play.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
    namespace MicroThread
    {
        /// <summary>
        /// ドロップアイテム処理用 シーケンスクラス
        /// </summary>
        public class DropItemSequence : MicroThread
        {
            /// <summary>
            /// Fly specs are looked up once when the sequence is created. There are three tiers
            /// each for coin, soul, gear, orb, recipe and egg, plus one for any other item.
            /// </summary>
            private Battle.Data.FlySpec dropCoin1Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_COIN_01");
            private Battle.Data.FlySpec dropCoin2Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_COIN_02");
            private Battle.Data.FlySpec dropCoin3Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_COIN_03");
            private Battle.Data.FlySpec dropSoul1Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_SOUL_01");
            private Battle.Data.FlySpec dropSoul2Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_SOUL_02");
            private Battle.Data.FlySpec dropSoul3Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_SOUL_03");
            private Battle.Data.FlySpec dropGear1Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_GEAR_01");
            private Battle.Data.FlySpec dropGear2Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_GEAR_02");
            private Battle.Data.FlySpec dropGear3Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_GEAR_03");
            private Battle.Data.FlySpec dropOrb1Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_ORB_01");
            private Battle.Data.FlySpec dropOrb2Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_ORB_02");
            private Battle.Data.FlySpec dropOrb3Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_ORB_03");
            private Battle.Data.FlySpec dropRecipe1Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_RECIPE_01");
            private Battle.Data.FlySpec dropRecipe2Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_RECIPE_02");
            private Battle.Data.FlySpec dropRecipe3Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_RECIPE_03");
            private Battle.Data.FlySpec dropEgg1Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_EGG_01");
            private Battle.Data.FlySpec dropEgg2Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_EGG_02");
            private Battle.Data.FlySpec dropEgg3Spec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_EGG_03");
            private Battle.Data.FlySpec dropOtherSpec = Battle.Data.FlyBaseData.Instance.GetFlySpec(Battle.BattlerType.Monster, "EF_DROPITEM_OTHER");

            // アイテム種類
            public enum ItemKind
            {
                /// <summary>
                /// Each value is a bit index in the drop masks, so Coin is bit 0 with value 1 and
                /// Other is bit 6.
                /// </summary>
                Coin = 0,
                Gear,
                Soul,
                Orb,
                Recipe,
                Egg,
                Other,
                /// <summary>
                /// ItemKindNum is 7 and bounds the loops over the mask bits.
                /// </summary>
                ItemKindNum = Other + 1,
            };

            public DropItemSequence(BattleMaster battleMaster)
            {
                task = Build(battleMaster);
            }

            /// <summary>
            /// ドロップアイテム行動中シーケンス
            /// </summary>
            /// <param name="battleMaster"></param>
            private IEnumerator Build(BattleMaster battleMaster)
            {
                // モンスターからドロップアイテムを出現させ
                // それがリコールするまでの処理
                IEnumerator iter = DropRecall(battleMaster);
                // The recall coroutine is stepped once per frame, and items are credited only
                // after all effects have finished.
                while (iter.MoveNext()) {
                    yield return null;
                }

                // ドロップアイテムを取得し
                // それに従いポップアップ処理を行う
                GetDropItem(battleMaster);
            }

            /// <summary>
            /// ドロップアイテムのリコール処理を行う
            /// </summary>
            /// <param name="battleMaster"></param>
            private IEnumerator DropRecall(BattleMaster battleMaster)
            {
                // Each fly effect targets the screen position of the resource bar slot for its
                // kind.
                RpgIfResourceBar resourceBar = RpgUIManager.resourceBar;
                // dropItemMask collects one bit per kind across all monsters and is not reset
                // between them.
                int dropItemMask = 0;
                List<BattleFlyNode> nodeList = new List<BattleFlyNode>();
                foreach (Monster Monsters in battleMaster.MonsterList) {
                    // ドロップアイテム演出のセットアップ
                    foreach (SimJsonDropItemData dropItem in Monsters.Status.Profile.monsterData.dropItems) {

                        DRAROTEC.SysDebug.Assert(null != dropItem, "DropItem is null!");

                        BattleFlyNode node = null;
                        // The kind is the integer quotient of the id by 10000000. For example, an
                        // id of 30000123 gives 3 and takes the orb branch, and any id below
                        // 10000000 gives 0 and ends in the generic branch.
                        int kindId = dropItem.itemId / 10000000;
                        switch (kindId) {
                        case 3:     // オーブ
                            SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData(dropItem.itemId);
                            // A missing base record counts as rarity 0. Rarity below 3 uses tier
                            // 1, exactly 3 uses tier 2, and 4 or more uses tier 3. The soul,
                            // recipe and gear branches use the same cut points.
                            int orbRarity = (orbBaseData != null) ? orbBaseData.rarity : 0;
                            if (orbRarity < 3) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropOrb1Spec, resourceBar.OrbScreenPos);
                            } else if (orbRarity < 4) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropOrb2Spec, resourceBar.OrbScreenPos);
                            } else {
                                node = CreateFlyEffect(battleMaster, Monsters, dropOrb3Spec, resourceBar.OrbScreenPos);
                            }
                            dropItemMask |= (1 << (int)ItemKind.Orb);
                            break;
                        case 4:     // ソウル
                        case 5:
                            SimJsonSoulBaseData soulBaseData = SimBaseDataUtil.GetSoulBaseData(dropItem.itemId);
                            int soulRarity = (soulBaseData != null) ? soulBaseData.rarity : 0;
                            if (soulRarity < 3) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropSoul1Spec, resourceBar.SoulScreenPos);
                            } else if (soulRarity < 4) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropSoul2Spec, resourceBar.SoulScreenPos);
                            } else {
                                node = CreateFlyEffect(battleMaster, Monsters, dropSoul3Spec, resourceBar.SoulScreenPos);
                            }
                            dropItemMask |= (1 << (int)ItemKind.Soul);
                            break;
                        case 6:     // 錬金レシピ
                            // The recipe's rarity comes from the orb base data looked up by
                            // itemParameter rather than by itemId.
                            SimJsonOrbBaseData recipeBaseData = SimBaseDataUtil.GetOrbBaseData(dropItem.itemParameter);
                            int recipeRarity = (recipeBaseData != null) ? recipeBaseData.rarity : 0;
                            if (recipeRarity < 3) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropRecipe1Spec, resourceBar.RecipeScreenPos);
                            } else if (recipeRarity < 4) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropRecipe2Spec, resourceBar.RecipeScreenPos);
                            } else {
                                node = CreateFlyEffect(battleMaster, Monsters, dropRecipe3Spec, resourceBar.RecipeScreenPos);
                            }
                            dropItemMask |= (1 << (int)ItemKind.Recipe);
                            break;
                        case 8:     // 繁殖卵
                            SimJsonBreedMonsterBaseData breedBaseData = SimBaseDataUtil.GetBreedMonsterBaseData(dropItem.itemParameter);
                            int breedRarity = (breedBaseData != null) ? breedBaseData.rarity : 0;
                            // Eggs use cut points one higher: below 4 is tier 1, 4 is tier 2, and
                            // 5 or more is tier 3.
                            if (breedRarity < 4) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropEgg1Spec, resourceBar.MiscScreenPos);
                            } else if (breedRarity < 5) {
                                node = CreateFlyEffect(battleMaster, Monsters, dropEgg2Spec, resourceBar.MiscScreenPos);
                            } else {
                                node = CreateFlyEffect(battleMaster, Monsters, dropEgg3Spec, resourceBar.MiscScreenPos);
                            }
                            dropItemMask |= (1 << (int)ItemKind.Egg);
                            break;
                        default:
                            // Gear is matched before the coin id and the fallback. Kinds 101 to
                            // 109 and 111 to 129 count as gear, so a kind of 110 or 130 goes on to
                            // the checks below.
                            if ((kindId >= 101 && kindId <= 109) || (kindId >= 111 && kindId <= 129)) {
                                // ギア
                                SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetGearBaseData(dropItem.itemId);
                                int gearRarity = (gearBaseData != null) ? gearBaseData.rarity : 0;
                                if (gearRarity < 3) {
                                    node = CreateFlyEffect(battleMaster, Monsters, dropGear1Spec, resourceBar.GearScreenPos);
                                } else if (gearRarity < 4) {
                                    node = CreateFlyEffect(battleMaster, Monsters, dropGear2Spec, resourceBar.GearScreenPos);
                                } else {
                                    node = CreateFlyEffect(battleMaster, Monsters, dropGear3Spec, resourceBar.GearScreenPos);
                                }
                                dropItemMask |= (1 << (int)ItemKind.Gear);
                                break;
                            }
                            // The coin tier depends on the amount dropped, not on rarity. An
                            // amount below dropCoinLv2 is tier 1, below dropCoinLv3 is tier 2, and
                            // anything larger is tier 3.
                            if (dropItem.itemId == 10000001) {
                                BattleRules rules = BattleRules.Instance;
                                if (dropItem.itemNum < rules.dropCoinLv2) {
                                    node = CreateFlyEffect(battleMaster, Monsters, dropCoin1Spec, resourceBar.CoinScreenPos);
                                } else if (dropItem.itemNum < rules.dropCoinLv3) {
                                    node = CreateFlyEffect(battleMaster, Monsters, dropCoin2Spec, resourceBar.CoinScreenPos);
                                } else {
                                    node = CreateFlyEffect(battleMaster, Monsters, dropCoin3Spec, resourceBar.CoinScreenPos);
                                }
                                dropItemMask |= (1 << (int)ItemKind.Coin);
                                break;
                            }
                            // Every remaining id uses the generic effect, and its icon texture is
                            // loaded by item id onto the first renderer of that node.
                            node = CreateFlyEffect(battleMaster, Monsters, dropOtherSpec, resourceBar.MiscScreenPos);
                            if (node != null && 0 < node.Renderers.Length) {
                                string path = BattleResources.ItemIconPath(string.Format("item_{0}.png", dropItem.itemId));
                                Texture texture = DRAROTEC.SysResourceLoader.Load(path, false, false).asset as Texture;
                                node.Renderers[0].material.mainTexture = texture;
                            }
                            dropItemMask |= (1 << (int)ItemKind.Other);
                            break;
                        }
                        // A kind bit is set even when no node could be created. Only created nodes
                        // are tracked and waited on.
                        if (node != null) {
                            nodeList.Add(node);
                            // Up to 0.2 seconds of random delay, plus up to half a unit of random
                            // offset on y and z, keep several drops from the same monster from
                            // overlapping.
                            node.BindTime += Random.value * 0.2f;
                            float yofs = Random.Range(-0.5f, +0.5f);
                            float zofs = Random.Range(-0.5f, +0.5f);
                            node.Offset += new Vector3(0.0f, yofs, zofs);
                            node.UpdateStartPos(true);
                            // onFlying shrinks the item as it nears its target.
                            node.onFlying += OnFlyingDropItem;
                        }
                    }
                    // ドロップアイテムへ誘導開始
                    Monsters.View.Show(false);
                    Monsters.Effector.EffDisappear(battleMaster, Monsters);
                    // The mask still carries bits from earlier monsters, so each call also plays
                    // the sounds for kinds those monsters dropped.
                    PlaySEDropItems(dropItemMask);
                }
                //----------------------------------------
                // ドロップ演出が進行して画面が落ち着くまで
                // 待つ
                float waitTime = 0f;
                // A fixed two seconds passes first. Then each tracked node is waited on until it
                // is destroyed or deactivated.
                while (waitTime < 2.0f) {
                    waitTime += Time.deltaTime;
                    yield return null;
                }
                foreach (BattleFlyNode node in nodeList) {
                    // 全ノードの飛行終了を待つ
                    while ((node != null) && (node.gameObject != null) && node.gameObject.activeSelf) {
                        yield return null;
                    }
                }
                yield break;
            }

            /// <summary>
            /// Returns the first node the effector creates for this spec, aimed at a screen
            /// position, or null when no nodes came back.
            /// </summary>
            private BattleFlyNode CreateFlyEffect(BattleMaster battleMaster, Monster monster, Battle.Data.FlySpec spec, Vector3 targetPos)
            {
                BattleFlyNode node = null;
                BattleFlyNode[] nodes = battleMaster.Effector.CreateFly(battleMaster, monster, spec);
                if (nodes != null && 0 < nodes.Length) {
                    node = nodes[0];
                    // The main camera turns the screen point into a world position, which is
                    // stored as the target offset.
                    node.TargetOffset = Camera.main.ScreenToWorldPoint(targetPos);
                    node.UpdateTargetPos(false);
                }
                return node;
            }

            /// <summary>
            /// rate is the flight progress, and the scale is 1 - rate held between 0.1 and 1. So
            /// rate 0.25 gives 0.75, and rate 0.95 gives 0.1.
            /// </summary>
            private void OnFlyingDropItem(BattleFlyNode node, float rate)
            {
                node.Controller.Scale(Mathf.Clamp(1.0f - rate, 0.1f, 1.0f));
            }

            /// <summary>
            /// ドロップアイテムを取得し
            /// それに従いポップアップ処理を行う
            /// </summary>
            /// <param name="battleMaster"></param>
            private void GetDropItem(BattleMaster battleMaster)
            {
                // Uses the same kind decoding as DropRecall but updates BattleContext instead of
                // creating effects, over the same monster list.
                BattleContext battleContext = BattleContext.Instance;
                RpgIfResourceBar resourceBar = RpgUIManager.resourceBar;
                int dropItemMask = 0;
                foreach (Monster Monsters in battleMaster.MonsterList) {
                    // アイテム取得
                    foreach (SimJsonDropItemData dropItem in Monsters.Status.Profile.monsterData.dropItems) {
                        int itemId = dropItem.itemId;
                        int itemNum = dropItem.itemNum;
                        // rarity stays 0 for coin and other items and is passed to AcquireItem as
                        // 0.
                        int rarity = 0;
                        int kindId = itemId / 10000000;
                        switch (kindId) {
                        case 3:         // オーブ
                            SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData(itemId);
                            rarity = (orbBaseData != null) ? orbBaseData.rarity : 0;
                            // Only the highest rarity seen per kind is kept, while HasOrbNum and
                            // the other totals add each entry's itemNum.
                            if (rarity > battleContext.MaxOrbRarity) {
                                battleContext.MaxOrbRarity = rarity;
                            }
                            battleContext.HasOrbNum += itemNum;
                            dropItemMask |= (1 << (int)ItemKind.Orb);
                            break;
                        case 4:         // ソウル
                        case 5:
                            SimJsonSoulBaseData soulBaseData = SimBaseDataUtil.GetSoulBaseData(itemId);
                            rarity = (soulBaseData != null) ? soulBaseData.rarity : 0;
                            if (rarity > battleContext.MaxSoulRarity) {
                                battleContext.MaxSoulRarity = rarity;
                            }
                            battleContext.HasSoulNum += itemNum;
                            dropItemMask |= (1 << (int)ItemKind.Soul);
                            break;
                        case 6:         // 錬金レシピ
                            SimJsonOrbBaseData recipeBaseData = SimBaseDataUtil.GetOrbBaseData(dropItem.itemParameter);
                            rarity = (recipeBaseData != null) ? recipeBaseData.rarity : 0;
                            if (rarity > battleContext.MaxRecipeRarity) {
                                battleContext.MaxRecipeRarity = rarity;
                            }
                            battleContext.HasRecipeNum += itemNum;
                            dropItemMask |= (1 << (int)ItemKind.Recipe);
                            break;
                        case 8:         // 繁殖卵
                            SimJsonBreedMonsterBaseData breedBaseData = SimBaseDataUtil.GetBreedMonsterBaseData(dropItem.itemParameter);
                            rarity = (breedBaseData != null) ? breedBaseData.rarity : 0;
                            if (rarity > battleContext.MaxEggRarity) {
                                battleContext.MaxEggRarity = rarity;
                            }
                            battleContext.HasEggNum += itemNum;
                            dropItemMask |= (1 << (int)ItemKind.Egg);
                            break;
                        default:
                            if ((kindId >= 101 && kindId <= 109) || (kindId >= 111 && kindId <= 129)) {
                                // ギア
                                SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetGearBaseData(itemId);
                                rarity = (gearBaseData != null) ? gearBaseData.rarity : 0;
                                if (rarity > battleContext.MaxGearRarity) {
                                    battleContext.MaxGearRarity = rarity;
                                }
                                battleContext.HasGearNum += itemNum;
                                dropItemMask |= (1 << (int)ItemKind.Gear);
                                break;
                            }
                            // Coins are added to HasCoinSum, and itemNum is zeroed so that the
                            // acquire loop below skips them.
                            if (itemId == 10000001) {
                                // ゼニー
                                battleContext.HasCoinSum += itemNum;
                                itemNum = 0;    // ゼニーは個数を持たない
                                dropItemMask |= (1 << (int)ItemKind.Coin);
                                break;
                            }
                            // Other items set only their mask bit and are acquired with rarity 0.
                            dropItemMask |= (1 << (int)ItemKind.Other);
                            break;
                        }
                        // AcquireItem is called once per unit. An itemNum of 3 gives three calls,
                        // and zero or a negative number gives none.
                        while (itemNum > 0) {
                            battleContext.AcquireItem(itemId, rarity);
                            itemNum--;
                        }
                    }
                }

                // 最終的なゼニー数の表示更新
                if ((dropItemMask & (1 << (int)ItemKind.Coin)) != 0) {
                    // The coin display is refreshed only when some monster dropped coins.
                    resourceBar.UpdateCoins(battleContext.HasCoinSum, true);
                }
                // 最終的なアイテム個数の表示更新
                if (dropItemMask > (1 << (int)ItemKind.Coin)) {
                    // The mask is greater than 1 exactly when a bit other than Coin is set. A
                    // coin-only mask of 1 skips this update, while coin plus gear gives 3 and runs
                    // it.
                    resourceBar.UpdateMiscs(battleContext.HasMiscNum, battleContext.DispMiscLevel, true);
                }

                // One collect sound is played for each kind bit set.
                PlaySEGetItems(dropItemMask);
            }

            private void PlaySEDropItems(int itemMask)
            {
                // Walks bits 0 to 6. Coin has its own sound, and every other set bit plays the
                // gear drop sound, so several kinds play that sound several times in one call.
                for (int i = 0; i < (int)ItemKind.ItemKindNum; ++i) {
                    if ((itemMask & (1 << i)) != 0) {
                        switch (i) {
                        case (int)ItemKind.Coin:
                            // ドロップSE
                            DRAROTEC.SysAudioPlayer.PlaySE("se_drop_coin01");
                            break;
                        case (int)ItemKind.Gear:
                        case (int)ItemKind.Soul:
                        case (int)ItemKind.Orb:
                        case (int)ItemKind.Recipe:
                        case (int)ItemKind.Egg:
                        case (int)ItemKind.Other:
                            DRAROTEC.SysAudioPlayer.PlaySE("se_drop_gear01");
                            break;
                        }
                    }
                }
            }

            private void PlaySEGetItems(int itemMask)
            {
                // Same bit walk as PlaySEDropItems, using the collect sounds.
                for (int i = 0; i < (int)ItemKind.ItemKindNum; ++i) {
                    if ((itemMask & (1 << i)) != 0) {
                        switch (i) {
                        case (int)ItemKind.Coin:
                            // 取得SE
                            DRAROTEC.SysAudioPlayer.PlaySE("se_drop_coin_collect01");
                            break;
                        case (int)ItemKind.Gear:
                        case (int)ItemKind.Soul:
                        case (int)ItemKind.Orb:
                        case (int)ItemKind.Recipe:
                        case (int)ItemKind.Egg:
                        case (int)ItemKind.Other:
                            DRAROTEC.SysAudioPlayer.PlaySE("se_drop_gear_collect01");
                            break;
                        }
                    }
                }
            }

        }
    }
}
