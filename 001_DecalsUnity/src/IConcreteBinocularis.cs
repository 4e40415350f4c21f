/*
 * Binocular settings: a zoom flag, a list of increase rates with a settable current rate, and two
 * detector toggles.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IConcreteBinocularis
{
	public bool IsZoomedScope { get; }
	
	List<float> IncreaseRate { get; }
	
	float CurrentIncreaseRate { get; set; }
	
	bool IsRangeDetector { get; set; }
	
	bool IsSpeedDetector { get; set; }
}
