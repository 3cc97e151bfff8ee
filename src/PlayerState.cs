/*
 * Flat list of player condition values in a single enum, so each name maps to an integer by its
 * position.
 */
using UnityEngine;

public enum PlayerState
{
    /// <summary>
    /// Normal is zero, so unset fields of this type read as Normal.
    /// </summary>
    Normal, Sleep, Full, Normal_Hungey, Hungry, Starving, Malnutrition, Moist, Normal_Moist,
    Thirsty, Dehydration, DryUP, Lively, Normal_Lively, Tired, Extrem_tired, Zombie_like, Delight, Normal_Delight,
    Unrest, Panic, Suicidal_impulse, High_Fever, Fever, Normal_Temper, Hypothermic, Extreme_Hypothermic,
    Drunk_as_a_fish, Drunken, Weak_injury, Serious_injury, Fruition, Normal_Hurt
};
