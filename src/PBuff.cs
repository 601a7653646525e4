/// <summary>
/// Abstract buff that carries a value and effect names; subclasses apply it to a BuffStatus.
/// </summary>
public abstract class PBuff : IBuff
{
    public float m_Value;
    public string[] m_BuffEffect;

    public abstract void UpdateStatus(ref BuffStatus stat);
}
