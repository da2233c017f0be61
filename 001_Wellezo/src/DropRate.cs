using UnityEngine;
using System.Collections.Generic;
using USP_Dictionary;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class DropRate
{
	public string Item;
	public float Rate;
	
	public DropRate (string item, float rate)
	{
		Item = item;
		Rate = rate;
	}

	/// <summary>
	/// Equality and hashing use only Item, so two records for the same item with different rates
	/// count as duplicates.
	/// </summary>
	public override bool Equals( System.Object other )
	{
		DropRate p2 = other as DropRate;
		
		if( p2 == null )
			return false;
		
		return Item.Equals(p2.Item);
	}

	//Provided because Equals was overriden
	//See: http://msdn.microsoft.com/en-us/library/ms173147(v=vs.80).aspx
	public override int GetHashCode()
	{
		return Item.GetHashCode();
	}
}

public class DropRateComparer : IComparer<DropRate> 
{    
    //implementing the IComparer
    public int Compare (DropRate lPair, DropRate rPair)
	{
		if( lPair == null || rPair == null )
			throw new System.Exception( "Pair is not compatible in DropRateComparer.CompareTo" );
		
		//we want to sort in descending order so we compare values in the order of right to left
		int rel = rPair.Rate.CompareTo(lPair.Rate);
		
		//if the rates are the same, fallback to Item string comparison
		if( rel == 0 )
		{
			// Equal rates fall back to ascending Item order, so sorting is deterministic.
			rel = lPair.Item.CompareTo( rPair.Item );
		}
		
		return rel;
	}
}
