/*
 * Keeps a fixed-size observable list of Noah data elements, relaying each element's property
 * changes as the list's own PropertyChanged event. The extension methods use it as a table of tone
 * or speech points, where a slot whose key field equals NoAudiogramValue counts as empty. Set and
 * remove change one slot in place and then reorder the whole list with Sort. Elements must be
 * subscribed when added and unsubscribed when removed so that relayed events come only from
 * current members.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class NoahObservableCollectionEx<T> : ObservableCollection<T> where T : NoahObjectsCommon, new()
    {
        /// <summary>
        /// Pre-fills capacity default elements, so a size of 4 gives four slots; Add does not
        /// subscribe, so each element is wired here first.
        /// </summary>
        internal NoahObservableCollectionEx(int capacity, PropertyChangedEventHandler propertychangedeventhandler = null)
        {
            for (int i = 0; i < capacity; i++)
            {
                T element = new T();
                element.PropertyChanged += new PropertyChangedEventHandler(this.ContainedElementChanged);
                this.Add(element);
            }

            this.PropertyChanged += propertychangedeventhandler;
        }

        /// <summary>
        /// Hides the base Insert and wires the new item before InsertItem raises CollectionChanged.
        /// </summary>
        internal new void Insert(int index, T item)
        {
            item.PropertyChanged += new PropertyChangedEventHandler(this.ContainedElementChanged);
            this.InsertItem(index, item);
        }

        internal void Remove(T item)
        {
            // A freshly built delegate still unsubscribes, because delegate equality compares
            // target and method.
            item.PropertyChanged -= new PropertyChangedEventHandler(this.ContainedElementChanged);

            base.Remove(item);
        }

        internal new void RemoveAt(int index)
        {
            this[index].PropertyChanged -= new PropertyChangedEventHandler(this.ContainedElementChanged);

            this.RemoveItem(index);
        }

        /// <summary>
        /// Indexer writes land here: the item's values are copied into the existing element through
        /// a runtime-bound Assign, so the stored element and its subscription stay the same.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            ((dynamic)this[index]).Assign(item);
        }
        
        /// <summary>
        /// Hides the protected base method, so only direct calls to it detach handlers; the base
        /// Clear() still dispatches to the base ClearItems.
        /// </summary>
        internal new void ClearItems()
        {
            foreach (T element in this)
            {
                element.PropertyChanged -= new PropertyChangedEventHandler(this.ContainedElementChanged);
            }

            base.ClearItems();
        }
        
        /// <summary>
        /// Re-raises an element's change with the same arguments, so the handler given to the
        /// constructor also hears element edits.
        /// </summary>
        private void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e);
        }

        /// <summary>
        /// Copies element by element and needs equal lengths; three items into a four-slot list
        /// throws.
        /// </summary>
        public void Assign(T[] items)
        {
            if (items.Length != this.Count)
            {
                throw new ArgumentOutOfRangeException("Number of elements does not match");
            }

            for (int i = 0; i < items.Length; i++)
            {
                ((dynamic)this[i]).Assign(items[i]);
            }
        }

        public void Assign(NoahObservableCollectionEx<T> items)
        {
            if (items.Count != Count)
            {
                throw new ArgumentOutOfRangeException("Number of elements does not match");
            }

            for (int i = 0; i < items.Count; i++)
            {
                ((dynamic)this[i]).Assign(items[i]);
            }
        }
    }

    public static class Extensions
    {
        private const int NoAudiogramValue = -32767;

        /// <summary>
        /// Fills the first slot that is empty or already has the same Freq1, so an existing
        /// frequency is overwritten rather than duplicated; if every slot is taken, nothing is
        /// stored.
        /// </summary>
        public static void SetTonePoint(this NoahObservableCollectionEx<TTonePoint> col, TTonePoint data)
        {
            //Check if one is empty
            bool bItemFound = false;
            for (int i = 0; i < col.Count; i++)
            {
                if (col[i].Freq1 == NoAudiogramValue || col[i].Freq1 == data.Freq1)
                {
                    col[i].Assign(data);
                    bItemFound = true;
                    break;
                }
            }

            col.Sort<TTonePoint>();
        }

        public static void RemoveTonePoint(this NoahObservableCollectionEx<TTonePoint> col, TTonePoint data)
        {
            // Scanning stops at the first empty slot, so a matching entry after it is not reached.
            foreach (TTonePoint tp in col)
            {
                if (tp.Freq1 == NoAudiogramValue)
                {
                    break;
                }

                if (tp.Freq1 == data.Freq1)
                {
                    // Marks the slot empty without removing it, so the list keeps its size.
                    tp.Freq1 = NoAudiogramValue;
                    break;
                }
            }

            col.Sort<TTonePoint>();
        }

        public static TTonePoint FindMatchingTonePoint(this NoahObservableCollectionEx<TTonePoint> col, TTonePoint data)
        {
            foreach (TTonePoint tp in col)
            {
                if (tp.Freq1 == NoAudiogramValue)
                {
                    break;
                }

                // Matches on both frequency and intensity, returning the live element, or null if
                // there is no match.
                if (tp.Freq1 == data.Freq1 && tp.Intensity1 == data.Intensity1)
                {
                    return tp;
                }
            }
            return null;
        }

        #region SortingEx
        public static void Sort<T>(this NoahObservableCollectionEx<T> collection) where T : NoahObjectsCommon, IComparable<T>, new()
        {

            // OrderBy uses T's IComparable ordering. Each pass moves the i-th sorted element to
            // position i: [c,a,b] becomes [a,c,b] and then [a,b,c].
            List<T> sorted = collection.OrderBy(x => x).ToList();
            for (int i = 0, end = sorted.Count(); i < end; i++)
            {
                collection.Move(collection.IndexOf(sorted[i]), i);
            }
        }
        #endregion

        /// <summary>
        /// Works like SetTonePoint, but uses Intensity1 as the slot key.
        /// </summary>
        public static void SetSpeechPoint(this NoahObservableCollectionEx<TSpeechPoint> col, TSpeechPoint data)
        {
            //Check if one is empty
            bool bItemFound = false;
            for (int i = 0; i < col.Count; i++)
            {
                if (col[i].Intensity1 == NoAudiogramValue || col[i].Intensity1 == data.Intensity1)
                {
                    col[i].Assign(data);
                    bItemFound = true;
                    break;
                }
            }

            col.Sort<TSpeechPoint>();
        }

        /// <summary>
        /// Works like RemoveTonePoint, but clears Intensity1.
        /// </summary>
        public static void RemoveSpeechPoint(this NoahObservableCollectionEx<TSpeechPoint> col, TSpeechPoint data)
        {
            foreach (TSpeechPoint tp in col)
            {
                if (tp.Intensity1 == NoAudiogramValue)
                {
                    break;
                }

                if (tp.Intensity1 == data.Intensity1)
                {
                    tp.Intensity1 = NoAudiogramValue;
                    break;
                }
            }

            col.Sort<TSpeechPoint>();
        }

        /// <summary>
        /// Searches by Intensity1 and stops at the first empty slot.
        /// </summary>
        public static TSpeechPoint FindMatchingSpeechPoint(this NoahObservableCollectionEx<TSpeechPoint> col, TSpeechPoint data)
        {
            foreach (TSpeechPoint tp in col)
            {
                if (tp.Intensity1 == NoAudiogramValue)
                {
                    break;
                }

                if (tp.Intensity1 == data.Intensity1 && tp.Intensity1 == data.Intensity1)
                {
                    return tp;
                }
            }
            return null;
        }

    }
}
