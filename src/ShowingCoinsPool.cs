/*
 * Pool of ShowingCoin components, using the generic Pool base unchanged.
 */
using UnityEngine;

public class ShowingCoinsPool : Pool<ShowingCoin>
{
	
}
