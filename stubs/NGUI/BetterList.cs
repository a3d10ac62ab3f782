// Stands in for NGUI's BetterList<T>: the growable list the widgets' OnFill overrides fill.
using System.Collections.Generic;

public class BetterList<T>
{
	T[] mBuffer = new T[8];
	public int size = 0;

	public void Add(T item)
	{
		if (size == mBuffer.Length) System.Array.Resize(ref mBuffer, size * 2);
		mBuffer[size++] = item;
	}

	public bool Contains(T item)
	{
		for (int i = 0; i < size; ++i)
			if (EqualityComparer<T>.Default.Equals(mBuffer[i], item)) return true;
		return false;
	}
}
