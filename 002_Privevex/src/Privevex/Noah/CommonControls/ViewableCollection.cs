/*
 * An ObservableCollection that also reports edits inside its items: it subscribes to the
 * PropertyChanged event of each item as it enters and unsubscribes as it leaves. Any item property
 * change is turned into a collection Reset, so listeners rebuild the whole list.
 */
namespace Privevex.Noah.CommonControls
{
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
    public sealed class ViewableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewableCollection()
        {
            // Hooked once here so every later add, remove, replace or move passes through the
            // handler.
            this.CollectionChanged += this.ViewableCollection_CollectionChanged;
        }
        void ViewableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Reset events carry no items, so both branches are skipped for them, including the
            // Resets raised below.
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                    (item as INotifyPropertyChanged).PropertyChanged += this.item_PropertyChanged;

            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                    (item as INotifyPropertyChanged).PropertyChanged -= this.item_PropertyChanged;
        }

        /// <summary>
        /// Detaches from every item before clearing, since a Reset carries no OldItems.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this)
                item.PropertyChanged -= this.item_PropertyChanged;
            base.ClearItems();
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // PropertyChange
            NotifyCollectionChangedEventArgs arg = new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Reset);
            // A Reset instead of a Replace carries no item, so listeners must re-read every
            // element to pick up one edit.
            OnCollectionChanged (arg);

        }

    }
}
