namespace SensitivityAnalysis
{
    /// <summary>
    /// The kind of scenario element that holds a tunable parameter: a population, an event, or
    /// neither. Shown by name in the dialog's Type column.
    /// </summary>
    public enum ContainerType
    {
        Unknown,
        Population,
        Event
    }
}
