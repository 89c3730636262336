/// <summary>
/// Illness choices numbered 0–7 in declared order and stored in PlayerPrefs as ints.
/// </summary>
public enum IllnessType
{
    skinInjury,
    fallHurt,
    haveCold,
    stayUpLate,
    hitByBee,
    redEyes,
    stab,
    stomachache
}
