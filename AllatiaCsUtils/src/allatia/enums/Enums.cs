namespace allatia.enums
{
    /// <summary>Polarization axis: over ground (horizontal) or over the normal (vertical).</summary>
    public enum PolarizationAxisType
    {
        OverGround = 0,
        HORIZONTAL = OverGround,
        OverNormal = 1,
        VERTICAL = OverNormal,
        Vertical = OverNormal,
    }
}
