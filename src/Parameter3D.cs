/*
 * Serializable set of vehicle tuning values, each limited in the Inspector by its Range slider.
 */
using UnityEngine;

[System.Serializable]
public class Parameter3D  {

	[Range(0, 200)]
	public float MinSpeedSteerAngel;
	[Range(0, -50)]
	public float MaxReversSpeed;
	[Range(0, 1700)]
	public float MoterTorque = 30;
	[Range(10, 200)]
	public float MaxSpeedSteerAngel = 10;
	[Range(0, 500)]
	public float MaxSpeedFarword = 100;
}
