/// <summary>
/// Outcome states, mostly causes of death; none is declared first, so it is the default value.
/// </summary>
public enum DeadState
{
    none,
    starvation,
    dehydration,
    fatigue,
    Suicide,
    heatstroke,
    frozen,
    drinking,
    shock,
    Get_shot,
    Puppy,
    burglarKill,
    assaultRobbery,
    Specimen,
    Obstruction,
    moneyNo,
    moneyOk
}
