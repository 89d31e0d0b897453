// Stand-in for SegmentedControl.FormsPlugin (not served by NuGet here): a row of options of which
// one is selected; changing SelectedSegment raises ValueChanged with the new index.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SegmentedControl.FormsPlugin.Abstractions
{
    public class SegmentedControl : View
    {
        public static readonly BindableProperty SelectedSegmentProperty = BindableProperty.Create(nameof(SelectedSegment), typeof(int), typeof(SegmentedControl), 0, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SegmentedControl)bindable).ValueChanged?.Invoke(bindable, new ValueChangedEventArgs { NewValue = (int)newValue }));

        public int SelectedSegment
        {
            get => (int)GetValue(SelectedSegmentProperty);
            set => SetValue(SelectedSegmentProperty, value);
        }

        public Color TintColor { get; set; }

        public IList<SegmentedControlOption> Children { get; } = new List<SegmentedControlOption>();

        public event EventHandler<ValueChangedEventArgs> ValueChanged;
    }

    public class SegmentedControlOption : View
    {
        public string Text { get; set; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }
}
