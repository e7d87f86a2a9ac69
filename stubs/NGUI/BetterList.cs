// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;

/// <summary>A growable list of values that widgets fill with their geometry.</summary>
public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer = new T[0];
	public int size = 0;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add (T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
		buffer[size++] = item;
	}

	public void Clear () { size = 0; }

	public T[] ToArray () { T[] a = new T[size]; System.Array.Copy(buffer, a, size); return a; }

	public IEnumerator<T> GetEnumerator () { for (int i = 0; i < size; ++i) yield return buffer[i]; }
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () { return GetEnumerator(); }
}
