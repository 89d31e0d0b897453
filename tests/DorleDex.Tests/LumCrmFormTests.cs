/*
 * Tests the complaint form control and two custom input controls on their own, with no CRM service
 * or logged-in app. Each test only calls Phone.SetUp before building a control.
 */
using DeviceHost;
using DorleDex.Controls;
using DorleDex.Views;
using Xamarin.Forms;
using Xunit;

namespace DorleDex.Tests
{
    public class LumCrmFormTests
    {
        [Fact]
        public void TheFormOpensOnConsumerDetailsAndNextShowsProductDetails()
        {
            Phone.SetUp();
            var form = new LumCrmForm();
            var consumer = form.FindByName<StackLayout>("ConsumerDetailsStack");
            var product = form.FindByName<StackLayout>("ProductDetailsStack");
            var location = form.FindByName<CustomEntry>("CompLocation");
            // Titles are read from formatted text when a label has it, otherwise from its plain
            // text.
            var titles = Phone.Descendants(form).OfType<Label>().Select(x => x.FormattedText?.ToString() ?? x.Text).ToList();
            Assert.True(consumer.IsVisible);
            Assert.False(product.IsVisible);
            Assert.Contains("Contact Person Name (*)", titles);
            Assert.Contains("Batch Code", titles);
            var picker = Phone.Descendants(location).OfType<Picker>().Single();
            Assert.True(picker.IsVisible);
            Assert.Equal(new[] { "456", "456", "456" }, picker.Items);

            // Next moves the segmented control to its second segment and enables it, swaps the
            // visible section and relabels the button Submit.
            form.FindByName<Button>("CommonButton").SendClicked();

            var segments = form.FindByName<SegmentedControl.FormsPlugin.Abstractions.SegmentedControl>("SegControl");
            Assert.Equal(1, segments.SelectedSegment);
            Assert.True(segments.Children[1].IsEnabled);
            Assert.False(consumer.IsVisible);
            Assert.True(product.IsVisible);
            Assert.Equal("Submit", form.FindByName<Button>("CommonButton").Text);
        }

        [Fact]
        public void TypedTextReachesTheBoundValueAndADisabledPickerCannotBeOpened()
        {
            Phone.SetUp();
            var field = new CustomEntry();
            var bound = new Label();
            // EntryText is bound to a label, so text typed into the inner entry should reach the
            // label's Text.
            field.SetBinding(CustomEntry.EntryTextProperty, new Binding("Text", source: bound));

            field.FindByName<Entry>("EntryCtrl").Text = "Ravi Sharma";

            Assert.Equal("Ravi Sharma", bound.Text);

            // IsDisabled turns off the inner picker, so it cannot be opened.
            var picker = new CustomPicker { IsDisabled = true };
            Assert.False(picker.FindByName<Picker>("PickerCtrl").IsEnabled);
        }
    }
}
