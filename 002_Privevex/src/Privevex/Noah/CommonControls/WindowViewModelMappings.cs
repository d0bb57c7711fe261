/*
 * Keeps a dictionary from view-model type to window type, filled by Register and read by Resolve.
 */
namespace Privevex.Noah.CommonControls
{
    using System;
    using System.Collections.Generic;

    public class WindowViewModelMappings : IViewMappings
    {
        IDictionary<Type, Type> mappings;
        public WindowViewModelMappings()
        {
            mappings = new Dictionary<Type, Type>();
        }

        public void Register(Type viewModelType, Type windowType)
        {
            // Registering the same view-model type twice throws.
            mappings.Add(new KeyValuePair<Type, Type>(viewModelType, windowType));
        }        
        public Type Resolve(Type viewModelType)
        {
            // An unregistered type throws KeyNotFoundException.
            return mappings[viewModelType];
        }
    }
}
