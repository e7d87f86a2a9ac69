/*
 * Keeps a FIFO of pending battle commands whose objects are recycled through per-type pools.
 * Enqueue<T> takes an instance from T's pool, clears its flags and appends it. Dequeue removes the
 * head and returns it to its pool at once, so the next Enqueue of the same type may hand that
 * object out again and reset its flags.
 */
using DalreNor;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rpg.Battle
{
	public class CommandQueue
	{
		/// <summary>
		/// Pool whose first useCount entries are in use and the rest are free; the list never
		/// shrinks.
		/// </summary>
		private class InnerQueue<T> where T : new()
		{
			private int useCount;

			private List<T> itemQueue = new List<T>();

			public T GetItem()
			{
				if (this.itemQueue.Count < this.useCount + 1)
				{
					// For reference types default(T) is null, so a new instance is created; value
					// types use their default.
					this.itemQueue.Add((default(T) == null) ? Activator.CreateInstance<T>() : default(T));
				}
				T result = this.itemQueue[this.useCount];
				this.useCount++;
				return result;
			}

			public void BackItem(T item)
			{
				int num = this.itemQueue.IndexOf(item, 0, this.useCount);
				if (num < 0)
				{
					return;
				}
				this.useCount--;
				// The returned item swaps with the last in-use entry to keep the in-use prefix
				// contiguous: with [A,B,C] all in use, returning A gives [C,B,A] and useCount 2.
				this.itemQueue[num] = this.itemQueue[this.useCount];
				this.itemQueue[this.useCount] = item;
			}
		}

		public abstract class CommandBase
		{
			public bool IsApplied
			{
				get;
				set;
			}

			public bool IsDirty
			{
				get;
				set;
			}

			protected unsafe int ExportPacket(int id, byte[] chunkBuff, int dataSize, int packetSize, Action<int> action)
			{
				// Rounds up to a multiple of 8, e.g. 12 becomes 16 and 4 becomes 8.
				packetSize = (packetSize + 7 & -8);
				int num = Marshal.SizeOf(typeof(DalreNor.DistributorDef.PacketHeader));
				// Returns 0 when header plus padded payload would reach or pass the buffer end, so
				// an exact fit is refused too.
				if (dataSize + num + packetSize >= chunkBuff.Length)
				{
					return 0;
				}
				fixed (byte* ptr = &chunkBuff[dataSize])
				{
					DalreNor.DistributorDef.PacketHeader packetHeader = new DalreNor.DistributorDef.PacketHeader
					{
						id = id,
						dataSize = packetSize
					};
                    *(DalreNor.DistributorDef.PacketHeader*)ptr = packetHeader;
				}
				action(dataSize + num);
				return num + packetSize;
			}
		}

		private Dictionary<string, object> queueMap = new Dictionary<string, object>();

		private List<CommandQueue.CommandBase> commandQueue = new List<CommandQueue.CommandBase>();

		public CommandQueue.CommandBase Peek
		{
			get
			{
				return (this.commandQueue.Count > 0) ? this.commandQueue[0] : null;
			}
		}

		public T Enqueue<T>() where T : CommandQueue.CommandBase, new()
		{
			Type typeFromHandle = typeof(T);
			object item = null;
			if (!this.queueMap.TryGetValue(typeFromHandle.Name, out item))
			{
				item = new CommandQueue.InnerQueue<T>();
				this.queueMap[typeFromHandle.Name] = item;
			}
			CommandQueue.CommandBase commandBase = (CommandQueue.CommandBase)((CommandQueue.InnerQueue<T>)item).GetItem();
			this.commandQueue.Add(commandBase);
			commandBase.IsApplied = false;
			commandBase.IsDirty = false;
			return (T)((object)commandBase);
		}

		public CommandQueue.CommandBase Dequeue()
		{
			CommandQueue.CommandBase peek = this.Peek;
			if (peek != null)
			{
				this.commandQueue.RemoveAt(0);
				Type type = peek.GetType();
				object item = null;
				if (this.queueMap.TryGetValue(type.Name, out item))
				{
					Type type2 = item.GetType();
					type2.GetMethod("BackItem").Invoke(item, new object[]
					{
						peek
					});
				}
			}
			return peek;
		}
	}
}
