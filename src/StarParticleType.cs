/// <summary>
/// Two star sizes that ItemIcon.Disable receives when a tool's phase ends.
/// </summary>
public enum StarParticleType
{
    big,
    small
}
