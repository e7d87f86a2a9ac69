/*
 * Loads the game base data through a hash-keyed local cache. The stored hash is read and sent with
 * the request. An empty hash in the reply means the cache matches, so BaseData.txt is read from
 * disk and deserialized on the thread pool. Otherwise the new raw text and then its hash are
 * written to disk. File I/O and decoding run as SysThreadPool tasks that later phases poll through
 * isDone, and the final phase publishes the data to SimParamManager and rebuilds the quest lookup
 * by questId.
 */
using System;
using Simulation;
using UnityEngine;
using DRAROTEC;
using Object = UnityEngine.Object;

namespace Simulation
{
	public class SimSeqUpdateGameBaseData : SysSequenceBase
	{
		/// <summary>
		/// Null when no hash file could be read; the request is then sent without one.
		/// </summary>
		string hash_;
		SimJsonGameBaseData baseData_;
		SimSeqHttpRequestGameBaseData	httpRequest_ = null;
		SysFileStorageType storageType_;
		SysFileReadTask readTask_;
		SysFileWriteTask writeTask_;
		DeserializeTask deserializeTask_;

		public SimSeqUpdateGameBaseData() : base()
		{

		}

		protected override void OnDestroy()
		{
		}

		protected override void cmdEntry()
		{
			switch (phase) {
			case 0:
				phase = 0x0;
				storageType_ = SysFileStorageType.Temporary;
				readTask_ = new SysFileReadTask ("BaseHash.txt", storageType_);
				SysThreadPool.AddTask (readTask_);
				phase++;
				break;
			case 1:
				if (!readTask_.isDone) {
					break;
				}
				if (readTask_.success) {
					hash_ = readTask_.text;
				}
				// Reached whether or not the read succeeded, so a missing hash file just leads to
				// a request without a hash.
				goto case 0x64;
			case 0x64:
				phase = 0x64;
				httpRequest_ = new SimSeqHttpRequestGameBaseData ();
				if (hash_ != null) {
					httpRequest_.hash = hash_;
				}
				WaitSequence (httpRequest_);
				phase++;
				break;
			case 0x65:
				if (SimHttpUtil.IsFail (lastRequest)) {
					// A failed request is sent again at once within the same call, with no delay
					// or retry count.
					goto case 0x64;
				}
				baseData_ = httpRequest_.jsonResult;
				if (baseData_.hash.IsNullOrEmpty ()) {
					SysDebug.Log ("[BaseData] hash match. use exits data", new object[] {  });
					goto case 300;
				}
				goto case 200;
			case 200:
				phase = 200;
				SysFileStorage.DeleteFile ("BaseHash.txt", SysFileStorageType.Compress);
				writeTask_ = new SysFileWriteTask ("BaseData.txt", httpRequest_.rawText, storageType_);
				SysThreadPool.AddTask (writeTask_);
				phase++;
				break;
			case 0xC9:
				if (!writeTask_.isDone) {
					break;
				}
				// The hash is written only after the data file write task has finished, so the
				// hash on disk is written after the data it describes.
				writeTask_ = new SysFileWriteTask ("BaseHash.txt", baseData_.hash, storageType_);
				SysThreadPool.AddTask (writeTask_);
				phase++;
				break;
			case 0xCA:
				// Freshly downloaded data skips the cache read because it is already in baseData_.
				goto case 400;
			case 300:
				phase = 300;
				readTask_ = new SysFileReadTask ("BaseData.txt", storageType_);
				SysThreadPool.AddTask (readTask_);
				phase++;
				break;
			case 0x12D:
				if (!readTask_.isDone) {
					break;
				}
				// If the cached data can't be read, the hash file is deleted, hash_ is cleared and
				// the request is made again.
				if (!readTask_.success) {
					SysFileStorage.DeleteFile ("BaseHash.txt", SysFileStorageType.Compress);
					hash_ = string.Empty;
					goto case 0x64;
				}
				SysStopwatch.Start ("BaseData Decode");
				deserializeTask_ = new DeserializeTask (readTask_.text);
				SysThreadPool.AddTask (deserializeTask_);
				phase++;
				break;
			case 0x12E:
				// Returns rather than breaking; either way the phase is polled again on the next
				// call.
				if (!deserializeTask_.isDone) {
					return;
				}
				baseData_ = deserializeTask_.result;
				SysStopwatch.Stop ("BaseData Decode");
				goto case 0x190;
			case 0x190:
				phase = 0x190;
				// Task and request references are dropped before the forced collection so their
				// raw text can be reclaimed.
				httpRequest_ = null;
				readTask_ = null;
				writeTask_ = null;
				deserializeTask_ = null;
				GC.Collect ();
				SimParamManager.jsonGameBaseData = baseData_;
				// Cleared before rebuilding; because entries are set by indexer, a questId found
				// in more than one list keeps the entry from the later list.
				SimParamManager.jsonQuestBaseDatas.Clear ();
				foreach (SimJsonWorldBaseData worldBase in SimParamManager.jsonGameBaseData.worldBase) {
					foreach (SimJsonQuestBaseData questBase in worldBase.questBase) {
						SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
						// World quests get questType 1 and their world id; the other lists use 2
						// gacha, 3 event, 5 compe and pvp, 6 advent, 7 gvg, 8 tower, 9 region and
						// 11 contest.
						SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
							questType = 1,
							worldId = worldBase.worldId
						});
					}
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.gachaQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 2
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.eventQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 3
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.compeQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 5
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.adventQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 6
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.gvgQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 7
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.towerQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 8
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.regionQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 9
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.pvpQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 5
					});
				}
				foreach (SimJsonQuestBaseData questBase in SimParamManager.jsonGameBaseData.contestQuestData) {
					SimParamManager.jsonQuestBaseDatas [questBase.questId] = questBase;
					SimParamManager.AddQuestKind (questBase.questId, new SimQuestKind {
						questType = 11
					});
				}
				// Sorts categories by ascending priority; the comparator returns p minus q, so
				// priorities 3, 1, 2 come out 1, 2, 3.
				SimParamManager.jsonGameBaseData.questCategoryBase = SysUtil.StableSort<SimJsonQuestCategoryBaseData> (SimParamManager.jsonGameBaseData.questCategoryBase, (SimJsonQuestCategoryBaseData p, SimJsonQuestCategoryBaseData q) => {
					return p.priority - q.priority;
				});
				Done (null);
				break;
			}
		}

		/// <summary>
		/// Decodes the cached JSON text off the main thread; result stays null until Execute has
		/// run, so it is read only after isDone.
		/// </summary>
		private class DeserializeTask : SysThreadTask
		{
			private string text_;

			private SimJsonGameBaseData result_;

			public SimJsonGameBaseData result
			{
				get
				{
					return this.result_;
				}
			}

			public DeserializeTask(string text)
			{
				this.text_ = text;
			}

			public override void Execute()
			{
				this.result_ = SimJsonGameBaseDataSerializer.DeserializeJsonReader(new SysJsonReader(this.text_));
			}
		}
	}
}
