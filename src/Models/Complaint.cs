/*
 * Holds the state of one complaint being entered: type, segment, branch and customer, contact
 * numbers, end-customer contacts, the site's location, address, state and pincode, the branch to
 * attend it, and its products. Properties with backing fields assign through SetProperty from the
 * ObservableObject base. Plain auto-properties skip it, so bindings on those get no change call
 * from this class.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class Complaint : ObservableObject
    {
        public Complaint()
        {
            // Goes through the setter, so the collection made by the field initializer is replaced
            // by this new empty one before any caller sees it.
            ListOfProductDetails = new ObservableRangeCollection<ProductDetails>();
        }

        public string ComplaintType { get; set; }

        private Segment _SelectedSegement;
        public Segment SelectedSegement
        {
            get => _SelectedSegement;
            set => SetProperty(ref _SelectedSegement, value);
        }

        private DealerBranch _Branch;
        public DealerBranch Branch
        {
            get => _Branch;
            set => SetProperty(ref _Branch, value);
        }

        private CustDetails _CustomerDetails;
        public CustDetails CustomerDetails
        {
            get => _CustomerDetails;
            set => SetProperty(ref _CustomerDetails, value);
        }

        /// <summary>
        /// Starts as an empty string rather than null, as does ContactNumber; every other string
        /// member starts as null.
        /// </summary>
        private string _ContactPersonName = "";
        public string ContactPersonName
        {
            get => _ContactPersonName;
            set => SetProperty(ref _ContactPersonName, value);
        }

        private string _ContactNumber = "";
        public string ContactNumber
        {
            get => _ContactNumber;
            set => SetProperty(ref _ContactNumber, value);
        }

        public string AlternateContactNumber { get; set; }
        public string EndCustomerName { get; set; }
        public string EndCustomerPersonName { get; set; }
        public string EndCustomerContactNumber { get; set; }

        private ComplaintLocation _ComplaintLocation;
        public ComplaintLocation ComplaintLocation
        {
            get => _ComplaintLocation;
            set => SetProperty(ref _ComplaintLocation, value);
        }

        public string SiteAddress { get; set; }

        private BranchDetails _SiteState;
        public BranchDetails SiteState
        {
            get => _SiteState;
            set => SetProperty(ref _SiteState, value);
        }

        public string SitePincode { get; set; }

        private BranchDetails _BranchToBeAttended;
        public BranchDetails BranchToBeAttended
        {
            get => _BranchToBeAttended;
            set => SetProperty(ref _BranchToBeAttended, value);
        }

        /// <summary>
        /// Not null after construction unless a caller assigns null through the setter.
        /// </summary>
        private ObservableRangeCollection<ProductDetails> _ListOfProductDetails = new ObservableRangeCollection<ProductDetails>();
        public ObservableRangeCollection<ProductDetails> ListOfProductDetails
        {
            get => _ListOfProductDetails;
            set => SetProperty(ref _ListOfProductDetails, value);
        }
    }
}
