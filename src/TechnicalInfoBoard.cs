/*
 * Fills five sliders with one bike's stats. Init scales each slider to the highest value of that
 * stat among all bikes in StoreDB, and it runs once before Show, so every bike shares one scale
 * per bar.
 */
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
    /// Scales each bar to that stat's highest value over all bikes; the 2% margin keeps the top
    /// bike short of full.
    /// </summary>
    public void    Init    ()
    {
		// The maxima start at zero, so with no bikes a slider's maxValue stays 0. For example,
		// speeds of 100 and 150 give a maxValue of 153.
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
        acceleration.maxValue   = maxAcceleration * 1.02f;
        brakeSlider.maxValue    = maxBrakePower * 1.02f;
        technicalSlider.maxValue= maxTechnical  * 1.02f;
        consumeSlider.maxValue  = maxConsumeRate * 1.02f;
    }

    public void    Show    (BikeInfo bikeInfo)
    {
	    // The values come from BikeInfo's getter methods, while Init scales from its raw fields;
	    // the technical bar shows GetResistance.
	    speedSlider.value       =    bikeInfo.GetSpeed();
	    acceleration.value      =   bikeInfo.GetAcceleration();
	    brakeSlider.value       =   bikeInfo.GetBrake();
        technicalSlider.value   =   bikeInfo.GetResistance();
        consumeSlider.value     =   bikeInfo.GetConsumeRate();
	}
}
