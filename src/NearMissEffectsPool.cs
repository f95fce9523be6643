/*
 * Pool of NearMissEffect components; allocation and reuse come from the generic Pool base.
 */
using UnityEngine;

public class NearMissEffectsPool : Pool<NearMissEffect>
{
	
}
