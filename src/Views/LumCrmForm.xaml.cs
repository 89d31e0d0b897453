/*
 * Code-behind for a two-step form page: the segmented control switches between the consumer and
 * product detail panels and relabels the shared button, while the button enables and selects the
 * second segment.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SegmentedControl.FormsPlugin.Abstractions;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LumCrmForm : ContentPage
    {
        public LumCrmForm()
        {
            InitializeComponent();
            // Hidden at start, so only the consumer panel shows until segment 1 is chosen.
            ProductDetailsStack.IsVisible = false;
            CompLocation.ItemDisplayBinding = "A2";
            // The picker lists three identical entries, each displayed by its A2 value.
            CompLocation.ItemSource = new System.Collections.Generic.List<Item>()
            {
                new Item(){A1 = "123", A2 = "456"},
                new Item(){A1 = "123", A2 = "456"},
                new Item(){A1 = "123", A2 = "456"}
            };
        }

        private void SegControl_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
        {
            // Only indexes 0 and 1 are handled; any other value leaves the panels and button text
            // unchanged.
            switch (e.NewValue)
            {
                case 0:
                    ConsumerDetailsStack.IsVisible = true;
                    ProductDetailsStack.IsVisible = false;
                    CommonButton.Text = "Next";
                    break;
                case 1:
                    ConsumerDetailsStack.IsVisible = false;
                    ProductDetailsStack.IsVisible = true;
                    CommonButton.Text = "Submit";
                    break;
            }
        }

        private void CommonButton_Clicked(object sender, EventArgs e)
        {
            // Segment 1 is enabled before it is selected.
            SegControl.Children[1].IsEnabled = true;
            SegControl.SelectedSegment = 1;
        }
    }
}
