using UnityEngine;
using UnityEngine.UI;

// This script is controller for Bikes Technial Info Board panel
public class TechnicalInfoBoard : MonoBehaviour
{
    public Slider speedSlider;
    public Slider acceleration;
    public Slider brakeSlider;
    public Slider technicalSlider;
    public Slider consumeSlider;


    /// <summary>
    /// Uses the highest value over all bikes so every bar shares one scale; the 2% margin keeps the
    /// top bike short of full.
    /// </summary>
    public void    Init    ()
    {
		float maxSpeed = 0;
        float maxAcceleration = 0;
        float maxBrakePower = 0;
        float maxTechnical  = 0;
        float maxConsumeRate = 0;

		for (int i = 0; i < StoreDB.Instance.bikes.Length; i++)
		{
			maxSpeed		=	Mathf.Max(maxSpeed, StoreDB.Instance.bikes[i].bikeInfo.speed);
			maxAcceleration	=	Mathf.Max(maxAcceleration, StoreDB.Instance.bikes[i].bikeInfo.acceleration);
			maxBrakePower	=	Mathf.Max(maxBrakePower, StoreDB.Instance.bikes[i].bikeInfo.brakePower);
            maxTechnical    =   Mathf.Max(maxTechnical, StoreDB.Instance.bikes[i].bikeInfo.technical);
            maxConsumeRate  =   Mathf.Max(maxConsumeRate, StoreDB.Instance.bikes[i].bikeInfo.consumeRate);
        }

        speedSlider.maxValue    = maxSpeed 	    * 1.02f;
        // Every slider takes its maximum from speed, not from its own computed maximum.
        acceleration.maxValue   = maxSpeed      * 1.02f;
        brakeSlider.maxValue    = maxSpeed      * 1.02f;
        technicalSlider.maxValue= maxSpeed      * 1.02f;
        consumeSlider.maxValue  = maxSpeed      * 1.02f;
    }

    public void    Show    (BikeInfo bikeInfo)
    {
	    speedSlider.value       =    bikeInfo.GetSpeed();
	    acceleration.value      =   bikeInfo.GetAcceleration();
	    // Brake and consume show acceleration and resistance values as written.
	    brakeSlider.value       =   bikeInfo.GetAcceleration();
        technicalSlider.value   =   bikeInfo.GetResistance();
        consumeSlider.value     =   bikeInfo.GetResistance();
	}
}
