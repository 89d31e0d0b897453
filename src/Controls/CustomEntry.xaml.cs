/*
 * Builds a titled input row that shows either a text entry or a picker inside a bordered frame,
 * with every setting exposed as a bindable property. Each property's change callback pushes its
 * new value onto the child controls (label, entry, picker, frame) named in the XAML. The
 * constructor sends typed text back into EntryText, whose two-way binding carries it to the bound
 * source. Some callbacks read other state at the moment they run, so the order in which properties
 * are set matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomEntry : ContentView
	{
		public CustomEntry()
		{
			// The XAML must be loaded before the TextChanged subscription, because it creates
			// EntryCtrl.
			InitializeComponent();
			// Each keystroke updates EntryText. Its callback then writes the same string back to
			// EntryCtrl.Text, which is no change, so the round trip stops there.
			EntryCtrl.TextChanged += (sender, e) => EntryText = e.NewTextValue;
		}

		/// <summary>
		/// Entry/Picker Title
		/// </summary>
		#region Title Field
		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}
		public static readonly BindableProperty TitleProperty = BindableProperty.Create(
			propertyName: "Title",
			returnType: typeof(string),
			declaringType: typeof(CustomEntry),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: TitlePropertyChanged);

		/// <summary>
		/// Shows the new title on lblTitle. Convert.ToString turns a null value into an empty
		/// string, so clearing Title leaves the label blank.
		/// </summary>
		private static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			// The cast throws if the bindable is not a CustomEntry, so the null check below only
			// guards against a null bindable.
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				entryCtrl.lblTitle.Text = Convert.ToString(newValue);
			}
		}
		#endregion

		/// <summary>
		/// Placeholder for entry and title for picker
		/// </summary>
		#region Placeholder Field
		public string PlaceHolderText
		{
			get { return (string)GetValue(PlaceHolderTextProperty); }
			set { SetValue(PlaceHolderTextProperty, value); }
		}

		public static readonly BindableProperty PlaceHolderTextProperty = BindableProperty.Create(
			propertyName: "PlaceHolderText",
			returnType: typeof(string),
			declaringType: typeof(CustomEntry),
			defaultValue: "Enter here",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: PlaceHolderTextPropertyChanged);

		/// <summary>
		/// Sends the text to whichever child IsPicker selects when this runs. If PlaceHolderText is
		/// set before IsPicker becomes true, the text lands on the entry's placeholder and the
		/// picker's title stays unset.
		/// </summary>
		private static void PlaceHolderTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				if (entryCtrl.IsPicker)
				{
					entryCtrl.PickerCtrl.Title = Convert.ToString(newValue);
				}
				else
				{
					entryCtrl.EntryCtrl.Placeholder = Convert.ToString(newValue);
				}
			}
		}
		#endregion

		/// <summary>
		/// Entry Text
		/// </summary>
		#region EntryText Field
		public string EntryText
		{
			get { return (string)GetValue(EntryTextProperty); }
			set { SetValue(EntryTextProperty, value); }
		}
		public static readonly BindableProperty EntryTextProperty = BindableProperty.Create(
			propertyName: "EntryText",
			returnType: typeof(string),
			declaringType: typeof(CustomEntry),
			defaultValue: "",
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: EntryTextPropertyChanged);

		/// <summary>
		/// Copies a value coming from the binding source into the visible entry.
		/// </summary>
		private static void EntryTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				// Text the user types comes back to EntryText through the entry's TextChanged, and
				// the TwoWay binding hands it on.
				entryCtrl.EntryCtrl.Text = Convert.ToString(newValue);
			}
		}
		#endregion

		/// <summary>
		/// Form validation result show error
		/// </summary>
		#region IsError Field
		public bool IsError
		{
			get { return (bool)GetValue(IsErrorProperty); }
			set { SetValue(IsErrorProperty, value); }
		}
		public static readonly BindableProperty IsErrorProperty = BindableProperty.Create(
			propertyName: "IsError",
			returnType: typeof(bool),
			declaringType: typeof(CustomEntry),
			defaultValue: default(bool),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: IsErrorPropertyChanged);

		/// <summary>
		/// A true value paints the frame border red and false paints it light gray, so validation
		/// code only has to flip this flag.
		/// </summary>
		private static void IsErrorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				if ((bool)newValue)
				{
					entryCtrl.MainFrame.BorderColor = Color.Red;
				}
				else
				{
					entryCtrl.MainFrame.BorderColor = Color.LightGray;
				}
			}
		}
		#endregion

		/// <summary>
		/// Whether field is Compulsory or not
		/// </summary>
		#region IsCompulsory Field
		public bool IsCompulsory
		{
			get { return (bool)GetValue(IsCompulsoryProperty); }
			set { SetValue(IsCompulsoryProperty, value); }
		}
		public static readonly BindableProperty IsCompulsoryProperty = BindableProperty.Create(
			propertyName: "IsCompulsory",
			returnType: typeof(bool),
			declaringType: typeof(CustomEntry),
			defaultValue: default(bool),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: IsCompulsoryPropertyChanged);

		/// <summary>
		/// Adds a bold title followed by a red " (*)" marker to the label.
		/// </summary>
		private static void IsCompulsoryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				// Setting the property back to false leaves the label as it is, so the marker
				// stays once added.
				if ((bool)newValue)
				{
					FormattedString blackRedContent = new FormattedString();
					// Reads the title text already on the label, so Title should be set before
					// IsCompulsory. Otherwise the bold span is empty and only the marker shows.
					blackRedContent.Spans.Add(new Span { Text = entryCtrl.lblTitle.Text, FontAttributes = FontAttributes.Bold });
					blackRedContent.Spans.Add(new Span { Text = " (*)", ForegroundColor = Color.Red, FontAttributes = FontAttributes.None });
					entryCtrl.lblTitle.FormattedText = blackRedContent;
				}

			}
		}
		#endregion

		/// <summary>
		/// Whether Entry field Keyboard is Numeric pad or not
		/// </summary>
		#region IsNumeric Field
		public bool IsNumeric
		{
			get { return (bool)GetValue(IsNumericProperty); }
			set { SetValue(IsNumericProperty, value); }
		}
		public static readonly BindableProperty IsNumericProperty = BindableProperty.Create(
			propertyName: "IsNumeric",
			returnType: typeof(bool),
			declaringType: typeof(CustomEntry),
			defaultValue: default(bool),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: IsNumericPropertyChanged);

		/// <summary>
		/// Switches the entry's on-screen keyboard between the numeric pad and the normal text
		/// keyboard. It has no effect on the picker.
		/// </summary>
		private static void IsNumericPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				if ((bool)newValue)
				{
					entryCtrl.EntryCtrl.Keyboard = Keyboard.Numeric;
				}
				else
				{
					entryCtrl.EntryCtrl.Keyboard = Keyboard.Text;
				}

			}
		}
		#endregion

		/// <summary>
		/// Picker is visible or Entry field is visible
		/// </summary>
		#region IsPicker Field
		public bool IsPicker
		{
			get { return (bool)GetValue(IsPickerProperty); }
			set { SetValue(IsPickerProperty, value); }
		}
		public static readonly BindableProperty IsPickerProperty = BindableProperty.Create(
			propertyName: "IsPicker",
			returnType: typeof(bool),
			declaringType: typeof(CustomEntry),
			defaultValue: default(bool),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: IsPickerPropertyChanged);

		/// <summary>
		/// Keeps exactly one of the two inputs visible: true shows the picker and hides the entry,
		/// false does the reverse.
		/// </summary>
		private static void IsPickerPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				if ((bool)newValue)
				{
					entryCtrl.EntryCtrl.IsVisible = false;
					entryCtrl.PickerCtrl.IsVisible = true;
				}
				else
				{
					entryCtrl.EntryCtrl.IsVisible = true;
					entryCtrl.PickerCtrl.IsVisible = false;

				}

			}
		}
		#endregion

		/// <summary>
		/// Picker ItemSource field
		/// </summary>
		#region ItemSource Field
		public IList ItemSource
		{
			get { return (IList)GetValue(ItemSourceProperty); }
			set { SetValue(ItemSourceProperty, value); }
		}
		public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(
			propertyName: "ItemSource",
			returnType: typeof(IList),
			declaringType: typeof(CustomEntry),
			defaultValue: default(IList),
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: ItemSourcePropertyChanged);

		/// <summary>
		/// Hands the list straight to the picker. A null value leaves the picker with no items.
		/// </summary>
		private static void ItemSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				entryCtrl.PickerCtrl.ItemsSource = (IList)newValue;
			}
		}
		#endregion

		/// <summary>
		/// Picker ItemDisplayBinding field
		/// </summary>
		#region ItemDisplayBinding Field
		public string ItemDisplayBinding
		{
			get { return (string)GetValue(ItemDisplayBindingProperty); }
			set { SetValue(ItemDisplayBindingProperty, value); }
		}
		public static readonly BindableProperty ItemDisplayBindingProperty = BindableProperty.Create(
			propertyName: "ItemDisplayBinding",
			returnType: typeof(string),
			declaringType: typeof(CustomEntry),
			defaultValue: "",
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: ItemDisplayBindingPropertyChanged);

		/// <summary>
		/// Turns the string into a binding path read on each picker item. For example, "Name" makes
		/// each row show that item's Name property.
		/// </summary>
		private static void ItemDisplayBindingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			CustomEntry entryCtrl = (CustomEntry)bindable;
			if (entryCtrl != null)
			{
				// An empty string, which is the default, still creates a binding with an empty
				// path here.
				entryCtrl.PickerCtrl.ItemDisplayBinding = new Binding(Convert.ToString(newValue));
			}
		}
		#endregion
	}
}
