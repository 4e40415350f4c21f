/*
 * Meteo device contract with a single settable ballistic-calculator toggle.
 */
using UnityEngine;

public interface IConcreteMeteo
{
	bool IsEnableBallisticCalculator { get; set; }
}
