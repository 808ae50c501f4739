namespace TELRANOR
{
    /// <summary>
    /// The activation delegator of the main screen buttons.
    /// </summary>
    public class MainButtonsActivationDelegator : ButtonActivationDelegator
    {
    }
}
