namespace AMeshModel
{
    /// <summary>
    /// Repeater chaining settings of the large-scale mesh controls, saved with the model
    /// parameters.
    /// </summary>
    public class RepeaterChainingOptions
    {
    }
}
