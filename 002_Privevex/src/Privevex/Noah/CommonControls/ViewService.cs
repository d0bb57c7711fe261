/*
 * Two contracts: one maps view-model types to window types, and the other keeps registered WPF
 * views and shows dialogs and message boxes for view models.
 */
using System;

namespace Privevex.Noah.CommonControls
{
    public interface IViewMappings
    {
        void Register(Type viewModelType, Type windowType);
        Type Resolve(Type viewModelType);
    }
    public interface IViewDialog
    {
        System.Collections.ObjectModel.ReadOnlyCollection<System.Windows.FrameworkElement> Views { get; }
        void Register(System.Windows.FrameworkElement view);
        void Unregister(System.Windows.FrameworkElement view);
        /// <summary>
        /// Both ShowDialog overloads return a nullable bool, like Window.ShowDialog, and take owner
        /// and dialog view models rather than windows; the generic overload constrains T to Window.
        /// </summary>
        bool? ShowDialog(object ownerViewModel, object viewModel);
        bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : System.Windows.Window;
        System.Windows.MessageBoxResult ShowDialogMessageBox(object ownerViewModel,
                                                        string messageBoxText,
                                                        string caption,
                                                        System.Windows.MessageBoxButton button,
                                                        System.Windows.MessageBoxImage icon,
                                                        int languageID = 1033);
    }
}
