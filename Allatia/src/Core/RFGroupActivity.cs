namespace ALLATIA.Core
{
    /// <summary>
    /// Activity key of an RF system in a group, as the engine takes it.
    /// </summary>
    public enum RFGroupActivity
    {
        INACTIVE = 0,
        ACTIVE = 1
    }
}
