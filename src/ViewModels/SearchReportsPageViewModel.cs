/*
 * Drives the complaint search page. A complaint code, or else a date, plus a status filter goes
 * with the logged-in customer's number to WebService.GetAllComplaintsForCustomer, and the results
 * replace ListOfComplaints. ChangeStatusAsync turns the picked status label into a service code in
 * SelectedStatus, which the search reads, so the status command must run for a filter to apply.
 * Tapping a row stores it in SelectedComplaint, opens ComplaintDetailsPage as a popup and, in
 * parallel, refetches the full record and its update history.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DorleDex.Helpers;
using DorleDex.Models;
using DorleDex.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    public class SearchReportsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// variable to maintain the Navigation stack
        /// </summary>
        public INavigation VmNavigation;

        private string _ComplaintCodeText = "";
        private ObservableCollection<clsSearchReportD> _ListOfComplaints;
        private clsSearchReportD _SelectedComplaint;
        private ObservableCollection<clsSearchReportD> _ListOfUpdateStatus;
        private bool isMandatorySearchStatus;
        /// <summary>
        /// These labels must match the literals compared in ChangeStatusAsync exactly; a label with
        /// no match there leaves SelectedStatus as it was.
        /// </summary>
        private List<string> _SearchStatuses = new List<string>() { "All Calls", "Pending Calls", "Closed Calls" };
        private string _SelectedComplaintStatus = "All Calls";
        /// <summary>
        /// Null means no date filter and is sent to the service as the string "NULL".
        /// </summary>
        private DateTime? _SelectedDate;
        private bool isNoItemCodeLabelVisible;

        //The Search Complaints collection bind to the view
        public ObservableCollection<clsSearchReportD> ListOfComplaints
        {
            get => _ListOfComplaints;
            set => SetProperty(ref _ListOfComplaints, value);
        }

        //The Search Complaints is bind to the view
        public clsSearchReportD SelectedComplaint
        {
            get => _SelectedComplaint;
            set => SetProperty(ref _SelectedComplaint, value);
        }

        //Status updates of the selected complaint
        public ObservableCollection<clsSearchReportD> ListOfUpdateStatus
        {
            get => _ListOfUpdateStatus;
            set => SetProperty(ref _ListOfUpdateStatus, value);
        }

        //ComplaintCodeText to store the complaint search code
        public string ComplaintCodeText
        {
            get => _ComplaintCodeText;
            set => SetProperty(ref _ComplaintCodeText, value);
        }

        //Property to Enable or Disable Search Status button
        public bool IsMandatorySearchStatus
        {
            get => isMandatorySearchStatus;
            set => SetProperty(ref isMandatorySearchStatus, value);
        }

        //Date Picker Selected Date
        public DateTime? SelectedDate
        {
            get => _SelectedDate;
            set => SetProperty(ref _SelectedDate, value);
        }

        public List<string> SearchStatuses
        {
            get => _SearchStatuses;
            set => SetProperty(ref _SearchStatuses, value);
        }

        public string SelectedComplaintStatus
        {
            get => _SelectedComplaintStatus;
            set => SetProperty(ref _SelectedComplaintStatus, value);
        }

        public bool IsNoItemCodeLabelVisible
        {
            get => isNoItemCodeLabelVisible;
            set => SetProperty(ref isNoItemCodeLabelVisible, value);
        }

        //store the selected complaint status
        private string SelectedStatus { get; set; }

        //Command to search product/complaint
        public ICommand SearchCommand => new Command(async () => await SearchComplaintAsync());

        //Command if status selected
        public ICommand StatusChangedCommand => new Command(ChangeStatusAsync);

        //Command if date selected by the calendar picker
        public ICommand DateChangedCommand => new Command<DateTime>(ChangeSelectedDateAsync);

        //Command to show the product details
        public ICommand ItemTappedCommand => new Command<clsSearchReportD>(ShowComplaintDetailsAsync);

        /// <summary>
        /// Function to search the complaint
        /// </summary>
        /// <returns></returns>
        public async Task SearchComplaintAsync()
        {
            await VmNavigation.PushPopupAsync(new LoadingScreen());
            // An empty or null code becomes the literal "NULL", the same placeholder the service
            // call gets for an absent date.
            var codenm = string.IsNullOrEmpty(ComplaintCodeText) ? "NULL" : ComplaintCodeText;

            // A typed code takes precedence: the date is ignored and "NULL" is sent in its place.
            if (codenm != "NULL")
            {
                var response = await WebService.GetAllComplaintsForCustomer(codenm, "NULL", SelectedStatus,
                    GlobalResources.Current.LoggedInUserDetails.strcustno);

                ListOfComplaints = new ObservableCollection<clsSearchReportD>(response);
            }
            else
            {
                // Formats as two-digit day, abbreviated month name in the current culture, and
                // four-digit year, joined by hyphens.
                var searchDate = SelectedDate == null ? "NULL" : SelectedDate?.ToString("dd-MMM-yyyy");
                var response = await WebService.GetAllComplaintsForCustomer(codenm, searchDate, SelectedStatus,
                    GlobalResources.Current.LoggedInUserDetails.strcustno);

                ListOfComplaints = new ObservableCollection<clsSearchReportD>(response);
            }

            // Sets the empty-result label from the count of the list just assigned, so it reflects
            // the latest search.
            if (ListOfComplaints.Count == 0)
            {
                IsNoItemCodeLabelVisible = true;
            }
            else
            {
                IsNoItemCodeLabelVisible = false;
            }

            await VmNavigation.PopPopupAsync();
        }

        // Function performed if status selected
        public void ChangeStatusAsync()
        {
            // Translates the chosen label into the code the search passes on; "All Calls" maps to
            // the same "NULL" placeholder used for absent filters.
            if (SelectedComplaintStatus == "All Calls")
            {
                SelectedStatus = "NULL";
                return;
            }

            if (SelectedComplaintStatus == "Pending Calls")
            {
                SelectedStatus = "2.0.1";
                return;
            }

            // Any other value falls through all three checks and leaves SelectedStatus unchanged;
            // until this method first runs, SelectedStatus is null.
            if (SelectedComplaintStatus == "Closed Calls")
            {
                SelectedStatus = "0";
            }

        }

        // Function performed if date selected by the calendar picker
        public void ChangeSelectedDateAsync(DateTime obj)
        {
            SelectedDate = obj;
        }

        /// <summary>
        /// To navigate to  product details page
        /// </summary>
        public void ShowComplaintDetailsAsync(clsSearchReportD selectedItem)
        {
            SelectedComplaint = selectedItem;
            // Starts the detail fetch on the thread pool without awaiting it, so the popup below
            // opens at once and fills in as SelectedComplaint and ListOfUpdateStatus are
            // reassigned.
            _ = Task.Run(async () => await GetComplaintsDetails());
            _ = VmNavigation.PushPopupAsync(new ComplaintDetailsPage());
        }

        public async Task GetComplaintsDetails()
        {
            try
            {
                // Replaces the tapped row with the full record; the next call reads complaint_code
                // from this new object, so the two calls must stay in this order.
                SelectedComplaint = await WebService.GetAllDetailsForCompliantId(SelectedComplaint.complaint_code);
                var response =
                    await WebService.GetAllRemaninigDetailsForCompliantId(SelectedComplaint.complaint_code);
                // If either call throws, the empty catch below discards the error and
                // ListOfUpdateStatus keeps what it held before, possibly rows of an earlier
                // complaint.
                ListOfUpdateStatus = new ObservableCollection<clsSearchReportD>(response);

            }
            catch (System.Exception)
            {
            }
        }
    }
}
