namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Interface for IExecutionStrategy that executes CommandBehaviors
    /// </summary>
    public interface IExecutionStrategy
    {
        /// <summary>
        /// Gets or sets a Binding, that serves as a binding to the command
        /// </summary>
        CommandBehaviorBinding Behavior { get; set; }
        /// <summary>
        /// A command Execution, that receives the Behavior. 
        /// An example inplementation: 
        ///    Behavior.CommandExection(new ViewModel(), "SaveOptionsCommand", cmdview);
        /// Through Reflection the SaveOptionCommand within the ViewModel is invoked.
        /// </summary>
        /// <param name="parameter">An implementation may have any number of arguments supplied through 
        /// the CommandParameter property of the UIElement. 
        /// For example, could deal with the DataContext of the UIElement, within the Execute Method</param>
        void Execute(object parameter);
    }
}
