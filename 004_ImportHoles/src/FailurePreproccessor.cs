namespace ImportHoles
{
    /// <summary>
    /// Attached to the "ImportHole" transaction; the hole import handles failures as the component cut does.
    /// </summary>
    public class FailurePreproccessor : TalsaRo.WarningDiscard
    {
    }
}
