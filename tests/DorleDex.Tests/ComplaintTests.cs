/*
 * Exercises the complaint registration form from a logged-in start: consumer details first, then
 * product details, then submission to the CRM service. Helpers at the end open the form, fill
 * valid consumer details and add one product through the taps a dealer makes. Each helper waits
 * for the lists and lookups the form loads asynchronously. Assertions read both the form's view
 * model and what the CRM service recorded.
 */
using DeviceHost;
using DorleDex.ViewModels;
using DorleDex.Views;
using Plugin.Media;
using Xamarin.Forms;
using Xunit;

namespace DorleDex.Tests
{
    public class ComplaintTests : AppTest
    {
        /// <summary>
        /// The form page exposes its view model statically, so tests can read state that no control
        /// shows.
        /// </summary>
        static LUMCRMFormPageViewModel Form => LUMCRMFormPage.ViewModel;

        [Fact]
        public async Task DealerRegistersAComplaintAndGetsItsNumber()
        {
            await OpenForm();
            Assert.Equal("Next", Named<Button>("CommonButton").Text);
            Assert.Equal("Ravi Sharma", Form.Complaint.ContactPersonName);

            FillConsumerDetails();
            Tap("Next");
            Assert.Equal("Add to Complaint", Named<Button>("CommonButton").Text);
            Assert.Equal("All", Form.ProductGroups[0].strprdgrpnm);
            // Set before attaching, so both photo pickers return this file.
            CrossMedia.Current.PhotoToPick = PhotoFile();
            Pick("Select Warranty Status", "Yes");
            Pick("Select Warranty Years", "2");
            AttachPhoto("Photo of Defective Product");
            AttachPhoto("Photo of Warranty Document");
            Assert.Equal(CrossMedia.Current.PhotoToPick, Form.WarrantyImageSource);
            AddProduct("Street Lights", "LED Street Light 90W", "Flickering", "5", "2");
            Assert.Equal("Product Details successfully added to the complaint", Phone.Toast.Last);
            Assert.True(Form.IsSubmitButtonVisible);

            // Answers the confirmation prompt that Submit raises; it must be queued before the
            // tap.
            Phone.Answers.Enqueue("Yes");
            Tap("Submit");
            WaitForPage<ConfirmationPage>();

            // The confirmation page shows the new complaint number, which then keys the CRM
            // records and image uploads.
            string number = Named<Label>("DescriptionLbl").Text.Trim();
            var complaint = Crm.Complaints.Single(x => (string)x["complaint_code"] == number);
            Assert.Equal("Street Lights", (string)complaint["pg_nm"]);
            Assert.Equal("LED Street Light 90W", (string)complaint["itm_nm"]);
            Assert.Equal("102", (string)complaint["details"]["nature_comp"]);
            // PhotoFile wrote the text hello, so the uploaded photo comes back byte for byte.
            Assert.Equal("hello", System.Text.Encoding.UTF8.GetString(Crm.Images[number + "/photo"]));
            Assert.True(Crm.Images.ContainsKey(number + "/warranty"));
            Assert.Equal(number, (string)Crm.SmsSent.Single()["ref_comp_no"]);
            Assert.Single(await WebService.GetAllComplaintsForCustomer(number, "NULL", "NULL", "C1001"));
            // Compares the POST calls in order, each cut to the part after .svc/, which is five
            // characters long; a request ending in .svc/sendsms yields sendsms.
            Assert.Equal(new[] { "uniquepropid_detail", "InsertCustDtls", "InsertComplaintDtls", "InsertProductDtls", "AddComplaintDetails",
                "SaveLUMCRMImage/" + number + "/photo", "SaveLUMCRMImage/" + number + "/warranty", "sendsms" },
                Crm.Requests.Where(x => x.StartsWith("POST")).Select(x => x.Substring(x.IndexOf(".svc/") + 5)));

            // Starting over returns to the form with an empty product list.
            Tap("Register a new Complaint");

            Assert.IsType<LUMCRMFormPage>(Current);
            Assert.Empty(Form.Complaint.ListOfProductDetails);
        }

        [Fact]
        public async Task ConsumerDetailsMustBeCompleteBeforeProductDetails()
        {
            await OpenForm();
            Assert.Equal(new[] { "Illumination - Supply", "Illumination - Projects" }, Form.Segments.Select(x => x.strdvsnnm));
            // Only the end-customer type enables the end-customer fields.
            Pick("Select Type of Complaint", "Dealer on behalf of End Customer");
            Assert.True(Named<Entry>("EndCustomerNameEntry").IsEnabled);
            Pick("Select Type of Complaint", "Dealer");
            Assert.False(Named<Entry>("EndCustomerNameEntry").IsEnabled);
            FillConsumerDetails();

            // An empty mandatory field keeps the form on consumer details.
            Type("Site Address", "");
            Tap("Next");
            Assert.True(Form.IsMandatory);
            Assert.True(Named<Grid>("ConsumerDetailsGrid").IsVisible);
            Assert.Equal("Next", Named<Button>("CommonButton").Text);

            Type("Site Address", "14 Marine Lines, Mumbai");
            // A five-digit contact number passes the mandatory check but shows the number error,
            // and the form stays on consumer details.
            Type("Contact Person Number", "98200");
            Tap("Next");
            Assert.False(Form.IsMandatory);
            Assert.True(Form.IsContactNumberErrorMsgVisible);
            Assert.True(Named<Grid>("ConsumerDetailsGrid").IsVisible);

            // Switching back to the end-customer type makes its three empty fields mandatory
            // again.
            Pick("Select Type of Complaint", "Dealer on behalf of End Customer");
            Type("Contact Person Number", "9820012345");
            Tap("Next");
            Assert.True(Form.IsMandatory);

            Type("End Customer Name", "Hotel Sea View");
            Type("End Customer Contact Person", "S. Patil");
            Type("End Customer Contact Number", "9833300011");
            Tap("Next");
            Assert.True(Named<Grid>("ProductDetailsGrid").IsVisible);
            Assert.Equal("3", Form.Complaint.ComplaintType);
        }

        [Fact]
        public async Task ThePincodeFindsStateBranchAndLocation()
        {
            await OpenForm();
            // A letter is refused, leaving the field empty.
            Type("Site Pincode", "a");
            Assert.Null(Named<Entry>("SitePincodeEntry").Text);
            FillConsumerDetails("411001");
            Assert.Equal("Maharashtra", Form.Complaint.SiteState.strstate);
            Assert.Equal("Pune", Form.Complaint.BranchToBeAttended.strbrnm);
            Assert.Equal("Other Branch", Form.Complaint.ComplaintLocation.strlocnm);
            Assert.Equal("BC272", Form.BCCDDetails.strcustcd);

            // The pincode is typed key by key; state and branch arrive asynchronously, so the test
            // waits for them.
            TypeKeys("Site Pincode", "560001");
            WaitUntil(() => Form.Complaint.BranchToBeAttended?.strbrnm == "Bengaluru", "the Bengaluru branch");
            Assert.Equal("Karnataka", Form.Complaint.SiteState.strstate);

            // Four digits followed by Return show the pincode error.
            Type("Site Pincode", "4110");
            Return("Site Pincode");
            Assert.True(Form.IsPincodeErrorMsgVisible);

            // A pincode the service does not know clears both state and branch.
            TypeKeys("Site Pincode", "999999");
            WaitUntil(() => Form.Complaint.SiteState == null && Form.Complaint.BranchToBeAttended == null, "state and branch cleared");

            // A state with a single branch selects that branch, while a state with two branches
            // fills the city list.
            Pick("Select Site State", "Delhi");
            WaitUntil(() => Form.Complaint.BranchToBeAttended?.strbrnm == "New Delhi", "the state's lone branch");
            Pick("Select Site State", "Maharashtra");
            WaitUntil(() => Form.Cities.Count == 2, "the state's cities");
            Assert.Equal(new[] { "Mumbai", "Pune" }, Form.Cities.Select(x => x.strbrnm));
        }

        [Fact]
        public async Task ProductDetailsAreCheckedBeforeTheyJoinTheComplaint()
        {
            await OpenForm();
            FillConsumerDetails();
            Tap("Next");

            // Tapping Add with nothing chosen flags all five mandatory product fields.
            Tap("Add to Complaint");
            Assert.True(Form.IsMandatoryProductGroup && Form.IsMandatoryItemCode && Form.IsMandatoryNatureOfComplaint
                && Form.IsMandatoryForProduct && Form.IsMandatoryWarrantyStatus);

            Type("Purchased Quantity", "5");
            // A non-digit keystroke is refused and the earlier value stays.
            Type("Purchased Quantity", "5x");
            Assert.Equal("5", Form.Product.PurchasedQuantity);

            Pick("Select Warranty Status", "Yes");
            // Defective 7 exceeds purchased 5, and warranty Yes still lacks years and a photo, so
            // nothing joins the complaint.
            AddProduct("Street Lights", "LED Street Light 40W", "Not Glowing", "5", "7");
            Assert.True(Form.IsDefectiveQtyErrorMsgVisible);
            Assert.True(Form.IsMandatoryWarrantyYears);
            Assert.True(Form.IsMandatoryWarrantyPhoto);
            Assert.Empty(Form.Complaint.ListOfProductDetails);

            // Both values exceed Int32.MaxValue (2147483647), yet the test expects the
            // defective-over-purchased error to show.
            Type("Purchased Quantity", "3000000000");
            Type("Defective Quantity", "3000000001");
            Tap("Add to Complaint");
            Assert.True(Form.IsDefectiveQtyErrorMsgVisible);

            // No test writes this path, so attaching fails with an alert and the photo stays
            // mandatory.
            CrossMedia.Current.PhotoToPick = Path.Combine(Path.GetTempPath(), "dorledex-no-photo.jpg");
            AttachPhoto("Photo of Warranty Document");
            Assert.Contains("Add Image: The image could not be added. Please try again.", Phone.Alerts);
            Assert.True(Form.IsMandatoryWarrantyPhoto);

            // Choosing the camera ends in the no-camera alert.
            Phone.Answers.Enqueue("Take Photo using Camera");
            Tap("Photo of Warranty Document");
            Assert.Contains("No Camera: :( No camera available.", Phone.Alerts);
        }

        [Fact]
        public async Task DefectAnyOtherWantsARemark()
        {
            await OpenForm();
            FillConsumerDetails();
            Tap("Next");

            // Any Other without a remark keeps the selection page open and makes the remark
            // mandatory.
            Tap("Nature of Complaint: 0 selected");
            Tap("Flickering");
            Tap("Any Other");
            Tap("Apply");
            Assert.IsType<SelectNatureOfComplaints>(Current);
            Assert.True(Form.IsMandatoryAnyOtherRemark);

            Type("Enter Any other complaint", "Humming noise");
            Tap("Apply");

            Assert.IsType<LUMCRMFormPage>(Current);
            // Once the remark is given, Apply returns to the form and the label counts both
            // defects.
            Assert.Equal("Nature of Complaint: 2 selected", Phone.Descendants(Current).OfType<Label>().Select(x => x.Text).First(x => x.StartsWith("Nature")));
        }

        [Fact]
        public async Task AnAddedProductCanBeEdited()
        {
            await OpenForm();
            FillConsumerDetails();
            Tap("Next");
            AddProduct("Street Lights", "LED Street Light 40W", "Not Glowing", "5", "2");
            // The defective quantity is cleared after each added product; the ?? lets null count
            // as empty.
            Assert.Equal("", Named<Entry>("DefectiveQtyEntry").Text ?? "");
            AddProduct("Flood Lights", "LED Flood Light 200W", "Flickering", "3", "3");
            Assert.Equal(2, Form.Complaint.ListOfProductDetails.Count);

            // The first image button opens the first product for editing; the wait covers the
            // loading popup shown meanwhile.
            Phone.Descendants(Current).OfType<ImageButton>().First().SendClicked();
            WaitUntil(() => Current is LUMCRMFormPage, "the loading popup gone");
            Assert.Equal("Update Product Detail", Named<Button>("CommonButton").Text);
            Assert.Equal("2", Named<Entry>("DefectiveQtyEntry").Text);

            Type("Defective Quantity", "4");
            Tap("Update Product Detail");

            // The edit replaces the first product in place and keeps the list order.
            Assert.Equal(new[] { "4", "3" }, Form.Complaint.ListOfProductDetails.Select(x => x.DefectiveQuantity));
            Assert.Equal("Add to Complaint", Named<Button>("CommonButton").Text);
            Assert.True(Form.IsSubmitButtonVisible);
        }

        [Fact]
        public async Task ARefusedSubmissionEndsOnTheErrorViewAndGoesBackToTheForm()
        {
            await OpenForm();
            FillConsumerDetails();
            Tap("Next");
            AddProduct("Street Lights", "LED Street Light 40W", "Not Glowing", "5", "2");
            // Points the service at an address where the submit calls fail, so the confirmation
            // page opens on its error view.
            WebService.WebServiceURI = "http://127.0.0.1:9/CRMDealer/BCCDService_New.svc/";

            Phone.Answers.Enqueue("Yes");
            Tap("Submit");
            WaitForPage<ConfirmationPage>();

            Assert.True(Named<Grid>("ErrorGrid").IsVisible);
            Tap("Go back");
            WaitForPage<LUMCRMFormPage>();
        }

        /// <summary>
        /// Opens the form from the Supply unit and waits until its five pick lists have loaded.
        /// </summary>
        async Task OpenForm()
        {
            await StartLoggedIn();
            Tap("Illumination - Supply");
            Tap("Complaint Registration");
            Assert.IsType<LUMCRMFormPage>(Current);
            WaitUntil(() => Form.Segments != null && Form.States != null && Form.NatureOfComplaints != null
                && Form.ComplaintsLocation != null && Form.WarrantyYears != null, "the form's lists");
        }

        /// <summary>
        /// Fills consumer details that pass validation. It waits first for the segment's branch,
        /// product groups and customer details, then for the pincode's branch and customer code.
        /// </summary>
        void FillConsumerDetails(string pincode = "400001")
        {
            Pick("Select Type of Complaint", "Dealer");
            Pick("Select Segment", "Illumination - Supply");
            WaitUntil(() => Form.Complaint.Branch != null && Form.ProductGroups != null && Form.Complaint.CustomerDetails != null, "the segment's details");
            Type("Site Address", "14 Marine Lines, Mumbai");
            TypeKeys("Site Pincode", pincode);
            WaitUntil(() => Form.Complaint.BranchToBeAttended != null && Form.BCCDDetails.strcustcd != null, "the pincode's branch");
        }

        void AddProduct(string group, string item, string defect, string purchased, string defective)
        {
            Pick("Select Product Group", group);
            // The item list loads only after a group is picked.
            WaitUntil(() => !Form.IsNoItemCodeLabelVisible, "the item codes");
            Tap("Select Item Code");
            // The search is typed in lower case, and exactly one item must match it.
            Type("Enter Item Description/Code to search", item.ToLower());
            Assert.Single(Form.ItemCodes);
            Tap(item);
            Tap("Select Item");
            Tap($"Nature of Complaint: 0 selected");
            Tap(defect);
            Tap("Apply");
            Type("Purchased Quantity", purchased);
            Type("Defective Quantity", defective);
            Type("Reported Problem", "Flickers at night");
            // Warranty is set here only when the test has not already picked it, so an earlier Yes
            // stands.
            if (Form.Product.Warranty == null)
                Pick("Select Warranty Status", "No");
            Tap("Add to Complaint");
        }

        static void AttachPhoto(string button)
        {
            // Queued before the tap, so the action sheet the tap raises picks the gallery; the
            // wait covers the return to the form.
            Phone.Answers.Enqueue("Choose from Photos");
            Tap(button);
            WaitUntil(() => Current is LUMCRMFormPage, "the photo");
        }

        /// <summary>Types one key at a time, as a person does.</summary>
        static void TypeKeys(string field, string text)
        {
            // For 560001 this types 5, 56, 560 and so on, six entries in all.
            for (int i = 1; i <= text.Length; i++)
                Type(field, text.Substring(0, i));
        }

        static string PhotoFile()
        {
            // The file holds the text hello, which the submission test reads back from the CRM
            // images.
            string path = Path.Combine(Path.GetTempPath(), "dorledex-photo.jpg");
            File.WriteAllText(path, "hello");
            return path;
        }
    }
}
