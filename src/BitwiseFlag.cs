/*
 * Wraps an int as 31 flags, bits 0 to 30, read and written by index, and turns a non-negative int
 * into a string of binary digits.
 */
using UnityEngine;

public class BitwiseFlag {
	private int number;

	public BitwiseFlag(int number = 0)
	{
		this.number = number;
	}

	public static BitwiseFlag FromInt(int n){
		return new BitwiseFlag(n);
	}
	
	public int ToInt()
	{
		return number;
	}

	public bool this[int index]
	{
		get
		{
			if (index < 0 || index > 30)
			{
				throw new System.Exception("Index Out of Range");
			}
			
			return ((number >> index) % 2 == 1);
		}
		set
		{
			if (index < 0 || index > 30)
			{
				throw new System.Exception("Index Out of Range");
			}
			
			int mask = 1 << index;
			if (value)
			{
				number = number | mask;
			}
			else
			{
				number = number & (~mask);
			}
		}
	}

	/// <summary>
	/// Recursion puts the lowest bit last: 6 gives GetBinary(3) + "0", which is "1" + "1" + "0", so
	/// "110".
	/// </summary>
	public static string GetBinary(int n){
		if (n < 2){
			return n.ToString();
		}
		int rem = n % 2;
		n = n / 2;
		return GetBinary(n) + rem.ToString();
	}

	public void ResetAll(){
		for (int i = 0; i <= 30; i++){
			this[i] = false; 
		}
	}
	
}
