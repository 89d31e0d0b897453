/*
 * Wraps an inner Picker (PickerCtrl) and a surrounding grid (MainGrid) in a reusable view whose
 * bindable properties push values into them. Each propertyChanged callback casts the bindable
 * object to CustomPicker and writes the new value onto PickerCtrl or MainGrid. SelectedIndex has
 * no callback, so it only reports outward. When the inner picker's selection changes, the handler
 * copies the index and item back onto the bindable properties, which are TwoWay by default, and
 * then runs Command. The tap handler focuses the picker.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomPicker : ContentView
    {
        /// <summary>
        /// Run after every selection change; the null default means nothing runs until one is
        /// bound.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomPicker), null, BindingMode.OneWay);
        public CustomPicker()
        {
            // Builds the XAML tree, creating PickerCtrl and MainGrid, which every callback below
            // writes to.
            InitializeComponent();
        }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(CustomPicker), "", BindingMode.TwoWay, propertyChanged: TitlePropertyChanged);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Compares object references, so boxed values never match here and strings match only
            // when they are the same instance.
            if (oldValue == newValue)
                return;
            CustomPicker customPickerControl;
            if ((customPickerControl = bindable as CustomPicker) != null)
            {
                // The interpolation turns a null title into an empty string rather than passing
                // null to the picker.
                customPickerControl.PickerCtrl.Title = $"{newValue}";
            }
        }

        /// <summary>
        /// The default of -1 means no selection. Setting this from outside does not move
        /// PickerCtrl; it is only written back from the selection handler.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CustomPicker), -1, BindingMode.TwoWay);
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);

        }


        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CustomPicker), null, BindingMode.TwoWay, propertyChanged: SelectedItemPropertyChanged);
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);

        }
        static void SelectedItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
                return;
            CustomPicker customPickerControl;
            if ((customPickerControl = bindable as CustomPicker) != null)
            {
                // If this changes the inner picker's selection, its SelectedIndexChanged handler
                // runs and writes the same item back here, which does not change the value again.
                customPickerControl.PickerCtrl.SelectedItem = newValue;
            }
        }

        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(CustomPicker), false, BindingMode.TwoWay, propertyChanged: IsMandatoryPropertyChanged);
        public bool IsMandatory
        {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }
        static void IsMandatoryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
                return;
            CustomPicker customPickerControl;
            if ((customPickerControl = bindable as CustomPicker) != null)
            {
                // True paints the grid red and false restores DimGray. IsDisabled also writes this
                // background, so whichever property changes last decides the colour; re-enabling
                // sets DimGray even when mandatory.
                if((bool)newValue)
                    customPickerControl.MainGrid.BackgroundColor = Color.Red;
                else
                    customPickerControl.MainGrid.BackgroundColor = Color.DimGray;
            }
        }

        public static readonly BindableProperty IsDisabledProperty = BindableProperty.Create(nameof(IsDisabled), typeof(bool), typeof(CustomPicker), false, BindingMode.TwoWay, propertyChanged: IsDisabledPropertyChanged);
        public bool IsDisabled
        {
            get { return (bool)GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }
        static void IsDisabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
                return;
            CustomPicker customPickerControl;
            if ((customPickerControl = bindable as CustomPicker) != null)
            {
                // A disabled picker is greyed out and cannot be opened.
                customPickerControl.PickerCtrl.IsEnabled = !(bool)newValue;
                if ((bool)newValue)
                {
                    // Background and text use the same grey.
                    customPickerControl.MainGrid.BackgroundColor = Color.FromHex("#A5A5A5");
                    customPickerControl.PickerCtrl.TextColor = Color.FromHex("#A5A5A5");
                }
                else
                {
                    customPickerControl.MainGrid.BackgroundColor = Color.DimGray;
                    // Color.Default leaves the text colour to the platform's own picker styling.
                    customPickerControl.PickerCtrl.TextColor = Color.Default;
                }
            }
        }

        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(IList), typeof(CustomPicker), null, BindingMode.TwoWay, propertyChanged: ItemSourcePropertyChanged);
        public IList ItemSource
        {
            get { return (IList)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }
        static void ItemSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
                return;
            CustomPicker customPickerControl;
            if ((customPickerControl = bindable as CustomPicker) != null)
            {
                // A null value clears the picker's items.
                customPickerControl.PickerCtrl.ItemsSource = (IList)newValue;
            }
        }

        public static readonly BindableProperty ItemDisplayBindingProperty = BindableProperty.Create(nameof(ItemDisplayBinding), typeof(string), typeof(CustomPicker), "", BindingMode.TwoWay, propertyChanged: ItemDisplayBindingPropertyChanged);
        public string ItemDisplayBinding
        {
            get { return (string)GetValue(ItemDisplayBindingProperty); }
            set { SetValue(ItemDisplayBindingProperty, value); }
        }
        static void ItemDisplayBindingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
                return;
            CustomPicker customPickerControl;
            if ((customPickerControl = bindable as CustomPicker) != null)
            {
                // The string is a property path evaluated against each item for its displayed
                // text; for example, "Name" shows each item's Name.
                customPickerControl.PickerCtrl.ItemDisplayBinding = new Binding($"{newValue}");
            }
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Focusing the picker opens it; the check skips a second Focus call while it is
            // already focused.
            if (!PickerCtrl.IsFocused)
                PickerCtrl.Focus();
            // On Android, focus is released straight after opening, so a later tap finds the
            // picker unfocused and calls Focus again.
            if (Device.RuntimePlatform == Device.Android)
                PickerCtrl.Unfocus();
        }

        private void CustomPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index and item are copied back before the command runs, so the command sees the new
            // selection through the bound properties.
            SelectedIndex = PickerCtrl.SelectedIndex;
            SelectedItem = PickerCtrl.SelectedItem;
            // The constant 0 goes to both CanExecute and Execute, so the command receives no
            // selection data in its parameter and must read the bound SelectedItem or
            // SelectedIndex.
            if (Command != null && Command.CanExecute(0))
                Command.Execute(0);
        }
    }
}
