/*
 * Stores per-level upgrade bonus lists and per-stat damage factors that player scripts read,
 * indexing each list with a saved level minus one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageManager : MonoBehaviour
{
    public List<float> enginePercentage;
    public List<float> fuelPercentage;
    public List<float> economyPercentage;
    public List<float> strengthPercentage;
    public List<float> durabilityPercentage;

    // Damaged point for each level
    public float damagedEnginePerc;
    public float damagedFuelPerc;
    public float damagedEconomyPerc;
    public float damagedStrengthPerc;
    public float damagedDurabilityPerc;
}
