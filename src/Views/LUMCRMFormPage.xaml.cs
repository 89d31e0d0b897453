/*
 * Runs a two-step complaint form: a segmented control switches between a consumer-details grid and
 * a product-details grid, and one shared button acts according to its current text. The
 * constructor creates the view model, keeps it in a static field, sets it as the binding context
 * and subscribes to four of its events. Through those events the view model asks the page to move
 * focus, switch segment, scroll up and reload images, or confirm submission. The photo buttons
 * take or pick an image and store its path, a generated file name and the media file on the view
 * model's current product. Numeric entries reject non-digit text by restoring the previous value.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using DorleDex.ViewModels;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Pages;
using SegmentedControl.FormsPlugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LUMCRMFormPage : ContentPage
    {
        /// <summary>
        /// Static, so each new page replaces it and it always holds the view model of the page
        /// built last; every handler below reads this field rather than BindingContext.
        /// </summary>
        public static LUMCRMFormPageViewModel ViewModel;
        public LUMCRMFormPage()
        {
            InitializeComponent();

            // Hidden at start so the consumer segment is what shows first; after that,
            // SegControl_ValueChanged toggles both grids.
            ProductDetailsGrid.IsVisible = false;
            ViewModel = new LUMCRMFormPageViewModel();
            // Navigation is handed over before any event is subscribed, so the view model already
            // has it when it raises one.
            ViewModel.VMNavigation = Navigation;
            BindingContext = ViewModel;

            ViewModel.ReturnKeyClicked += ViewModel_ReturnClicked;
            ViewModel.NextButtonClicked += ViewModel_NextButtonClicked;
            ViewModel.ScrollUpCalled += ViewModel_ScrollUpCalled;
            ViewModel.ConfirmClicked += ViewModel_ConfirmClicked;
        }

        /// <summary>
        /// ConfirmCommand runs, with 0, only when the user answers Yes and a connection is
        /// reported; if there is no connection, an alert is shown and nothing is sent.
        /// </summary>
        private async void ViewModel_ConfirmClicked()
        {
            var answer = await DisplayAlert("Confirmation", "Are you sure you want to register a complaint with the entered details?", "Yes", "No");
            if (answer)
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    ViewModel.ConfirmCommand.Execute(0);
                }
                else
                {
                    await DisplayAlert("Network Error", "You are not connected to the internet. Please try again later", "Ok");
                }
            }
        }

        /// <summary>
        /// Pushes a loading popup, jumps to the top of the scroll view without animation, then
        /// reassigns both image sources from the stored file paths, with short pauses between
        /// steps, before the popup is popped; any exception is swallowed without a message.
        /// </summary>
        private async void ViewModel_ScrollUpCalled()
        {
            try
            {
                await Navigation.PushPopupAsync(new LoadingScreen());
                await MainScrollView.ScrollToAsync(MainStackLayout, ScrollToPosition.Start, false);
                await Task.Delay(100);

                // A null path leaves the current image source as it is, so the image shown before
                // stays.
                if (ViewModel.Product.FilePathOfDefectiveProduct != null)
                {
                    ViewModel.DefectiveImageSource = ViewModel.Product.FilePathOfDefectiveProduct;

                }
                await Task.Delay(100);
                if (ViewModel.Product.FilePathOfWarrantyDocument != null)
                {
                    ViewModel.WarrantyImageSource = ViewModel.Product.FilePathOfWarrantyDocument;

                }
                await Task.Delay(100);

                await Navigation.PopPopupAsync();
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Code 0 returns to the consumer segment, 1 moves to the product segment in edit wording,
        /// and 2 blanks both image sources with empty strings; any other number does nothing.
        /// </summary>
        private void ViewModel_NextButtonClicked(int number)
        {
            switch (number)
            {
                case 0:
                    SegControl.SelectedSegment = 0;
                    break;
                case 1:
                    // The guard keeps the segment from being reassigned when it is already 1.
                    if (SegControl.SelectedSegment != 1)
                    {
                        SegControl.SelectedSegment = 1;
                    }
                    // Set after the segment assignment, so this text is what remains once that
                    // assignment has finished.
                    ViewModel.CommonButtonText = "Update Product Detail";

                    break;
                case 2:
                    ViewModel.DefectiveImageSource = "";
                    ViewModel.WarrantyImageSource = "";

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Moves focus to the next entry for a return-key code from the view model: CD codes walk
        /// the consumer entries and PD codes the product entries. CD8, PD3, PD5 and any unknown
        /// code leave the focus where it is.
        /// </summary>
        private void ViewModel_ReturnClicked(string number)
        {
            switch (number)
            {
                case "CD1":
                    ContactPersonNoEntry.Focus();
                    break;
                case "CD2":
                    AltContactNoEntry.Focus();
                    break;
                case "CD3":
                    // When end-customer fields are disabled, CD3 skips them and goes straight to
                    // the site address.
                    if (ViewModel.IsEndCustomerEnabled)
                    {
                        EndCustomerNameEntry.Focus();
                    }
                    else
                        SiteAddressEntry.Focus();
                    break;
                case "CD4":
                    EndCustomerPersonNameEntry.Focus();
                    break;
                case "CD5":
                    EndCustomerPersonNumberEntry.Focus();
                    break;
                case "CD6":
                    SiteAddressEntry.Focus();
                    break;
                case "CD7":
                    SitePincodeEntry.Focus();
                    break;
                case "CD8":
                    break;
                case "PD1":
                    DefectiveQtyEntry.Focus();
                    break;
                case "PD2":
                    ReportedProblemEntry.Focus();
                    break;
                case "PD3":
                    break;
                case "PD4":
                    DefectiveQtyEntry.Focus();
                    break;
                case "PD5":
                    break;

            }
        }

        /// <summary>
        /// Segment 0 shows the consumer grid, hides submit and resets the button to Next. Segment 1
        /// shows the product grid; outside edit mode it also checks the consumer fields and sends
        /// the user back if any are missing. Example: tapping the product tab with a blank
        /// mandatory consumer field runs the check, the selection is set back to 0 and the button
        /// reads Next again.
        /// </summary>
        private void SegControl_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
        {

            switch (e.NewValue)
            {

                case 0:
                    ConsumerDetailsGrid.IsVisible = true;
                    ProductDetailsGrid.IsVisible = false;
                    ViewModel.IsSubmitButtonVisible = false;
                    ViewModel.CommonButtonText = "Next";
                    break;
                case 1:
                    ConsumerDetailsGrid.IsVisible = false;
                    ProductDetailsGrid.IsVisible = true;
                    if (ViewModel.IsEditProduct)
                    {
                        ViewModel.CommonButtonText = "Update Product Detail";
                    }
                    else
                    {
                        ViewModel.CommonButtonText = "Add to Complaint";
                        // With zero products the submit flag is not touched here, so it keeps
                        // whatever segment 0 last set, which is false.
                        if (ViewModel.Complaint.ListOfProductDetails.Count > 0)
                            ViewModel.IsSubmitButtonVisible = true;
                        // The check command runs first so the mandatory state is current before
                        // GetAllMandatoryFieldsFilledForConsumer reads it.
                        ViewModel.CheckIsMandatoryForConsumerDetailsCommand.Execute(0);
                        if (!ViewModel.GetAllMandatoryFieldsFilledForConsumer())
                        {
                            SegControl.SelectedSegment = 0;
                            ViewModel.CommonButtonText = "Next";

                        }
                    }

                    break;
                default:

                    break;
            }

        }

        /// <summary>
        /// The button's text is the form's state: each branch matches an exact literal, and text
        /// matching none of them does nothing.
        /// </summary>
        private void CommonButton_Clicked(object sender, EventArgs e)
        {
            if (CommonButton.Text == "Next")
            {
                SegControl.SelectedSegment = 1;

            }
            else if (CommonButton.Text == "Add to Complaint")
            {
                // Same order as the consumer check: update the mandatory state, then read it, and
                // save only when every product field is filled.
                ViewModel.CheckIsMandatoryForProductDetailsCommand.Execute(0);
                if (ViewModel.GetAllMandatoryFieldsFilledForProduct())
                {
                    ViewModel.SaveDataCommand.Execute(CommonButton.Text);
                }

            }
            else if (CommonButton.Text == "Update Product Detail")
            {
                ViewModel.UpdateProductDetailCommand.Execute(CommonButton.Text);

            }
            else if (CommonButton.Text == "Update Consumer Detail")
            {
                ViewModel.UpdateConsumerDetailCommand.Execute(CommonButton.Text);
            }
        }

        /// <summary>
        /// isLoadingShown records whether the loading popup is currently pushed, so the catch block
        /// pops it only in that case.
        /// </summary>
        private async void AddaPhotoButton_Clicked(object sender, EventArgs e)
        {
            var isLoadingShown = false;
            try
            {
                await CrossMedia.Current.Initialize();

                // If the sender is not a Button, this is null and reading ClassId later throws,
                // which the catch below turns into the error alert.
                var ClickedButton = sender as Button;
                // Cancel, or dismissing the sheet, returns neither option string, so neither
                // branch runs and the method ends quietly.
                var action = await DisplayActionSheet("Photo", "Cancel", null, new string[] { "Take Photo using Camera", "Choose from Photos" });

                if (action == "Take Photo using Camera")
                {
                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await DisplayAlert("No Camera", ":( No camera available.", "OK");
                        return;
                    }

                    await Navigation.PushPopupAsync(new LoadingScreen());
                    isLoadingShown = true;
                    // With PhotoSize.Custom, CustomPhotoSize 25 scales the photo to 25 percent of
                    // its size, saved at JPEG quality 20; it is also saved to the device album,
                    // and cropping is allowed.
                    var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                    {

                        Directory = "Sample",
                        SaveToAlbum = true,
                        PhotoSize = PhotoSize.Custom,
                        CustomPhotoSize = 25,
                        CompressionQuality = 20,
                        AllowCropping = true
                    });

                    // The popup is removed before the null check, so cancelling the camera still
                    // takes it down.
                    await Navigation.PopPopupAsync();
                    isLoadingShown = false;
                    if (file == null)
                        return;
                    await DisplayAlert("Add Image", "Image Added Successfully", "OK");
                    // ClassId "Button1" fills the defective-product slot; any other value, null
                    // included, fills the warranty slot.
                    if (ClickedButton.ClassId == "Button1")
                    {
                        // The stored name is a fresh GUID plus ".jpg", unrelated to the file's
                        // path; each new image replaces the slot's previous name, path and media
                        // file, and clears its mandatory-photo flag.
                        ViewModel.Product.FileNameOfDefectiveProduct = System.Guid.NewGuid().ToString() + ".jpg";
                        ViewModel.Product.FilePathOfDefectiveProduct = file.Path;
                        ViewModel.Product.MediaFileForDefectiveProduct = file;
                        ViewModel.IsMandatoryDefectivePhoto = false;
                        ViewModel.DefectiveImageSource = file.Path;
                    }
                    else
                    {
                        ViewModel.Product.FileNameOfWarrantyDocument = System.Guid.NewGuid().ToString() + ".jpg";
                        ViewModel.Product.FilePathOfWarrantyDocument = file.Path;
                        ViewModel.Product.MediaFileForWarranty = file;
                        ViewModel.IsMandatoryWarrantyPhoto = false;
                        ViewModel.WarrantyImageSource = file.Path;
                    }
                }
                else if (action == "Choose from Photos")
                {
                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        await DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                        return;
                    }

                    await Navigation.PushPopupAsync(new LoadingScreen());
                    isLoadingShown = true;
                    // Same size and quality settings as the camera branch, without the directory,
                    // album or cropping options.
                    var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                    {
                        PhotoSize = PhotoSize.Custom,
                        CustomPhotoSize = 25,
                        CompressionQuality = 20
                    });

                    await Navigation.PopPopupAsync();
                    isLoadingShown = false;
                    if (file == null)
                        return;
                    await DisplayAlert("Add Image", "Image Added Successfully", "OK");

                    // The same slot choice and field updates as in the camera branch.
                    if (ClickedButton.ClassId == "Button1")
                    {
                        ViewModel.Product.FileNameOfDefectiveProduct = System.Guid.NewGuid().ToString() + ".jpg";
                        ViewModel.Product.FilePathOfDefectiveProduct = file.Path;
                        ViewModel.Product.MediaFileForDefectiveProduct = file;

                        ViewModel.IsMandatoryDefectivePhoto = false;
                        ViewModel.DefectiveImageSource = file.Path;
                    }
                    else
                    {
                        ViewModel.Product.FileNameOfWarrantyDocument = System.Guid.NewGuid().ToString() + ".jpg";
                        ViewModel.Product.FilePathOfWarrantyDocument = file.Path;
                        ViewModel.Product.MediaFileForWarranty = file;

                        ViewModel.IsMandatoryWarrantyPhoto = false;
                        ViewModel.WarrantyImageSource = file.Path;
                    }
                }
            }
            catch (Exception ex)
            {
                // A camera or gallery that refuses takes the loading popup down and says so.
                if (isLoadingShown)
                    await Navigation.PopPopupAsync();
                // Shown whatever the exception was, after the popup has been taken down.
                await DisplayAlert("Add Image", "The image could not be added. Please try again.", "OK");
            }
        }

        /// <summary>
        /// Tappable grids are told apart by ClassId; a sender that is not a Grid, or any other
        /// ClassId, is ignored.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Grid grid = sender as Grid;
            if (grid != null)
            {
                if (grid.ClassId == "ItemCode")
                {
                    ViewModel.AllowItemCodeSelectCommand.Execute(0);

                }
                else if (grid.ClassId == "NatureOfComplaint")
                {
                    ViewModel.AllowNatureOfComplaintSelectCommand.Execute(0);
                }
            }
        }



        /// <summary>
        /// Empty text is allowed; any text with a character outside ASCII 0 to 9 is replaced by the
        /// previous value. Example: typing "a" after "12" gives "12a", which fails the pattern and
        /// is set back to "12". That assignment raises TextChanged again, but the restored text
        /// passes, so it stops there.
        /// </summary>
        private void NumericEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]+$");



            if (!string.IsNullOrEmpty(entry.Text) && !regex.IsMatch(entry.Text))
            {
                entry.Text = e.OldTextValue;
            }
        }

        private void PinCodeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]+$");

            if (!string.IsNullOrEmpty(entry.Text) && !regex.IsMatch(entry.Text))
            {
                entry.Text = e.OldTextValue;
            }
            // The length is checked after any revert, so it counts only accepted digits; when it
            // reaches exactly 6, for example on the last digit of "560001", ReturnCommand runs
            // with "CD8".
            if (entry.Text?.Length == 6)
            {
                ViewModel.ReturnCommand.Execute("CD8");
            }

        }
    }
}
