using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// This class provides Emit support for creating EventHandler dynamically.
    /// You only specify the MethodInfo and the Target instance of the eventhandler.
    /// <remarks>
    /// And example on howto use this class:<br/>
    /// <code>
    ///  public static readonly ButtonInvokeCommand = new RoutedUICommand("Buttonk Command", "Button Command", typeof(ToggleButtonCommand));
    ///  public static readonly DependencyProperty EventProperty = DependencyProperty.RegisterAttached("Event", typeof(string), typeof(ToggleButtonCommand), new PropertyMetadata(OnEventSet));
    ///        static void OnEventSet( DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    ///        {
    ///            var button = dependencyObject as ToggleButton;
    ///            if (button != null)
    ///            {
    ///                // Get event
    ///                if (String.IsNullOrEmpty(e.NewValue.ToString())) return;
    ///                EventInfo info = button.GetType().GetEvent(e.NewValue.ToString());
    ///
    ///                // Get method to invoke
    ///                MethodInfo methodToInvoke = typeof(ToggleButtonCommand).GetMethod(
    ///                    "ExecuteCommand", BindingFlags.Instance | BindingFlags.NonPublic);
    ///
    ///                // An eventhandler
    ///                var newDelegate = Delegate.CreateDelegate(
    ///                    info.EventHandlerType, methodToInvoke);
    ///
    ///                // Call Generator, remember second argument is the object instance owning the method, in this case it is null
    ///                Delegate delegate = EventHandlerGenerator.CreateDelegate(
    ///                    info.EventHandlerType, methodToInvoke, null);
    ///
    ///                info.AddEventHandler(button, delegate);
    ///            }
    ///        }
    ///
    ///        void ExecuteCommand()
    ///        {
    ///            Button button = toggleButton as ToggleButton;
    ///
    ///            if (ToggleButtonCommand.ButtonInvokeCommand.CanExecute(button, button))
    ///                ToggleButtonCommand.ButtonInvokeCommand.Execute(button, button);
    ///        }
    ///
    ///        #region EventProperty Property
    ///
    ///        /// <summary>
    ///        /// Gets the value of the Event property. 
    ///        /// This is a dependency property.
    ///        /// </summary>
    ///        [AttachedPropertyBrowsableForType(typeof(ToggleButton))]
    ///        public static string GetEvent(DependencyObject element)
    ///        {
    ///            return (string)element.GetValue(EventProperty);
    ///        }
    ///
    ///        /// <summary>
    ///        /// Sets the value of the Event property. 
    ///        /// This is a dependency property.
    ///        /// </summary>
    ///        public static void SetEvent(DependencyObject element, string value)
    ///        {
    ///            element.SetValue(EventProperty, value);
    ///        }    
    /// </code>
    /// </remarks>    
    /// </summary>
    public static class EventHandlerGenerator
    {
        /// <summary>
        /// Creates an Emit delegate of specified eventHandlerType that calls a specified method, which must 
        /// be public and take any number and type of parameters. 
        /// <param name="eventHandlerType">An EventHandler, eg a Click-EventHandler</param>
        /// <param name="methodToInvoke">A MethodInfo of the method that should be invoked when the EventHandler is called. 
        /// This method should be public, non-static, non-generocid and return void.
        /// <param name="methodInvoker">The instance containing the method, or null if MethodInfo belong to the Class</param>
        /// </summary>
        /// <exception cref="ApplicationException">Eventhandler must Return void</exception>
        /// <returns>An EventHandler with the signature specified by the DelegateType.</returns>

        public static Delegate CreateDelegate(Type eventHandlerType, MethodInfo methodToInvoke, object methodInvoker)
        {
            // A delegate type's Invoke method carries its signature, so its return and parameter
            // types describe the handler to build.
            MethodInfo eventHandlerMethodInfo = eventHandlerType.GetMethod("Invoke");
            Type ret = eventHandlerMethodInfo.ReturnParameter.ParameterType;
            // The emitted body pops whatever the target returns and returns nothing, so only void
            // delegate types can be produced.
            if (ret != typeof(void))
            {
                throw new ApplicationException("Delegate has a return type. This only supprts event handlers that are void");
            }
            ParameterInfo[] eventParams = eventHandlerMethodInfo.GetParameters();
            // Slot 0 is the closed-over instance, followed by the event's own parameters; for a
            // two-argument EventHandler the array holds three types.
            Type[] delegateParameters = new Type[eventParams.Length + 1];
            // The instance type becomes the first parameter so CreateDelegate can bind it below; a
            // null methodInvoker is bound as a null object reference.
            delegateParameters[0] = methodInvoker != null ? methodInvoker.GetType() : typeof(object);

            for (int i = 0; i < eventParams.Length; i++)
                delegateParameters[i + 1] = eventParams[i].ParameterType;

            // Owning the dynamic method by this type gives it that type's access checks when the
            // IL runs.
            DynamicMethod handler = new DynamicMethod(String.Empty, null, delegateParameters, typeof(EventHandlerGenerator));
            ILGenerator generator = handler.GetILGenerator();
            // The array packs the event arguments so the target receives them as one object[]
            // argument.
            LocalBuilder locals = generator.DeclareLocal(typeof(object[]));
            // Length is one more than the event parameter count, and index 0 is never filled, so
            // it stays null; event arguments start at index 1.
            generator.Emit(OpCodes.Ldc_I4, eventParams.Length + 1);
            generator.Emit(OpCodes.Newarr, typeof(object));
            generator.Emit(OpCodes.Stloc, locals);
            // Ldarg i for i from 1 copies each event argument into the same array index, skipping
            // the bound instance in argument 0.
            for (int i = 1; i < eventParams.Length + 1; i++)
            {
                generator.Emit(OpCodes.Ldloc, locals);
                generator.Emit(OpCodes.Ldc_I4, i);
                generator.Emit(OpCodes.Ldarg, i);
                // Stelem_Ref stores references without boxing, so value-type event parameters
                // are boxed first.
                if (eventParams[i - 1].ParameterType.IsValueType)
                    generator.Emit(OpCodes.Box, eventParams[i - 1].ParameterType);
                generator.Emit(OpCodes.Stelem_Ref);
            }
            // The stack ends up holding the instance (for non-static targets) first and the array
            // second, which is the order the target's parameters must take.
            if (!methodToInvoke.IsStatic)
                generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldloc, locals);
            // A plain Call with no virtual dispatch, so an override in a derived type of the
            // instance is not chosen.
            generator.EmitCall(OpCodes.Call, methodToInvoke, null);
            // Pop discards the call's value; a void target leaves nothing to pop.
            if (methodToInvoke.ReturnType != typeof(void))
                generator.Emit(OpCodes.Pop);
            generator.Emit(OpCodes.Ret);
            // Binding methodInvoker fills argument 0, so callers of the result supply only the
            // event's own parameters.
            Delegate funcDelegate = handler.CreateDelegate(eventHandlerType, methodInvoker);

            return funcDelegate;
        }
    }
}
