/*
 * Drives a multi-step complaint form. The consumer section is filled once, product entries are
 * added one at a time to the Complaint's product list, and the whole complaint is then sent to the
 * web service as a chain of dependent calls. Pickers drive lookups: a segment loads branches,
 * customer details and product groups; a state loads its cities; a product group loads item codes;
 * and a pincode looks up a branch that then selects the state and the branch to attend. Validation
 * is split: the CheckIsMandatory methods set visible error flags and the GetAllMandatoryFields
 * methods only read them, so a check must run before its reader. Lookups run as discarded
 * background tasks that assign their lists when they finish, in no set order.
 */
using DorleDex.Helpers;
using DorleDex.Interfaces;
using DorleDex.Models;
using DorleDex.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    /// <summary>
    /// Keeps one Complaint under construction and one Product being filled in. Product is replaced
    /// by a new instance after each add or update, while the Complaint's ListOfProductDetails keeps
    /// growing until submission.
    /// </summary>
    public class LUMCRMFormPageViewModel : BaseViewModel
    {
        private ProductDetails _Product = new ProductDetails();
        private Complaint _Complaint = new Complaint();
        private CustDetails _BCCDDetails = new CustDetails();
        private ObservableRangeCollection<ProductDetails> _ListOfProductDetails = new ObservableRangeCollection<ProductDetails>();
        /// <summary>
        /// Picker source for the complaint type. SelectedComplaintType is an index into it, and
        /// ChangeTypeOfComplaintAsync treats index 0, the first entry, apart from any other index.
        /// </summary>
        private List<string> _TypesOfComplaints = new List<string>() { "Dealer","Dealer on behalf of End Customer" };
        private ObservableCollection<Segment> _Segments;
        private ObservableCollection<ComplaintLocation> _ComplaintsLocation;
        private ObservableCollection<Defect> _NatureOfComplaints;
        private ObservableCollection<DealerBranch> _Branches;
        private ObservableCollection<BranchDetails> _States;
        private ObservableCollection<BranchDetails> _Cities;
        private List<ProductGroup> _ProductGroups;
        /// <summary>
        /// Full item-code list for the current product group, kept apart from ItemCodes so
        /// SearchItemCodeAsync can filter from it and an empty query restores every code. It is
        /// null until the first fetch, and while it is null a search changes nothing.
        /// </summary>
        private ObservableCollection<ItemCode> ActualListofItemCodes;
        private ObservableCollection<ItemCode> _ItemCodes;
        /// <summary>
        /// Index 0 is "Yes", matching ChangeWarrantyAsync, which maps SelectedWarranty 0 to "Yes"
        /// and any other index to "No".
        /// </summary>
        private List<string> _WarrantyStatus = new List<string>() { "Yes", "No" };
        private List<WarrantyYears> _WarrantyYears;
        private string _DefectiveImageSource = "";
        private string _WarrantyImageSource = "";
        /// <summary>
        /// Not assigned in this class; every popup push, popup pop and page push here goes through
        /// it.
        /// </summary>
        public INavigation VMNavigation;
        /// <summary>
        /// Starts as "Next" and is switched by the edit and update methods to "Update Product
        /// Detail", "Update Consumer Detail" or "Add to Complaint".
        /// </summary>
        private string _CommonButtonText = "Next";
        /// <summary>
        /// -1 means no complaint type is picked yet; CheckIsMandatoryForConsumerDetailsAsync flags
        /// that value.
        /// </summary>
        private int _SelectedComplaintType = -1;
        private bool isEditProduct = false;
        private ComplaintLocation _SelectedComplaintLocation;
        /// <summary>
        /// -1 means no warranty status is picked; ChangeWarrantyAsync only distinguishes 0 from any
        /// other value.
        /// </summary>
        private int _SelectedWarranty = -1;
        private string _NoOfComplaints = "";
        private string _SelectedItemCode = "";
        private bool isSubmitButtonVisible;
        private bool isNoItemCodeLabelVisible;
        private bool isEndCustomerEnabled;
        private bool isAnyOtherRemarkEnabled;
        private bool isInWarranty;
        /// <summary>
        /// These flags are both what the page shows and what GetAllMandatoryFieldsFilledForConsumer
        /// and GetAllMandatoryFieldsFilledForProduct read. Their values reflect the last check that
        /// ran plus whatever the change handlers have cleared since. IsMandatory is a single flag
        /// shared by every required text field of the consumer section.
        /// </summary>
        private bool isMandatory;
        private bool isMandatoryForProduct;
        private bool isMandatoryTypeComplaint;
        private bool isMandatorySegment;
        private bool isMandatoryBranch;
        private bool isMandatorySiteState;
        private bool isMandatoryBranchAttended;
        private bool isMandatoryAnyOtherRemark;
        private bool isMandatoryProductGroup;
        private bool isMandatoryItemCode;
        private bool isMandatoryNatureOfComplaint;
        private bool isMandatoryWarrantyStatus;
        private bool isMandatoryWarrantyYears;
        private bool isMandatoryDefectivePhoto;
        private bool isMandatoryWarrantyPhoto;
        /// <summary>
        /// Both pickers start locked, and SaveDataAsync unlocks them once a product has been added;
        /// nothing in this class locks them again.
        /// </summary>
        private bool isSegmentSelectionLocked = true;
        private bool isComplaintTypeSelectionLocked = true;
        private bool isContactNumberErrorMsgVisible;
        private bool isAltContactNumberErrorMsgVisible;
        private bool isPincodeErrorMsgVisible;
        private bool isDefectiveQtyErrorMsgVisible;
        /// <summary>
        /// Static, so it is shared by every instance of this view model. ShowConfirmationPopup sets
        /// it to 0, and RetrySendingDataToServer submits again only while it is below 4, adding one
        /// after each submit returns. Starting from 0, retries run at 0, 1, 2 and 3, four in all.
        /// </summary>
        private static int RetryCount = -1;
        private bool IsCallFromGetBranchDetails;
        private BranchDetails TempBranchDetails;

        /// <summary>
        /// Raised with the key of the field whose return key was pressed (GoToNextFeild), with a
        /// section number (2 from SaveDataAsync and UpdateProductDetailAsync, 1 from
        /// EditProductDetailAsync, 0 from EditConsumerDetailAsync), on entering an edit, and from
        /// ShowConfirmationPopup.
        /// </summary>
        public event ReturnKeyAction ReturnKeyClicked;
        public event NextKeyAction NextButtonClicked;
        public event ScrollUpAction ScrollUpCalled;
        public event ConfirmationForSubmit ConfirmClicked;
        public delegate void ReturnKeyAction(string number);
        public delegate void NextKeyAction(int number);
        public delegate void ScrollUpAction();
        public delegate void ConfirmationForSubmit();
        /// <summary>
        /// Each command property builds a new Command on every read, so a binding keeps whichever
        /// instance it read. The wrapped handlers share this view model's state, not the command
        /// object.
        /// </summary>
        public ICommand ReturnCommand { get { return new Command<string>(GoToNextFeild); } }
        public ICommand SaveDataCommand { get { return new Command<string>(SaveDataAsync); } }
        public ICommand SearchCommand { get { return new Command<string>(SearchItemCodeAsync); } }
        public ICommand CheckIsMandatoryForConsumerDetailsCommand { get { return new Command(CheckIsMandatoryForConsumerDetailsAsync); } }
        public ICommand CheckIsMandatoryForProductDetailsCommand { get { return new Command(CheckIsMandatoryForProductDetailsAsync); } }
        public ICommand ComplaintTypeChangedCommand { get { return new Command(ChangeTypeOfComplaintAsync); } }
        public ICommand BranchChangedCommand { get { return new Command(ChangeTypeOfBranchAsync); } }
        public ICommand ComplaintLocationChangedCommand { get { return new Command(ChangeComplaintLocationAsync); } }
        public ICommand SegementChangedCommand { get { return new Command(ChangeSegmentAsync); } }
        public ICommand StateChangedCommand { get { return new Command(ChangeStateAsync); } }
        public ICommand CityChangedCommand { get { return new Command(ChangeCityAsync); } }
        public ICommand WarrantyStatusChangedCommand { get { return new Command(ChangeWarrantyAsync); } }
        public ICommand WarrantyYearsChangedCommand { get { return new Command(ChangeWarrantyYearsAsync); } }
        public ICommand ProductGroupChangedCommand { get { return new Command(ChangeProductGroupAsync); } }
        public ICommand ItemCodeChangedCommand { get { return new Command(ChangeItemCodeAsync); } }
        public ICommand NatureOfComplaintsChangedCommand { get { return new Command(ApplyNatureOfComplaintsAsync); } }
        /// <summary>
        /// Goes through NavigateToSearchItemCodePage, which resets the item-code search before
        /// pushing the popup.
        /// </summary>
        public ICommand AllowItemCodeSelectCommand { get { return new Command(async () => { await NavigateToSearchItemCodePage(); }); } }
        public ICommand AllowNatureOfComplaintSelectCommand { get { return new Command(async () => { await NavigateToSelectNatureOfComplaintPage(); }); } }
        public ICommand NatureOfComplaintAddedCommand { get { return new Command<Defect>(ChangeNatureOfComplaintAsync); } }     
        public ICommand EditConsumerDetailsCommand { get { return new Command(EditConsumerDetailAsync); } }        
        public ICommand EditProductDetailCommand { get { return new Command<ProductDetails>(EditProductDetailAsync); } }
        public ICommand UpdateConsumerDetailCommand { get { return new Command(async () => { await UpdateConsumerDetailAsync(); }); } }
        public ICommand UpdateProductDetailCommand { get { return new Command(async () => { await UpdateProductDetailAsync(); }); } }
        /// <summary>
        /// Submission takes two steps: FinalSubmitCommand only raises ConfirmClicked and resets the
        /// retry count, and ConfirmCommand then runs FinalSubmitDataAsync.
        /// </summary>
        public ICommand FinalSubmitCommand { get { return new Command(ShowConfirmationPopup); } } 
        public ICommand ConfirmCommand { get { return new Command(async () => { await FinalSubmitDataAsync(); }); } } 
        #region Public Properties
        public ProductDetails Product { get { return _Product; }  set { SetProperty(ref _Product, value);} }
        public Complaint Complaint { get { return _Complaint; }  set { SetProperty(ref _Complaint, value);} }
        public CustDetails BCCDDetails { get { return _BCCDDetails; } set { SetProperty(ref _BCCDDetails, value); } }
        /// <summary>
        /// Builds a new collection from Complaint.ListOfProductDetails on every read. Bound views
        /// therefore see additions and replacements only when "ListOfProductDetails" is raised, as
        /// SaveDataAsync and UpdateProductDetailAsync do.
        /// </summary>
        public ObservableRangeCollection<ProductDetails> ListOfProductDetails { get { return new ObservableRangeCollection<ProductDetails>(Complaint.ListOfProductDetails); } }
        public List<string> TypesOfComplaints { get { return _TypesOfComplaints; } set { SetProperty(ref _TypesOfComplaints, value); } }
        public ObservableCollection<Segment> Segments { get { return _Segments; } set { SetProperty(ref _Segments, value); } }
        public ObservableCollection<ComplaintLocation> ComplaintsLocation { get { return _ComplaintsLocation; } set { SetProperty(ref _ComplaintsLocation, value); } }
        public ObservableCollection<Defect> NatureOfComplaints {get { return _NatureOfComplaints; } set { SetProperty(ref _NatureOfComplaints, value); } }
        public ObservableCollection<DealerBranch> Branches { get { return _Branches; } set { SetProperty(ref _Branches, value); } }
        public ObservableCollection<BranchDetails> States { get { return _States; } set { SetProperty(ref _States, value); } }
        public ObservableCollection<BranchDetails> Cities { get { return _Cities; } set { SetProperty(ref _Cities, value); } }
        public List<ProductGroup> ProductGroups { get { return _ProductGroups; } set { SetProperty(ref _ProductGroups, value); } }
        public ObservableCollection<ItemCode> ItemCodes { get { return _ItemCodes; } set { SetProperty(ref _ItemCodes, value); } }
        public List<string> WarrantyStatuses { get { return _WarrantyStatus; } set { SetProperty(ref _WarrantyStatus, value); } }
        public List<WarrantyYears> WarrantyYears { get { return _WarrantyYears; } set { SetProperty(ref _WarrantyYears, value); } }
        public string DefectiveImageSource { get { return _DefectiveImageSource; } set { SetProperty(ref _DefectiveImageSource, value); } }
        public string WarrantyImageSource { get { return _WarrantyImageSource; } set { SetProperty(ref _WarrantyImageSource, value); } }
        public string CommonButtonText { get { return _CommonButtonText; } set { SetProperty(ref _CommonButtonText, value); } }
        public int SelectedComplaintType { get { return _SelectedComplaintType; } set { SetProperty(ref _SelectedComplaintType, value); } }
        public bool IsEditProduct { get { return isEditProduct; } set { SetProperty(ref isEditProduct, value); } }
        public ComplaintLocation SelectedComplaintLocation { get { return _SelectedComplaintLocation; } set { SetProperty(ref _SelectedComplaintLocation, value); } }
        public int SelectedWarranty { get { return _SelectedWarranty; } set { SetProperty(ref _SelectedWarranty, value); } }
        /// <summary>
        /// The getter always derives the text from Product.NatureOfComplaint; three selected
        /// defects give "3". Since nothing raises this name by itself, callers raise
        /// "NoOfComplaints" after changing the selection or replacing Product.
        /// </summary>
        public string NoOfComplaints { get { return Product.NatureOfComplaint.Count + ""; } set { SetProperty(ref _NoOfComplaints, value); } }
        /// <summary>
        /// Reads the name of Product.ItemCode and gives null when Product or its ItemCode is null.
        /// As with NoOfComplaints, callers raise "SelectedItemCode" themselves.
        /// </summary>
        public string SelectedItemCode { get { return Product?.ItemCode?.stritemnm; } set { SetProperty(ref _SelectedItemCode, value); } }
        public bool IsSegmentSelectionLocked { get { return isSegmentSelectionLocked; } set { SetProperty(ref isSegmentSelectionLocked, value); } }
        public bool IsComplaintTypeSelectionLocked { get { return isComplaintTypeSelectionLocked; } set { SetProperty(ref isComplaintTypeSelectionLocked, value); } }
        public bool IsSubmitButtonVisible { get { return isSubmitButtonVisible; } set { SetProperty(ref isSubmitButtonVisible, value); } }
        public bool IsNoItemCodeLabelVisible { get { return isNoItemCodeLabelVisible; } set { SetProperty(ref isNoItemCodeLabelVisible, value); } }
        public bool IsEndCustomerEnabled { get { return isEndCustomerEnabled; } set { SetProperty(ref isEndCustomerEnabled, value); } }
        public bool IsAnyOtherRemarkEnabled { get { return isAnyOtherRemarkEnabled; } set { SetProperty(ref isAnyOtherRemarkEnabled, value); } }
        public bool IsInWarranty { get { return isInWarranty; } set { SetProperty(ref isInWarranty, value); } }
        public bool IsMandatory { get { return isMandatory; } set { SetProperty(ref isMandatory, value); } }
        public bool IsMandatoryForProduct { get { return isMandatoryForProduct; } set { SetProperty(ref isMandatoryForProduct, value); } }
        public bool IsMandatoryTypeComplaint { get { return isMandatoryTypeComplaint; } set { SetProperty(ref isMandatoryTypeComplaint, value); } }
        public bool IsMandatorySegment { get { return isMandatorySegment; } set { SetProperty(ref isMandatorySegment, value); } }
        public bool IsMandatoryBranch { get { return isMandatoryBranch; } set { SetProperty(ref isMandatoryBranch, value); } }
        public bool IsMandatorySiteState { get { return isMandatorySiteState; } set { SetProperty(ref isMandatorySiteState, value); } }
        public bool IsMandatoryBranchAttended { get { return isMandatoryBranchAttended; } set { SetProperty(ref isMandatoryBranchAttended, value); } }
        public bool IsMandatoryAnyOtherRemark { get { return isMandatoryAnyOtherRemark; } set { SetProperty(ref isMandatoryAnyOtherRemark, value); } }
        public bool IsMandatoryProductGroup { get { return isMandatoryProductGroup; } set { SetProperty(ref isMandatoryProductGroup, value); } }
        public bool IsMandatoryItemCode { get { return isMandatoryItemCode; } set { SetProperty(ref isMandatoryItemCode, value); } }
        public bool IsMandatoryNatureOfComplaint { get { return isMandatoryNatureOfComplaint; } set { SetProperty(ref isMandatoryNatureOfComplaint, value); } }
        public bool IsMandatoryWarrantyStatus { get { return isMandatoryWarrantyStatus; } set { SetProperty(ref isMandatoryWarrantyStatus, value); } }
        public bool IsMandatoryWarrantyYears { get { return isMandatoryWarrantyYears; } set { SetProperty(ref isMandatoryWarrantyYears, value); } }
        public bool IsMandatoryDefectivePhoto { get { return isMandatoryDefectivePhoto; } set { SetProperty(ref isMandatoryDefectivePhoto, value); } }
        public bool IsMandatoryWarrantyPhoto { get { return isMandatoryWarrantyPhoto; } set { SetProperty(ref isMandatoryWarrantyPhoto, value); } }
        public bool IsContactNumberErrorMsgVisible { get { return isContactNumberErrorMsgVisible; } set { SetProperty(ref isContactNumberErrorMsgVisible, value); } }
        public bool IsAltContactNumberErrorMsgVisible { get { return isAltContactNumberErrorMsgVisible; } set { SetProperty(ref isAltContactNumberErrorMsgVisible, value); } }
        public bool IsPincodeErrorMsgVisible { get { return isPincodeErrorMsgVisible; } set { SetProperty(ref isPincodeErrorMsgVisible, value); } }
        public bool IsDefectiveQtyErrorMsgVisible { get { return isDefectiveQtyErrorMsgVisible; } set { SetProperty(ref isDefectiveQtyErrorMsgVisible, value); } }
        #endregion

        #region Constructor
        /// <summary>
        /// Prefills the contact person and number from the logged-in user. Then, only when the
        /// device reports a connection, it starts six lookups; without one, the lookup lists stay
        /// null.
        /// </summary>
        public LUMCRMFormPageViewModel()
        {
            Complaint = new Complaint();
            Complaint.ContactPersonName = GlobalResources.Current.LoggedInUserDetails.strcontnm;
            Complaint.ContactNumber = GlobalResources.Current.LoggedInUserDetails.strcontmob;

            OnPropertyChanged("Complaint");
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Each load starts on the thread pool and its task is discarded. The constructor
                // returns at once, nothing waits for the lists, and an exception inside a load is
                // not seen here.
                _ = Task.Run(async () => await SetWarrantyYears());
                _ = Task.Run(async () => await SetComplaintLocations());
                _ = Task.Run(async () => await SetProductGroups());
                _ = Task.Run(async () => await SetSegments());
                _ = Task.Run(async () => await SetStates());
                _ = Task.Run(async () => await SetDefects());
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Filters ActualListofItemCodes into a new ItemCodes collection by a case-insensitive
        /// substring match on either the code or the name. The query "ab" keeps an item coded
        /// "XAB1" and one named "Cable". An empty or null query restores the full list. The method
        /// runs synchronously.
        /// </summary>
        private void SearchItemCodeAsync(string obj)
        {
            if (ActualListofItemCodes != null)
            {
                if (string.IsNullOrEmpty(obj))
                {
                    ItemCodes = new ObservableCollection<ItemCode>(ActualListofItemCodes);
                    return;
                }
                ItemCodes = new ObservableCollection<ItemCode>(ActualListofItemCodes.Where(x => x.stritemcd.ToLower().Contains(obj.ToLower()) || x.stritemnm.ToLower().Contains(obj.ToLower())));
            }
        }
        private async Task SetWarrantyYears()
        {
            WarrantyYears = await WebService.GetWarrantyYears();
        }
        private async Task SetComplaintLocations()
        {
            List<ComplaintLocation> tempComplaintLocation = await WebService.GetComplaintLocation();
            ComplaintsLocation = new ObservableCollection<ComplaintLocation>(tempComplaintLocation);
        }
        /// <summary>
        /// Keeps only the segments whose strdvsncdebs is contained in the business unit's
        /// strdvsncd, in the service's order.
        /// </summary>
        private async Task SetSegments()
        {
            List<Segment> tempSegmentsUnfiltered = await WebService.GetAllSegments();
            List<Segment> tempSegments = new List<Segment>();
            foreach (var segment in tempSegmentsUnfiltered)
            {
                if (GlobalResources.Current.BUDetails.strdvsncd.Contains(segment.strdvsncdebs))
                {
                    tempSegments.Add(segment);
                }
            }
            Segments = new ObservableCollection<Segment>(tempSegments);
        }
        /// <summary>
        /// Loads the product groups for the selected segment and inserts an extra "All" entry with
        /// code "0" at index 0, so the picker list is one longer than the service result.
        /// ChangeSegmentAsync runs this again whenever the segment changes.
        /// </summary>
        private async Task SetProductGroups()
        {
            var TempResult = await WebService.GetAllProductGroups(Complaint.SelectedSegement.strdvsncdebs);
            ProductGroup pgAll = new ProductGroup() { strprdgrpcd = "0", strprdgrpnm = "All" };
            TempResult.Insert(0, pgAll);
            ProductGroups = TempResult;
        }
        /// <summary>
        /// Loads the item codes for the selected segment and Product's product group. The same new
        /// collection becomes both the full list and the shown list.
        /// </summary>
        private async Task SetItemCodesForSelectedItemCode()
        {
            try
            {
                var ListofItemCodes = await WebService.GetItemCodesForSelectedProductGroup(Complaint.SelectedSegement.strdvsncdebs, Product.ProductGroup.strprdgrpcd);

                ActualListofItemCodes = ItemCodes = new ObservableCollection<ItemCode>(ListofItemCodes);

                // ChangeProductGroupAsync shows the "no item code" label before this runs, and it
                // is hidden only when codes arrive. On an empty result, or on an exception
                // swallowed by the catch, the label stays visible.
                if (ActualListofItemCodes != null && ActualListofItemCodes.Count > 0)
                {
                    IsNoItemCodeLabelVisible = false;
                }

            }
            catch (Exception ex)
            {
            }
        }
        private async Task SetStates()
        {
            List<BranchDetails> TempResult = await WebService.GetAllStates();
            States = new ObservableCollection<BranchDetails>(TempResult);
        } 
        private async Task SetDefects()
        {
            List<Defect> Defects = await WebService.GetAllDefects();
            NatureOfComplaints = new ObservableCollection<Defect>(Defects);
        }
        /// <summary>
        /// Loads the branch entries for Complaint.SiteState. With exactly one entry, that entry
        /// becomes BranchToBeAttended. With any other count, the choice is left to
        /// SetBranchAutomatically, which acts only after a pincode lookup.
        /// </summary>
        private async Task SetCities()
        {
            List<BranchDetails> TempResult = await WebService.GetAllCitiesForState(Complaint.SiteState.strstate_id);
            Cities = new ObservableCollection<BranchDetails>(TempResult);
            if (Cities.Count == 1)
            {
                // Clearing and notifying before assigning raises two changes, so a bound picker
                // re-reads its selection even when the new item equals the old one.
                Complaint.BranchToBeAttended = null;
                OnPropertyChanged("Complaint");
                OnPropertyChanged("Cities");
                Complaint.BranchToBeAttended = Cities[0];
                OnPropertyChanged("Complaint");
                OnPropertyChanged("Cities");
            }
            else
            {
                SetBranchAutomatically();
            }
        }
        /// <summary>
        /// Loads the logged-in customer's dealer branches for the selected segment. When there is
        /// exactly one, it becomes Complaint.Branch, using the same clear-then-assign notification
        /// as SetCities.
        /// </summary>
        private async Task SetBranches()
        {
            List<DealerBranch> TempResult = await WebService.GetDealerBranch(GlobalResources.Current.LoggedInUserDetails.strcustno, Complaint.SelectedSegement.strdvsncdebs);
            Branches = new ObservableCollection<DealerBranch>(TempResult);
            if (Branches.Count == 1)
            {
                Complaint.Branch = null;
                OnPropertyChanged("Complaint");
                OnPropertyChanged("Branches");
                Complaint.Branch = Branches[0];
                OnPropertyChanged("Complaint");
                OnPropertyChanged("Branches");
            }
        }
        /// <summary>
        /// Stores the customer details for the logged-in customer and the selected segment on the
        /// Complaint, which is later passed whole to InsertCustomerDetailsAsync.
        /// </summary>
        private async Task SetCustomerDetails()
        {
            Complaint.CustomerDetails = await WebService.GetCustomerDetails(GlobalResources.Current.LoggedInUserDetails.strcustno, Complaint.SelectedSegement.strdvsncdebs);
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Raises ReturnKeyClicked with the field key first, then checks the site pincode, for the
        /// key "CD8" only. A non-empty pincode shorter than six characters, such as "4110", shows
        /// the pincode error and skips the lookup. Otherwise, an empty pincode included,
        /// GetBranchDetails runs in the background.
        /// </summary>
        public void GoToNextFeild(string obj)
        {
            ReturnKeyClicked?.Invoke(obj);
            if (obj == "CD8")
            {
                if (!string.IsNullOrEmpty(Complaint.SitePincode) && Complaint.SitePincode.Length < 6)
                {
                    IsPincodeErrorMsgVisible = true;
                    return;
                }
                _ = Task.Run(async () => await GetBranchDetails(Complaint.SitePincode));
            }
        }
        /// <summary>
        /// Clears the state error and reloads the branch entries for the new state in the
        /// background. SetCities then decides the branch to attend.
        /// </summary>
        public void ChangeStateAsync()
        {
            IsMandatorySiteState = false;
            _ = Task.Run(async () => await SetCities());
        }
        /// <summary>
        /// When both the dealer branch and the branch to attend are chosen, their codes pick the
        /// complaint location: equal codes select ComplaintsLocation[0], different ones
        /// ComplaintsLocation[1]. For example, "B1" against "B1" gives the first entry. Both
        /// indexes need ComplaintsLocation to hold at least two entries.
        /// </summary>
        public void ChangeCityAsync()
        {
            IsMandatoryBranchAttended = false;
            if (Complaint.Branch != null && Complaint.BranchToBeAttended != null)
            {
                if (Complaint.Branch.strbrcd == Complaint.BranchToBeAttended.strbrcd)
                {
                    Complaint.ComplaintLocation = null;
                    OnPropertyChanged("Complaint");
                    Complaint.ComplaintLocation = ComplaintsLocation[0];
                    OnPropertyChanged("Complaint");
                }
                else
                {
                    Complaint.ComplaintLocation = null;
                    OnPropertyChanged("Complaint");
                    Complaint.ComplaintLocation = ComplaintsLocation[1];
                    OnPropertyChanged("Complaint");
                }
            }
            // Runs whether or not a location was set above, and reads the code of
            // BranchToBeAttended.
            _ = Task.Run(async () => await SetBCCDDetails());


        }
        /// <summary>
        /// Loads the details for the code of BranchToBeAttended. FinalSubmitDataAsync passes their
        /// strcustcd with every product insert, so this must finish before submitting.
        /// </summary>
        public async Task SetBCCDDetails()
        {
            BCCDDetails = await WebService.GetBCCDIDForBranchCodeAsync(Complaint.BranchToBeAttended.strbrcd);
        }
        /// <summary>
        /// Uses only the first branch the service returns for the pincode. The state is looked up
        /// in States by id and becomes null when States is not loaded or holds no match. An empty
        /// or null result clears both the state and the branch to attend.
        /// </summary>
        public async Task GetBranchDetails(string Pincode)
        {
            List<BranchDetails> branchDetails = await WebService.GetBranchDetails(Pincode);
            if (branchDetails != null && branchDetails.Count > 0)
            {
                // These two fields hand the postcode's branch to SetBranchAutomatically. That
                // method runs only once the cities for the newly set state have been loaded, and
                // it clears the flag so the hand-over happens once. They are set before the state,
                // whose change starts loading the cities.
                IsCallFromGetBranchDetails = true;
                TempBranchDetails = branchDetails[0];
                Complaint.SiteState = States?.FirstOrDefault(x => x.strstate_id == branchDetails[0].strstate_id);
                OnPropertyChanged("Complaint");
                OnPropertyChanged("States");
            }
            else
            {
                Complaint.SiteState = null;
                Complaint.BranchToBeAttended = null;
            }
            OnPropertyChanged("Complaint");
        }
        /// <summary>
        /// Acts only when GetBranchDetails has left a branch to apply. It then selects the loaded
        /// city entry whose strbrcd matches that branch, or null when none matches.
        /// </summary>
        public void SetBranchAutomatically()
        {
            if (IsCallFromGetBranchDetails && TempBranchDetails != null)
            {
                IsCallFromGetBranchDetails = false;
                Complaint.BranchToBeAttended = null;
                OnPropertyChanged("Complaint");
                OnPropertyChanged("Cities");
                Complaint.BranchToBeAttended = Cities.FirstOrDefault(x => x.strbrcd == TempBranchDetails.strbrcd);
                OnPropertyChanged("Complaint");
                OnPropertyChanged("Cities");
            }
        }
        /// <summary>
        /// Clears the consumer-section flags and sets them again from the Complaint's current
        /// values, so each run replaces the previous results;
        /// GetAllMandatoryFieldsFilledForConsumer reads them afterwards.
        /// </summary>
        public void CheckIsMandatoryForConsumerDetailsAsync()
        {
            IsMandatory = false;
            IsMandatoryTypeComplaint = false;
            IsMandatoryBranch = false;
            IsMandatorySiteState = false;
            IsMandatoryBranchAttended = false;
            IsContactNumberErrorMsgVisible = false;
            IsAltContactNumberErrorMsgVisible = false;
            IsPincodeErrorMsgVisible = false;

            if (SelectedComplaintType == -1)
            {
                IsMandatoryTypeComplaint = true;
            }
            if (Complaint.SelectedSegement == null)
            {
                IsMandatorySegment = true;
            }
            if (Complaint.Branch == null)
            {
                IsMandatoryBranch = true;
            }
            if (string.IsNullOrEmpty(Complaint.ContactPersonName))
            {
                IsMandatory = true;
            }
            if (string.IsNullOrEmpty(Complaint.ContactNumber))
            {
                IsMandatory = true;
            }
            // Length checks only apply to non-empty values. A contact number of "98765", five
            // characters, shows the number error, while an empty one only raises IsMandatory.
            if (!string.IsNullOrEmpty(Complaint.ContactNumber) && Complaint.ContactNumber.Length < 10)
            {
                IsContactNumberErrorMsgVisible = true;
            }
            if (!string.IsNullOrEmpty(Complaint.AlternateContactNumber) && Complaint.AlternateContactNumber.Length < 10)
            {
                IsAltContactNumberErrorMsgVisible = true;
            }
            if (!string.IsNullOrEmpty(Complaint.SitePincode) && Complaint.SitePincode.Length < 6)
            {
                IsPincodeErrorMsgVisible = true;
            }
            // End consumer
            if (SelectedComplaintType == 1)
            {
                // These three end-customer fields are required only for index 1, the second
                // complaint type.
                if (string.IsNullOrEmpty(Complaint.EndCustomerName))
                {
                    IsMandatory = true;
                }
                if (string.IsNullOrEmpty(Complaint.EndCustomerPersonName))
                {
                    IsMandatory = true;
                }
                if (string.IsNullOrEmpty(Complaint.EndCustomerContactNumber))
                {
                    IsMandatory = true;
                }
            }
            if (string.IsNullOrEmpty(Complaint.SiteAddress))
            {
                IsMandatory = true;
            }
            if (string.IsNullOrEmpty(Complaint.SitePincode))
            {
                IsMandatory = true;
            }

            if (Complaint.SiteState == null)
            {
                IsMandatorySiteState = true;
            }
            if (Complaint.BranchToBeAttended == null)
            {
                IsMandatoryBranchAttended = true;
            }

        }
        /// <summary>
        /// Clears the product-section flags and recomputes them from Product, in the same
        /// reset-then-check way as the consumer check. The warranty years and the warranty document
        /// file name are required only when Warranty is "Yes".
        /// </summary>
        public void CheckIsMandatoryForProductDetailsAsync()
        {
            IsMandatoryForProduct = false;
            IsMandatoryProductGroup = false;
            IsMandatoryItemCode = false;
            IsMandatoryNatureOfComplaint = false;

            IsMandatoryWarrantyStatus = false;
            IsMandatoryWarrantyYears = false;
            IsDefectiveQtyErrorMsgVisible = false;
            IsMandatoryDefectivePhoto = false;
            IsMandatoryWarrantyPhoto = false;

            if (Product.ProductGroup == null)
            {
                IsMandatoryProductGroup = true;
            }
            if (Product.ItemCode == null)
            {
                IsMandatoryItemCode = true;
            }
            if (Product.NatureOfComplaint.Count == 0)
            {
                IsMandatoryNatureOfComplaint = true;
            }
            if (string.IsNullOrEmpty(Product.PurchasedQuantity))
            {
                IsMandatoryForProduct = true;
            }
            if (string.IsNullOrEmpty(Product.DefectiveQuantity))
            {
                IsMandatoryForProduct = true;
            }
            if (string.IsNullOrEmpty(Product.Warranty))
            {
                IsMandatoryWarrantyStatus = true;
            }
            if (Product.Warranty == "Yes")
            {
                if (Product.WarrantyYears == null)
                {
                    IsMandatoryWarrantyYears = true;
                }
                if (string.IsNullOrEmpty(Product.FileNameOfWarrantyDocument))
                {
                    IsMandatoryWarrantyPhoto = true;
                }
            }
            // The quantity entries take digits only, up to ten of them, which may not fit an
            // Int32, so they are compared as Int64. For example, purchased "5" and defective "7"
            // raises the error.
            if (!string.IsNullOrEmpty(Product.DefectiveQuantity) && !string.IsNullOrEmpty(Product.PurchasedQuantity) && Convert.ToInt64(Product.DefectiveQuantity) > Convert.ToInt64(Product.PurchasedQuantity))
            {
                IsDefectiveQtyErrorMsgVisible = true;
            }
        }
        /// <summary>
        /// Returns true only when none of the listed consumer flags is set. It does not look at the
        /// Complaint itself, so CheckIsMandatoryForConsumerDetailsAsync must run first for the
        /// answer to be current.
        /// </summary>
        public bool GetAllMandatoryFieldsFilledForConsumer()
        {
            if (IsMandatory || IsMandatoryTypeComplaint || IsMandatoryBranch || IsMandatoryBranchAttended || IsMandatorySiteState || IsContactNumberErrorMsgVisible || IsAltContactNumberErrorMsgVisible || IsPincodeErrorMsgVisible)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true only when none of the listed product flags is set. UpdateProductDetailAsync
        /// calls CheckIsMandatoryForProductDetailsAsync right before this.
        /// </summary>
        public bool GetAllMandatoryFieldsFilledForProduct()
        {
            if (IsMandatoryForProduct || IsMandatoryProductGroup || IsMandatoryItemCode || IsMandatoryNatureOfComplaint || IsDefectiveQtyErrorMsgVisible || IsMandatoryWarrantyStatus || IsMandatoryWarrantyYears || IsMandatoryWarrantyPhoto || IsMandatoryDefectivePhoto)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Index 0 disables the end-customer fields and sets ComplaintType "2". Any other index, -1
        /// included, enables them and sets "3".
        /// </summary>
        public void ChangeTypeOfComplaintAsync()
        {
            IsEndCustomerEnabled = SelectedComplaintType != 0;
            if (IsEndCustomerEnabled)
            {
                Complaint.ComplaintType = "3";
            }
            else
            {
                Complaint.ComplaintType = "2";
            }
            IsMandatoryTypeComplaint = false;
        }
        public void ChangeTypeOfBranchAsync()
        {
            IsMandatoryBranch = false;
        }
        public void ChangeComplaintLocationAsync()
        {
        }
        /// <summary>
        /// All three loads read the new segment and run in parallel, finishing in no set order.
        /// Lists from the old segment stay until each load replaces them.
        /// </summary>
        public void ChangeSegmentAsync()
        {
            IsMandatorySegment = false;
            _ = Task.Run(async () => await SetBranches());
            _ = Task.Run(async () => await SetCustomerDetails());
            _ = Task.Run(async () => await SetProductGroups());

        }
        /// <summary>
        /// When not editing, the item code is cleared at once, since it was chosen from the
        /// previous group. While editing, IsEditProduct keeps the loaded product's item code. The
        /// fetch runs in the background, so the clearing happens before the new codes arrive.
        /// </summary>
        public void ChangeProductGroupAsync()
        {
            IsMandatoryProductGroup = false;
            IsNoItemCodeLabelVisible = true;

            _ = Task.Run(async () => await SetItemCodesForSelectedItemCode());
            if (!IsEditProduct)
            {
                Product.ItemCode = null;
                IsEditProduct = false;
                OnPropertyChanged("SelectedItemCode");
            }
        }
        /// <summary>
        /// Closes the item-code popup without waiting for it, then refreshes SelectedItemCode from
        /// Product.ItemCode and clears the item-code error.
        /// </summary>
        public void ChangeItemCodeAsync()
        {
            _ = Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(VMNavigation, true);
            OnPropertyChanged("SelectedItemCode");
            IsMandatoryItemCode = false;
        }
        /// <summary>
        /// When the remark box is enabled and the remark is empty, shows the remark error and
        /// returns, leaving the popup open. Otherwise closes the popup and copies every defect
        /// marked IsSelected into a new collection on Product, which NoOfComplaints then counts.
        /// </summary>
        public void ApplyNatureOfComplaintsAsync()
        {
            if (IsAnyOtherRemarkEnabled)
            {
                if (string.IsNullOrEmpty(Product.AnyOtherRemark))
                {
                    IsMandatoryAnyOtherRemark = true;
                    return;
                }
                IsMandatoryAnyOtherRemark = false;
            }
            _ = Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(VMNavigation, true);
            IsMandatoryNatureOfComplaint = false;
            // The membership of Product's collection is fixed here; later toggles in
            // NatureOfComplaints add or remove nothing from it until this runs again.
            Product.NatureOfComplaint = new ObservableCollection<Defect>((NatureOfComplaints.Where(x => x.IsSelected)).ToList());
            OnPropertyChanged("NatureOfComplaints");
            OnPropertyChanged("NoOfComplaints");
        }
        /// <summary>
        /// Toggles the matching entry in NatureOfComplaints, found by strdefectid, rather than the
        /// passed object. The selection reaches Product only when ApplyNatureOfComplaintsAsync
        /// runs. Toggling the defect with id "182" also turns the remark box on or off with it.
        /// </summary>
        public void ChangeNatureOfComplaintAsync(Defect defect)
        {
            Defect dfct = NatureOfComplaints.FirstOrDefault(x => x.strdefectid == defect.strdefectid);
            dfct.IsSelected = !dfct.IsSelected;
            if (dfct.strdefectid == "182")
            {
                IsAnyOtherRemarkEnabled = dfct.IsSelected;
            }
            OnPropertyChanged("NatureOfComplaints");
        }
        /// <summary>
        /// Index 0 sets Warranty to "Yes" and sets IsInWarranty; any other index sets "No".
        /// </summary>
        public void ChangeWarrantyAsync()
        {
            IsInWarranty = SelectedWarranty == 0;
            if (IsInWarranty)
            {
                Product.Warranty = "Yes";
            }
            else
            {
                Product.Warranty = "No";
            }
            IsMandatoryWarrantyStatus = false;
        }
        public void ChangeWarrantyYearsAsync()
        {
            IsMandatoryWarrantyYears = false;
        }
        /// <summary>
        /// Does not submit. It raises ConfirmClicked and sets the shared retry count to 0, so a
        /// later RetrySendingDataToServer starts counting from zero.
        /// </summary>
        public void ShowConfirmationPopup()
        {
            ConfirmClicked?.Invoke();
            RetryCount = 0;

        }
        /// <summary>
        /// Submission runs as a chain in which each step needs an id from the one before. First the
        /// proposal number, then the customer id, then the complaint id, and then one call per
        /// product. The loading popup is pushed first and popped at the end whichever step refused,
        /// and the confirmation page shows the numbers, or its error view when none came back.
        /// </summary>
        public async Task FinalSubmitDataAsync()
        {
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(VMNavigation, new LoadingScreen(), true);
            // Each returned id is checked for null and for emptiness before the next call. The
            // proposal number is used only by the per-product calls.
            PropsalIDResult ProposalID = await WebService.GetProposalIdAsync();
            if (ProposalID != null)
            {
                if (!string.IsNullOrEmpty(ProposalID.strpropno))
                {
                    List<WebserviceReuslt> resultOfInsertCustomerDetails = await WebService.InsertCustomerDetailsAsync(Complaint);
                    if (resultOfInsertCustomerDetails != null && resultOfInsertCustomerDetails.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(resultOfInsertCustomerDetails[0].strcustId))
                        {
                            // The customer id from the first returned row is the only input to the
                            // complaint insert.
                            List<WebserviceReuslt> resultOfInsertComplaintDetails = await WebService.InsertComplaintDetailsAsync(resultOfInsertCustomerDetails[0].strcustId);
                            if (resultOfInsertComplaintDetails != null && resultOfInsertComplaintDetails.Count > 0)
                            {
                                if (!string.IsNullOrEmpty(resultOfInsertComplaintDetails[0].strcomplaintId))
                                {
                                    // Products are sent in list order with a one-based sequence as
                                    // a string, "1" for the first and "2" for the second. The
                                    // complaint id, the proposal number and the BCCD customer code
                                    // go with each one.
                                    for (int i = 0; i < Complaint.ListOfProductDetails.Count; i++)
                                    {
                                        List<WebserviceReuslt> result = await WebService.InsertProductDetailsAsync(Complaint, Complaint.ListOfProductDetails[i], resultOfInsertComplaintDetails[0].strcomplaintId, (i + 1) + "", ProposalID.strpropno,BCCDDetails.strcustcd);
                                        // A product whose insert returns no rows keeps its flags
                                        // unset, and the loop moves on to the next product.
                                        if (result != null && result.Count > 0)
                                        {
                                            Complaint.ListOfProductDetails[i].IsWebServiceCallSuccessful = true;
                                            // result[0].strresult is the id that this product's
                                            // remaining steps use: the table insert, both uploads
                                            // and the SMS.
                                            var MainResult = await WebService.InsertComplaintDetailsIntoTableAsync(Complaint, Complaint.ListOfProductDetails[i], ProposalID.strpropno, result[0].strresult);
                                            if (MainResult != null)
                                            {
                                                // The defective-product image is uploaded only when
                                                // a media file is attached. Each upload is tried at
                                                // most twice, and the second attempt's result is
                                                // discarded.
                                                if (Complaint.ListOfProductDetails[i].MediaFileForDefectiveProduct != null)
                                                {
                                                    bool IsUploadedSuccessfully = await WebService.UploadDefectiveProductImage(result[0].strresult, Complaint.ListOfProductDetails[i].MediaFileForDefectiveProduct);
                                                    if (!IsUploadedSuccessfully)
                                                    {
                                                        //Once again retry uploading in case of failure
                                                        _ = await WebService.UploadDefectiveProductImage(result[0].strresult, Complaint.ListOfProductDetails[i].MediaFileForDefectiveProduct);
                                                    }
                                                }
                                                // The warranty image is uploaded whenever Warranty
                                                // is "Yes", which the product check pairs with a
                                                // required warranty document file name.
                                                if (Complaint.ListOfProductDetails[i].Warranty == "Yes")
                                                {
                                                    bool IsUploadedSuccessfully = await WebService.UploadWarrantyDocImage( result[0].strresult, Complaint.ListOfProductDetails[i].MediaFileForWarranty);
                                                    if (!IsUploadedSuccessfully)
                                                    {
                                                        //Once again retry uploading in case of failure
                                                        _ = await WebService.UploadWarrantyDocImage( result[0].strresult, Complaint.ListOfProductDetails[i].MediaFileForWarranty);
                                                    }
                                                }
                                                // Only a non-null SMS result stores the generated id
                                                // and marks the SMS as sent; the product stays
                                                // marked as inserted either way.
                                                var SMSResult = await WebService.SendConfirmationSMS(result[0].strresult);
                                                if (SMSResult != null)
                                                {
                                                    Complaint.ListOfProductDetails[i].IsSMSSentSuccessful = true;
                                                    Complaint.ListOfProductDetails[i].GeneratedComplaintId = result[0].strresult;
                                                }
                                            }
                                        }
                                    }
                                }                                

                            }                          

                        }                      

                    }

                }

            }
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(VMNavigation, true);
            // ConfirmationPage is constructed with an empty string; the per-product ids and flags
            // set above stay on Complaint.ListOfProductDetails.
            await VMNavigation.PushAsync(new ConfirmationPage(""));
        }
        /// <summary>
        /// Runs the whole chain again, from the proposal number on, while the shared count is below
        /// 4. The count goes up only after that submit returns.
        /// </summary>
        public async Task RetrySendingDataToServer()
        {
            if (RetryCount < 4)
            {
                await FinalSubmitDataAsync();
                RetryCount = RetryCount + 1;
            }
        }
        /// <summary>
        /// Resets the search so the popup opens with the full list for the current product group.
        /// </summary>
        public async Task NavigateToSearchItemCodePage()
        {
            SearchItemCodeAsync("");
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(VMNavigation, new SearchItemCodePage(), true);
        }
        public async Task NavigateToSelectNatureOfComplaintPage()
        {
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(VMNavigation, new SelectNatureOfComplaints(), true);
        }
        /// <summary>
        /// Appends the current Product to the Complaint's list, then resets the product form: every
        /// defect's selection is cleared, a new Product starts, ItemCodes is emptied and the remark
        /// box is disabled. The submit button shows because the list now holds at least one entry,
        /// both pickers unlock, and a toast confirms the add.
        /// </summary>
        public void SaveDataAsync(string Text)
        {
            try
            {
                Complaint.ListOfProductDetails.AddRange(new ObservableCollection<ProductDetails>{ Product }, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                OnPropertyChanged("ListOfProductDetails");
                // ToList is what runs the Select lambda; without it no IsSelected flag would be
                // cleared. The same Defect objects go into the new collection.
                NatureOfComplaints = new ObservableCollection<Defect>((NatureOfComplaints.Select(x => { x.IsSelected = false; return x; })).ToList());
                Product = new ProductDetails();
                OnPropertyChanged("NoOfComplaints");
                ItemCodes = new ObservableCollection<ItemCode>();
                OnPropertyChanged("SelectedItemCode");
                IsAnyOtherRemarkEnabled = false;
                NextButtonClicked?.Invoke(2);
                if (Complaint.ListOfProductDetails.Count > 0)
                {
                    IsSubmitButtonVisible = true;
                }
                else
                {
                    IsSubmitButtonVisible = false;
                }
                IsSegmentSelectionLocked = false;
                IsComplaintTypeSelectionLocked = false;
                DependencyService.Get<IToastMessage>().Show("Product Details successfully added to the complaint");
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Loads an existing product back into the form. IsEditProduct is set first, so
        /// ChangeProductGroupAsync keeps the product's item code if it runs while the product
        /// loads. The method is async void, and the catch swallows any exception.
        /// </summary>
        public async void EditProductDetailAsync(ProductDetails product)
        {
            try
            {
                IsEditProduct = true;
                // When the navigation stack holds exactly four pages, the top one is popped before
                // the product is loaded.
                if (VMNavigation.NavigationStack.Count == 4)
                {
                    await VMNavigation.PopAsync();
                }
                Product = product;

                // Marks each of the product's defects in the shared NatureOfComplaints list,
                // matched by strdefectid. Selections already present are not cleared here.
                foreach (var item in Product.NatureOfComplaint)
                {
                    NatureOfComplaints.FirstOrDefault(x => x.strdefectid == item.strdefectid).IsSelected = true;
                }

                // The remark box is enabled when the defect with id "182" ends up selected; it is
                // not turned off here otherwise.
                if (NatureOfComplaints.FirstOrDefault(x => x.strdefectid == "182").IsSelected == true)
                {
                    IsAnyOtherRemarkEnabled = true;
                }

                OnPropertyChanged("NatureOfComplaints");
                OnPropertyChanged("Product");
                OnPropertyChanged("SelectedItemCode");
                OnPropertyChanged("NoOfComplaints");
                IsSubmitButtonVisible = false;
                CommonButtonText = "Update Product Detail";
                ScrollUpCalled?.Invoke();
                NextButtonClicked?.Invoke(1);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Pops one page, hides the submit button, switches the button text and raises
        /// NextButtonClicked with 0.
        /// </summary>
        public async void EditConsumerDetailAsync()
        {
            await VMNavigation.PopAsync();
            IsSubmitButtonVisible = false;
            CommonButtonText = "Update Consumer Detail";
            ScrollUpCalled?.Invoke();
            NextButtonClicked?.Invoke(0);
        }
        /// <summary>
        /// Only raises "Complaint" so bindings re-read it; no field is checked or copied here.
        /// </summary>
        public async Task UpdateConsumerDetailAsync()
        {            
            OnPropertyChanged("Complaint");
        }
        /// <summary>
        /// Runs the product check and, only when it passes, replaces the list entry whose ProductId
        /// equals Product's, so an entry with that id must already be in the list. It then resets
        /// the form the way SaveDataAsync does and sets the text to "Add to Complaint". When the
        /// check fails, nothing changes and the error flags stay shown.
        /// </summary>
        public async Task UpdateProductDetailAsync()
        {
            CheckIsMandatoryForProductDetailsAsync();
            if (GetAllMandatoryFieldsFilledForProduct())
            {
                int index = Complaint.ListOfProductDetails.IndexOf(Complaint.ListOfProductDetails.FirstOrDefault(x => x.ProductId == Product.ProductId));
                Complaint.ListOfProductDetails[index] = Product;
                OnPropertyChanged("Complaint");
                OnPropertyChanged("ListOfProductDetails");
                // As in SaveDataAsync, ToList is what clears the IsSelected flags.
                NatureOfComplaints = new ObservableCollection<Defect>((NatureOfComplaints.Select(x => { x.IsSelected = false; return x; })).ToList());
                OnPropertyChanged("NatureOfComplaints");

                Product = new ProductDetails();
                OnPropertyChanged("NoOfComplaints");
                IsAnyOtherRemarkEnabled = false;
                OnPropertyChanged("SelectedItemCode");
                CommonButtonText = "Add to Complaint";
                NextButtonClicked?.Invoke(2);
                if (Complaint.ListOfProductDetails.Count > 0)
                {
                    IsSubmitButtonVisible = true;
                }
                else
                {
                    IsSubmitButtonVisible = false;
                }
                // Cleared last, so after this ChangeProductGroupAsync again clears the item code
                // when the group changes.
                IsEditProduct = false;
            }
        }
        #endregion

    }
}
