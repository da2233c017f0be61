/*
 * Holds a boost amount and an expiry value. A boost counts as active only when the amount is above
 * zero, whatever the expiry holds.
 */
using UnityEngine;

public class CtmBoostItem
{
	private int boostValue;
	private long expiryTime;
	
	public int boostV
	{
    	get
    	{
    		return boostValue;
    	}
    	set
    	{
    		boostValue = value;
    	}
    }
	
    public long expT
    {
    	get
    	{
    		return expiryTime;
    	}
    	set
    	{
    		expiryTime = value;
    	}
    }

   	public bool IsBoostActive
   	{
   		get
   		{
   			return boostV > 0;
   		}
    }
    
    public CtmBoostItem( int value, long expire)
    {
    	boostValue = value;
    	expiryTime = expire;
    }
}
