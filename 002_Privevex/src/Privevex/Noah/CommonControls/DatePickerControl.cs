/*
 * A WPF DatePicker that shows the current thread culture's short date pattern as the watermark of
 * its inner text box. It reaches a private DatePicker field and a private DatePickerTextBox
 * property by reflection to do this. The watermark is reapplied after the template is applied, on
 * each selected date change, on each key release, and when the inner text box loses focus.
 * Unloading detaches only the date-change handler.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;
using System.Reflection;
using System.Threading;

using System.Windows.Threading;

namespace Privevex.Noah.CommonControls
{
    public class DatePickerControl : DatePicker
    {
        public DatePickerControl():base()
        {
            // The Unloaded handler removes this subscription.
            SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(DateChanged);
            this.Unloaded += new RoutedEventHandler(CustomDatePickerUnloaded);
        }

        public override void OnApplyTemplate()
        {
            // The base call comes first so that the template's text box exists before the
            // watermark is set on it.
            base.OnApplyTemplate();
            HandleWatermark();
        }

        void DateChanged(object sender, SelectionChangedEventArgs e)
        {
            HandleWatermark();
        }

        private void CustomDatePickerUnloaded(object sender, RoutedEventArgs e)
        {
            SelectedDateChanged -= new EventHandler<SelectionChangedEventArgs>(DateChanged);
        }

        public void HandleWatermark()
        {
            // If reflection finds no "_textBox" field, or it holds no text box yet, the method
            // does nothing.
            FieldInfo field = typeof(DatePicker).GetField("_textBox", BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null)
            {
                DatePickerTextBox dateTextBox = (DatePickerTextBox)field.GetValue(this);
                if (dateTextBox != null)
                {
                    dateTextBox.LostFocus += new RoutedEventHandler(dateTextBox_LostFocus);
                    PropertyInfo pInfo = typeof(DatePickerTextBox).GetProperty("Watermark", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (pInfo != null)
                    {
                        // Under an en-US culture this gives "M/d/yyyy" as the watermark.
                        pInfo.SetValue(dateTextBox, Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern, null);                        
                    }
                }                
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            HandleWatermark();
        }

        private void dateTextBox_LostFocus(object sender, RoutedEventArgs e)
        {            
            PropertyInfo pInfo = typeof(DatePickerTextBox).GetProperty("Watermark", BindingFlags.NonPublic | BindingFlags.Instance);
            if (pInfo != null)
            {
                // Applies the same pattern to the event source rather than to the field read in
                // HandleWatermark.
                pInfo.SetValue(e.Source, Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern, null);
            }
        }
    }
    
}
