/*
 * Runs a balance minigame shown above the hero's bike. Each frame, balance drifts in Direction at
 * a rate force, which after the first input grows by increaseForce per second up to maxForce.
 * Brake input pushes balance up and accelerate pushes it down, both by hitForce, which grows with
 * how long the input has been held. Balance is clamped to [-1, 1], rotates the hand up to 90
 * degrees, and raises OnFailed on every update while it lies beyond 0.75 in either direction.
 * Direction follows the sign of balance and drops force back to minForce when it flips.
 */
using UnityEngine;

public class MoveBalancePanel : MonoBehaviour
{
	public enum UserAction
	{
		/// <summary>
		/// Numeric values give the push direction: brake is negative and accelerate is positive.
		/// </summary>
		Brake=-1,
		None=0,
		Accelerate=1
	}

    public GameObject myGameObject;

    public Transform myTransform;

	public Transform handTransform;

	public float minHitForce;

	public float maxHitForce;

	public float hitDuration;

	public float minForce;

	public float maxForce;

	public float increaseForce;

	float hitTime;

	float hitForce;

	float force;

	bool isInitialized;

	public bool IsActive
	{
		get
		{
			return myGameObject.activeSelf;
		}
	}

	public float HitTime
	{
		get
		{
			return hitTime;
		}

		set
		{
			hitTime=value;
			float hitPercent = Mathf.Clamp01(hitTime / hitDuration);

			// For example, with hitDuration 2, min 0.2 and max 0.8, a 1-second hold gives 0.5 and
			// a fresh hold gives 0.2.
			hitForce = Mathf.Clamp(hitPercent, minHitForce, maxHitForce);
		}
	}

	float balance;

    public event GameController.generalDelegate OnFailed;

	public float Balance
	{
		get
		{
			return balance;
		}

		set
		{
			balance=Mathf.Clamp(value,-1f,1f);

			if(balance>0)
			{
				// Positive balance drifts further positive and zero or negative drifts negative,
				// so the drift always grows away from the center.
				Direction=1;
			}
			else
			{
				Direction=-1;
			}

			handTransform.localRotation=Quaternion.AngleAxis(balance*90,Vector3.forward);

            // Fires on every set while over the threshold, not just once.
            if (Mathf.Abs(balance) > .75f && OnFailed != null)
            {
                OnFailed();
            }
		}
	}

	int direction;

	public int Direction
	{
		get
		{
			return direction;
		}

		set
		{
			if(direction!=value)
			{
				// A change of drift side restarts growth from minForce.
				force=minForce;
			}
			direction=value;
		}
	}
    UserAction userInput = UserAction.None; 

    public UserAction UserInput
    {
        get
        {
            return userInput;
        }

        set
        {
            userInput = value;
        }
    }

	[ContextMenu("Activate")]
	public void Activate()
	{
		userInput=UserAction.None;
		// The Balance setter also sets Direction, so force and direction are then overwritten on
		// the next lines.
		Balance=0;
		force=minForce;
		// Assigns the field directly to pick a random starting side without going through the
		// setter.
		direction=(Random.value>.5f)?1:-1;
		// Force does not grow until the first button press.
		isInitialized=false;
        myGameObject.SetActive(true);
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
    }

	public void AccelerateOn()
	{
		UserInput = UserAction.Accelerate;

		isInitialized=true;

		HitTime=0f;
	}

	public void AccelerateOff()
	{
		// Clears input only if it is still accelerate, so releasing one button does not cancel the
		// other.
		if(UserInput == UserAction.Accelerate)
		{
			UserInput=UserAction.None;
		}
	}

	public void BrakeOn()
	{
		UserInput = UserAction.Brake;
		
		isInitialized=true;
		
		HitTime=0f;
	}
	
	public void BrakeOff()
	{
		if(UserInput == UserAction.Brake)
		{
			UserInput=UserAction.None;
		}
	}

	void Update()
	{
		// Drift is applied before the player's push each frame.
		Balance+=Direction*Time.deltaTime*force;

		if(isInitialized)
		{
			force+=increaseForce*Time.deltaTime;
			force=Mathf.Min(force,maxForce);
		}

		if(userInput != UserAction.None)
		{
			HitTime+=Time.deltaTime;
		}

		switch(userInput)
		{
			case UserAction.Brake:
			Balance+=hitForce*Time.deltaTime;
			break;
			case UserAction.Accelerate:
			Balance-=hitForce*Time.deltaTime;	
			break;
		}

        // Follows the bike 1.5 units above it, keeping the panel's own z.
        Vector3 position = NormalGamePlay.Instance.heroController.bike.myTransform.position + new Vector3(0, 1.5f);
        position.z = myTransform.position.z;
        myTransform.position = position;
	}
}
