/*
 * Covers the Reports search: finding a complaint by its code along with its update history,
 * filtering one date's complaints by status, and a code that matches nothing. Each test logs in
 * and opens Reports from the Supply unit's landing page.
 */
using DeviceHost;
using DorleDex.Views;
using Xamarin.Forms;
using Xunit;

namespace DorleDex.Tests
{
    public class TrackTests : AppTest
    {
        [Fact]
        public async Task DealerFindsAComplaintAndItsHistory()
        {
            await OpenReports();
            Assert.Contains(Phone.Descendants(NavigationPage.GetTitleView(Current)).OfType<Label>(), x => x.Text == "Sharma Electricals");

            Type("ComplaintIDEntry", "LC100001");
            Tap("Search");
            // The page check also waits out anything shown over the page while the search loads.
            WaitUntil(() => SearchReportsPage.ViewModel.ListOfComplaints?.Count == 1 && Current is SearchReportsPage, "the complaint");

            var row = SearchReportsPage.ViewModel.ListOfComplaints.Single();
            Assert.Equal(("05-Dec-2026", "Pending", "12 Marine Drive, Mumbai", "Lights not glowing after rain"), (row.active_date, row.status, row.address, row.problem));

            // Tapping the code opens the complaint's details, and its history loads afterwards.
            Tap("LC100001");
            WaitForPage<ComplaintDetailsPage>();
            WaitUntil(() => SearchReportsPage.ViewModel.ListOfUpdateStatus?.Count == 2, "the update history");

            var complaint = SearchReportsPage.ViewModel.SelectedComplaint;
            Assert.Equal(("Street Lights", "LED Street Light 40W", "3"), (complaint.pg_nm, complaint.itm_nm, complaint.defective_qty));
            Assert.Equal(new[] { "Complaint registered", "Engineer assigned" }, SearchReportsPage.ViewModel.ListOfUpdateStatus.Select(x => x.history_remark));
        }

        [Fact]
        public async Task TheStatusFiltersTheComplaintsOfTheDate()
        {
            await OpenReports();
            // The service holds one pending and one closed complaint for this date.
            Pick("DatePickerCtrl", "05-Dec-2026");

            Assert.Equal(new[] { "LC100001" }, Search("Pending Calls"));
            Assert.Equal(new[] { "LC100002" }, Search("Closed Calls"));
            Assert.Equal(new[] { "LC100001", "LC100002" }, Search("All Calls"));
        }

        [Fact]
        public async Task ACodeThatMatchesNothingShowsNoComplaints()
        {
            await OpenReports();

            Type("ComplaintIDEntry", "LC999999");
            Tap("Search");
            WaitUntil(() => SearchReportsPage.ViewModel.ListOfComplaints != null && Current is SearchReportsPage, "the search");

            Assert.Empty(SearchReportsPage.ViewModel.ListOfComplaints);
            // Visibility is set on the label's parent, not on the label itself.
            Assert.True(((VisualElement)Named<Label>("NoComplaintsLbl").Parent).IsVisible);
        }

        async Task OpenReports()
        {
            await StartLoggedIn();
            Tap("Illumination - Supply");
            Tap("Reports");
        }

        static IEnumerable<string> Search(string status)
        {
            Pick("Select Status", status);
            // Cleared first, so the wait sees this search's results and not the previous one's.
            SearchReportsPage.ViewModel.ListOfComplaints = null;
            Tap("Search");
            WaitUntil(() => SearchReportsPage.ViewModel.ListOfComplaints != null && Current is SearchReportsPage, "the search");
            return SearchReportsPage.ViewModel.ListOfComplaints.Select(x => x.complaint_code);
        }
    }
}
