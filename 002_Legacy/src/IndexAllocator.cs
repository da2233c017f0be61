/*
 * Hands out free slots from the fixed range 0 to numIndices - 1, tracked in a bool array. Every
 * slot below _smallestFreeIndex stays claimed, so each search can start there.
 */
using System;

public class IndexAllocator
{
	public IndexAllocator(int numIndices)
	{
		_claimedIndexList = new bool[numIndices];
		_numIndicies = numIndices;
	}

	public int NumFreeIndicies
	{
		get
		{
			return _numIndicies - _currentCount;
		}
	}

	/// <summary>
	/// Returns the lowest free indices in ascending order, or logs and returns null if too few are
	/// free. Example with 5 slots: claiming 1 gives [0]; claiming 2 gives [1,2]; after unclaiming
	/// [1], claiming 2 gives [1,3] and leaves 4 as the smallest free index.
	/// </summary>
	public int[] ClaimIndicies(int numToClaim)
	{
		if (numToClaim > NumFreeIndicies)
		{
			SVDebugLog.SplunkLog("Not enough room to claim " + numToClaim + " more indicies. " + _currentCount +
				" are claimed and the max is " + _numIndicies + ".");
			return null;
		}
		
		int[] claimedIndicies = new int[numToClaim];
		
		for (int k = 0, i = _smallestFreeIndex; k < numToClaim && i < _numIndicies; i++)
		{
			if (!_claimedIndexList[i])
			{
				claimedIndicies[k] = i;
				_claimedIndexList[i] = true;
				k++;
				_currentCount ++;
			}
		}
		
		// find the new smallest free index
		if (_currentCount < _numIndicies)
		{
			for (int j = claimedIndicies[numToClaim - 1]; j < _numIndicies; j++)
			{
				if (!_claimedIndexList[j])
				{
					_smallestFreeIndex = j;
					break;
				}
			}
		}
		else
		{
			_smallestFreeIndex = _numIndicies;
		}
		
		return claimedIndicies;
	}

	public void UnclaimIndicies(int[] indicies)
	{
		if (indicies != null)
		{
			for (int i = 0; i < indicies.Length; i++)
			{
				// A negative or too-large index throws here, and the catch skips that entry.
				try
				{
					int index = indicies[i];
					_claimedIndexList[index] = false;

					if (index < _smallestFreeIndex)
					{
						_smallestFreeIndex = index;
					}
					_currentCount --;
				}
				catch (IndexOutOfRangeException)
				{
					continue;
				}
			}
		}
	}

	private int _numIndicies;
	private int _currentCount;
	private int _smallestFreeIndex;
	private bool[] _claimedIndexList;
}
