namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// The binding of an element's event to a command that an IExecutionStrategy executes.
    /// </summary>
    public class CommandBehaviorBinding
    {
    }
}
