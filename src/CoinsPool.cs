/*
 * Pool of Coin components; all allocation and reuse come from the generic Pool base.
 */
using UnityEngine;

public class CoinsPool : Pool<Coin>
{

}
