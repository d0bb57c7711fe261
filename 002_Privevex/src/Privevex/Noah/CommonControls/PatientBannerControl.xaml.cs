/*
 * A WPF banner control that displays a patient's details through dependency properties, which its
 * XAML binds to because the constructor makes the control its own DataContext. Callers set the
 * patient fields, and setting DateOfBirth refreshes the read-out Age string through the
 * property-changed callback and CalculateAge.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Interaction logic for PatientBannerControl.xaml
    /// </summary>
    public partial class PatientBannerControl : UserControl
    {
        public static readonly DependencyProperty LanguageIDProperty = DependencyProperty.Register(
            "LanguageID", typeof (int), typeof (PatientBannerControl), new PropertyMetadata(0, OnLanguageIDChanged));

        public int LanguageID
        {
            get { return (int) GetValue(LanguageIDProperty); }
            set { SetValue(LanguageIDProperty, value); }
        }

        private static void OnLanguageIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as PatientBannerControl;
            if (control != null)
            {
                var value = (int) e.NewValue;
            }
        }

        public static readonly DependencyProperty LastNameProperty = DependencyProperty.Register(
            "LastName", typeof (string), typeof (PatientBannerControl), new PropertyMetadata(null));

        public string LastName
        {
            get { return ((string) GetValue(LastNameProperty)); }
            set { SetValue(LastNameProperty, value); }
        }

        public static readonly DependencyProperty FirstNameProperty = DependencyProperty.Register(
            "FirstName", typeof (string), typeof (PatientBannerControl), new PropertyMetadata(null));

        public string FirstName
        {
            get { return ((string) GetValue(FirstNameProperty)); }
            set { SetValue(FirstNameProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof (string), typeof (PatientBannerControl), new PropertyMetadata(null));

        public string Title
        {
            get { return ((string) GetValue(TitleProperty)); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The default is default(DateTime), which equals DateTime.MinValue. WPF does not raise the
        /// changed callback for the default value, so Age stays null until a date is actually
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty DateOfBirthProperty = DependencyProperty.Register(
            "DateOfBirth", typeof (DateTime), typeof (PatientBannerControl), new PropertyMetadata(default(DateTime), OnDateOfBirthChanged));

        public DateTime DateOfBirth
        {
            get { return (DateTime) GetValue(DateOfBirthProperty); }
            set { SetValue(DateOfBirthProperty, value); }
        }

        private static void OnDateOfBirthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as PatientBannerControl;
            if (control != null)
            {
                var value = (DateTime) e.NewValue;
                // DateTime.MinValue is treated as "no date", so clearing the birth date back to
                // the default blanks the Age shown instead of displaying a huge age.
                if (value == DateTime.MinValue)
                    control.Age = string.Empty;
                else
                    control.Age = control.CalculateAge(value).ToString();
            }
        }

        public static readonly DependencyProperty GenderProperty = DependencyProperty.Register(
            "Gender", typeof (GenderEnum), typeof (PatientBannerControl), new PropertyMetadata(GenderEnum.Unknown));

        public GenderEnum Gender
        {
            get { return (GenderEnum) GetValue(GenderProperty); }
            set { SetValue(GenderProperty, value); }
        }

        public static readonly DependencyProperty PINProperty = DependencyProperty.Register(
            "PIN", typeof (string), typeof (PatientBannerControl), new PropertyMetadata(null));

        public string PIN
        {
            get { return ((string) GetValue(PINProperty)); }
            set { SetValue(PINProperty, value); }
        }      
        
        /// <summary>
        /// Age is computed by OnDateOfBirthChanged; a value written here directly is replaced the
        /// next time DateOfBirth changes.
        /// </summary>
        public static readonly DependencyProperty AgeProperty = DependencyProperty.Register(
           "Age", typeof(string), typeof(PatientBannerControl), new PropertyMetadata(null));

        public string Age
        {
            get { return ((string)GetValue(AgeProperty)); }
            set { SetValue(AgeProperty, value); }
        }

        public PatientBannerControl()
        {
            InitializeComponent();
            // Bindings in the control's XAML that have no explicit source resolve against this
            // control's own properties.
            DataContext = this;
        }

        /// <summary>
        /// Counts whole years against the local date: the year difference, minus one if this year's
        /// birthday has not yet come. For example, with a birth date of month 5, day 20 and today
        /// 40 years later on month 3, day 10, the result is 40 - 1 = 39. A birth date after today
        /// yields zero or a negative number.
        /// </summary>
        private int CalculateAge(DateTime birthDate)
        {
            var today = DateTime.Today;

            var age = today.Year - birthDate.Year;

            // Someone born on February 29 is one year older only from March 1 in non-leap years,
            // because on February 28 the months match and 28 < 29.
            if (today.Month < birthDate.Month || today.Month == birthDate.Month && today.Day < birthDate.Day)
                age--;        

            return age;
        }
    }
}
