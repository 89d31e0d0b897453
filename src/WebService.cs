/*
 * Wraps each call the app makes to two remote HTTP services: every method builds its request
 * address from one of two base addresses plus an endpoint path, sends a GET or a JSON POST through
 * a new HttpClient, and turns the reply into model objects with Newtonsoft.Json. No method throws
 * to its caller. A failed status, a literal "null" body or an exception all yield an empty object,
 * an empty list or false, so an empty result cannot be told apart from a failure. Exceptions are
 * reported to the server through InsertExcetpionDetails, which, like the submit methods, reads the
 * logged-in user from GlobalResources.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using DorleDex.Models;
using DorleDex.Helpers;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;



namespace DorleDex
{
    /// <summary>
    /// No HttpClient, cache or session is kept between calls; each method builds and discards its
    /// own client. The only shared state is the two base-address fields below and the logged-in
    /// user read from GlobalResources.
    /// </summary>
    public static class WebService
    {
        /// <summary>
        /// Base address for every data endpoint. Methods pass it through string.Format with
        /// string.Empty; since it holds no {0} item, Format returns it unchanged, while an
        /// unmatched brace added here would make every call throw FormatException and return empty.
        /// Endpoint names are appended straight after it, so it must keep its trailing slash for
        /// paths like GetDECustomer/ to join. Being a public mutable static, any change is seen by
        /// all later calls.
        /// </summary>
        public static string WebServiceURI = "http://vpn.dealer-crm.example:1985/CRMDealer/BCCDService_New.svc/";
        /// <summary>
        /// Base address used only by the two image upload methods; it goes through the same
        /// string.Format and concatenation as WebServiceURI, so the same trailing-slash and
        /// no-brace rules apply.
        /// </summary>
        public static string WebServiceURIForImage = "http://vpn.dealer-crm.example:1985/TravelServices/TravelService.svc/";

        #region Login Api
        /// <summary>
        /// Asks the service to check the id and password and returns the deserialized LoginDetails.
        /// A rejection answered with the text null, a non-success status and any exception all come
        /// back as a new, empty LoginDetails, so callers must judge success from the fields of the
        /// result rather than from an exception or a null.
        /// </summary>
        public static async Task<LoginDetails> LoginAsync(String UserId, String Password)
        {
            try
            {
                // Both credentials travel as path segments, so they are escaped; without it a '/',
                // '?' or '#' in either would split the path or start a query and reach a different
                // endpoint. Example: the id "a/b" is sent as "a%2Fb".
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDealerExtranetAuth/" + Uri.EscapeDataString(UserId) + "/" + Uri.EscapeDataString(Password));
                // MaxResponseContentBufferSize caps how much of the reply is buffered; a body over
                // 256000 bytes raises an exception while GetAsync reads it, which the catch below
                // turns into an empty result. Every method uses this cap except
                // InsertComplaintDetailsIntoTableAsync.
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                // A non-success status skips the body entirely, so server error text is neither
                // returned nor logged; only exceptions reach InsertExcetpionDetails.
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    // The service answers the four characters null when it has no record;
                    // comparing the raw text catches that before deserializing, which would
                    // otherwise hand back a null LoginDetails. Only that exact text is caught: an
                    // empty body or "Null" still goes to the deserializer.
                    if (result != "null")
                        return JsonConvert.DeserializeObject<LoginDetails>(result);
                    else
                        return new LoginDetails();
                }
                else
                    return new LoginDetails();

            }
            catch (Exception Ex)
            {
                // Only the stack trace is sent, not Ex.Message, so the log shows where the failure
                // happened but not its message. The report is awaited before returning, so a slow
                // or unreachable log endpoint delays this method's empty result;
                // InsertExcetpionDetails catches its own failures, so this line does not throw.
                await InsertExcetpionDetails("Exception in Login Service \t" + Ex.StackTrace);
                return new LoginDetails();
            }
        }
        #endregion

        #region GetDECustomer
        /// <summary>
        /// Fetches one customer's details by customer number and business-unit code. Unlike
        /// LoginAsync the values are inserted unescaped, so each must be free of '/', '?' and '#'
        /// or the request reaches a different path. Any failure yields an empty CustDetails.
        /// </summary>
        public static async Task<CustDetails> GetCustomerDetails(String Customer_No, String BUCode)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDECustomer/" + Customer_No + "/" + BUCode);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<CustDetails>(result);
                    else
                        return new CustDetails();
                }
                else
                    return new CustDetails();

            }
            catch (Exception Ex)
            {
                // The label before the stack trace is the only thing in the log that names which
                // endpoint failed, since the trace itself carries no request details.
                await InsertExcetpionDetails("Exception in GetDECustomer Service \t" + Ex.StackTrace);
                return new CustDetails();
            }
        }
        #endregion

        #region GetCompLoc for Complaint Location
        /// <summary>
        /// Loads the full list of complaint locations and takes no input. A literal null body, a
        /// failed status or an exception gives an empty list instead of null, so callers can
        /// enumerate the result directly in those cases.
        /// </summary>
        public static async Task<List<ComplaintLocation>> GetComplaintLocation()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetCompLoc");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<ComplaintLocation>>(result);
                    else
                        return new List<ComplaintLocation>();
                }
                else
                    return new List<ComplaintLocation>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetCompLoc Service \t" + Ex.StackTrace);
                return new List<ComplaintLocation>();
            }
        }
        #endregion

        #region GetWarrantyYears 
        /// <summary>
        /// Loads the warranty-year choices. InsertComplaintDetailsIntoTableAsync later reads
        /// strWARRANTY_YRS from a product's WarrantyYears value and sends it as warranty_yrs.
        /// </summary>
        public static async Task<List<WarrantyYears>> GetWarrantyYears()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetWarrantyYears");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<WarrantyYears>>(result);
                    else
                        return new List<WarrantyYears>();
                }
                else
                    return new List<WarrantyYears>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetWarrantyYears Service \t" + Ex.StackTrace);
                return new List<WarrantyYears>();
            }
        }
        #endregion

        #region GetSegment     
        /// <summary>
        /// Loads every segment with the same empty-on-failure handling as the other lookups; no
        /// input is sent.
        /// </summary>
        public static async Task<List<Segment>> GetAllSegments()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetSegment");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<Segment>>(result);
                    else
                        return new List<Segment>();
                }
                else
                    return new List<Segment>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetSegment Service \t" + Ex.StackTrace);
                return new List<Segment>();
            }
        }
        #endregion

        #region GetDEState(Get all the states)
        /// <summary>
        /// The state endpoint returns BranchDetails rows that may repeat a state; this method
        /// cleans the state names and collapses the rows to one per state id.
        /// </summary>
        public static async Task<List<BranchDetails>> GetAllStates()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEState");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    // Each row's strstate has every run of two spaces removed, not collapsed: "AB
                    // CD" becomes "ABCD" and "A   B" (three spaces) becomes "A B". Rows are
                    // changed in place through Select. GroupBy on strstate_id then keeps the first
                    // row for each id in first-seen order. A row with a null strstate throws, and
                    // the whole call falls to the catch and returns an empty list.
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<BranchDetails>>(result).Select(x => { x.strstate = x.strstate.Replace("  ", ""); return x; }).
                   GroupBy(x => x.strstate_id).Select(x => x.FirstOrDefault()).ToList();
                    else
                        return new List<BranchDetails>();
                }
                else
                    return new List<BranchDetails>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEState Service \t" + Ex.StackTrace);
                return new List<BranchDetails>();
            }
        }
        #endregion

        #region GetDEBranch
        /// <summary>
        /// Loads the BranchDetails rows for one state id, appended unescaped as the last path
        /// segment. No name clean-up or de-duplication is applied here, unlike GetAllStates.
        /// </summary>
        public static async Task<List<BranchDetails>> GetAllCitiesForState(string State_Id)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEBranch/" + State_Id);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<BranchDetails>>(result);
                    else
                        return new List<BranchDetails>();
                }
                else
                    return new List<BranchDetails>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEBranch Service \t" + Ex.StackTrace);
                return new List<BranchDetails>();
            }
        }
        #endregion

        #region GetDEPinCode          
        /// <summary>
        /// Downloads the complete pincode list in one call. Because of the 256000-byte buffer cap,
        /// a list larger than that comes back empty through the catch rather than partly filled.
        /// </summary>
        public static async Task<List<Pincode>> GetAllPincodes()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEPinCode");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<Pincode>>(result);
                    else
                        return new List<Pincode>();
                }
                else
                    return new List<Pincode>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEPincode Service \t" + Ex.StackTrace);
                return new List<Pincode>();
            }
        }
        #endregion

        #region GetDEProductGroup
        /// <summary>
        /// Loads product groups for a business-unit code. The request path is GetDEProdGrp while
        /// the log label says GetDEProductGroup, so searching logs by the path name will not find
        /// these failures.
        /// </summary>
        public static async Task<List<ProductGroup>> GetAllProductGroups(string BUCode)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEProdGrp/" + BUCode);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<ProductGroup>>(result);
                    else
                        return new List<ProductGroup>();
                }
                else
                    return new List<ProductGroup>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEProductGroup Service \t" + Ex.StackTrace);
                return new List<ProductGroup>();
            }
        }
        #endregion

        #region GetDEStateBranch     
        /// <summary>
        /// Looks up branch rows by pincode via GetDEStateBranch; it returns the same BranchDetails
        /// shape as GetAllStates and GetAllCitiesForState, without the name clean-up GetAllStates
        /// applies.
        /// </summary>
        public static async Task<List<BranchDetails>> GetBranchDetails(string PinCode)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEStateBranch/" + PinCode);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<BranchDetails>>(result);
                    else
                        return new List<BranchDetails>();
                }
                else
                    return new List<BranchDetails>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEStateBranch Service \t" + Ex.StackTrace);
                return new List<BranchDetails>();
            }
        }
        #endregion

        #region GetDECustBranch     
        /// <summary>
        /// Loads the branches tied to a customer number within a business unit; both are unescaped
        /// path segments, and any failure gives an empty list.
        /// </summary>
        public static async Task<List<DealerBranch>> GetDealerBranch(string Customer_No, string BUCode)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDECustBranch/" + Customer_No + "/" + BUCode);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<DealerBranch>>(result);
                    else
                        return new List<DealerBranch>();
                }
                else
                    return new List<DealerBranch>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDECustBranch Service \t" + Ex.StackTrace);
                return new List<DealerBranch>();
            }
        }
        #endregion

        #region GetDEItem 
        /// <summary>
        /// The first path value depends on the product-group code: exactly "0" selects 4 and
        /// anything else selects 1, and the trailing segment is always 0. Example: BUCode "B1" with
        /// group "0" requests GetDEItem/4/B1/0/0, while group "7" requests GetDEItem/1/B1/7/0. A
        /// null group code is not "0", so it takes the else branch and leaves an empty segment.
        /// </summary>
        public static async Task<List<ItemCode>> GetItemCodesForSelectedProductGroup(string BUCode, string ProductGroupCode)
        {
            try
            {
                string URI = string.Empty;
                if (ProductGroupCode == "0")
                {
                    URI = string.Format(WebServiceURI, string.Empty) + "GetDEItem/4/" + BUCode + "/" + ProductGroupCode + "/0";
                }
                else
                {
                    URI = string.Format(WebServiceURI, string.Empty) + "GetDEItem/1/" + BUCode + "/" + ProductGroupCode + "/0";
                }

                var uri = new Uri(URI);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<ItemCode>>(result);
                    else
                        return new List<ItemCode>();
                }
                else
                    return new List<ItemCode>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEItem Service \t" + Ex.StackTrace);
                return new List<ItemCode>();
            }
        }
        #endregion

        #region GetDEDefects/0 
        /// <summary>
        /// Requests defects with a fixed trailing 0 and no caller input.
        /// InsertComplaintDetailsIntoTableAsync joins strdefectid values from a product's
        /// NatureOfComplaint list into nature_comp.
        /// </summary>
        public static async Task<List<Defect>> GetAllDefects()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEDefects/0");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<Defect>>(result);
                    else
                        return new List<Defect>();
                }
                else
                    return new List<Defect>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEDefects/0 Service \t" + Ex.StackTrace);
                return new List<Defect>();
            }
        }
        #endregion

        #region GetDEBUList
        /// <summary>
        /// Returns one clsDEGetBUList object, not a list, for a party id; on any failure that
        /// object is new and empty.
        /// </summary>
        public static async Task<clsDEGetBUList> GetBUList(string PartyId)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetDEBUList/" + PartyId);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<clsDEGetBUList>(result);
                    else
                        return new clsDEGetBUList();
                }
                else
                    return new clsDEGetBUList();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetDEBUList Service \t" + Ex.StackTrace);
                return new clsDEGetBUList();
            }
        }
        #endregion

        #region sendsms
        /// <summary>
        /// Posts a JSON body naming the complaint number and returns the service's clsSendSMS
        /// reply. Every field except ref_comp_no is fixed for each call, so the complaint number is
        /// the only input the caller controls.
        /// </summary>
        public static async Task<clsSendSMS> SendConfirmationSMS(string ComplaintNumber)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "sendsms");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                clsDASendSMS objClsDASendSMS = new clsDASendSMS();
                objClsDASendSMS.ref_comp_no = ComplaintNumber;
                objClsDASendSMS.secret_cd = "";
                objClsDASendSMS.status = "1";
                objClsDASendSMS.strvdt = "";
                objClsDASendSMS.send_by = "Dealer";
                // Building StringContent with UTF8 and application/json gives the header
                // application/json; charset=utf-8. InsertComplaintDetailsIntoTableAsync sets its
                // header by parsing instead, which leaves the charset out.
                var content = new StringContent(JsonConvert.SerializeObject(objClsDASendSMS), Encoding.UTF8, "application/json");



                var response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<clsSendSMS>(result);
                    else
                        return new clsSendSMS();
                }
                else
                    return new clsSendSMS();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in sendsms Service \t" + Ex.StackTrace);
                return new clsSendSMS();
            }
        }
        #endregion

        #region uniquepropid_detail
        /// <summary>
        /// Requests a proposal id by POST with null content, which sends no body. Any failure
        /// returns a new PropsalIDResult, so callers need to check its fields before using it as an
        /// id.
        /// </summary>
        public static async Task<PropsalIDResult> GetProposalIdAsync()
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "uniquepropid_detail");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.PostAsync(uri, null);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<PropsalIDResult>(result);
                    else
                        return new PropsalIDResult();
                }
                else
                    return new PropsalIDResult();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in uniquepropid_detail Service \t" + Ex.StackTrace);
                return new PropsalIDResult();
            }
        }
        #endregion

        #region GetCustBCCDID/0
        /// <summary>
        /// Fetches a CustDetails for a branch code from GetCustBCCDID; it is the same model type as
        /// GetCustomerDetails, filled from a different endpoint keyed by branch rather than
        /// customer.
        /// </summary>
        public static async Task<CustDetails> GetBCCDIDForBranchCodeAsync(string BranchCode)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI, string.Empty) + "GetCustBCCDID/" + BranchCode);
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<CustDetails>(result);
                    else
                        return new CustDetails();
                }
                else
                    return new CustDetails();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetCustBCCDID Service \t" + Ex.StackTrace);
                return new CustDetails();
            }
        }
        #endregion

        #region Upload Defective Product Image
        /// <summary>
        /// Sends the photo's bytes as the raw request body to SaveLUMCRMImage under the image base
        /// address, with photo as the last path segment. Success is judged by HTTP status alone and
        /// the reply body is never read. Any exception, including one from a null MediaFile,
        /// returns false.
        /// </summary>
        public static async Task<bool> UploadDefectiveProductImage(string ComplaintNumber, MediaFile FilePath)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURIForImage, string.Empty) + "SaveLUMCRMImage/" + ComplaintNumber + "/photo");
                
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                // StreamContent reads the stream from the MediaFile while the POST is sent. No
                // content type header is set, so the server gets the bytes without a declared
                // media type. The buffer cap limits only the reply, not the upload size.
                var fileContent = new StreamContent(FilePath.GetStream());

                // A non-success status returns false just like an exception, so callers cannot
                // tell a rejected upload from a failed connection.
                var response = await client.PostAsync(uri, fileContent);
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                    return false;

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in SaveLUMCRMImage For Defective Prodcut Service \t" + Ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region Upload Warranty Document Image
        /// <summary>
        /// Same upload as UploadDefectiveProductImage; the final path segment, warranty instead of
        /// photo, is the only difference between the two requests.
        /// </summary>
        public static async Task<bool> UploadWarrantyDocImage(string ComplaintNumber, MediaFile FilePath)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURIForImage, string.Empty) + "SaveLUMCRMImage/" + ComplaintNumber + "/warranty");
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var fileContent = new StreamContent(FilePath.GetStream());

                var response = await client.PostAsync(uri, fileContent);
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                    return false;

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in SaveLUMCRMImage For Warranty Document Service \t" + Ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region AddComplaintDetails
        /// <summary>
        /// Maps a complaint and one product into a clsDADEcomplaintdtl and posts it to
        /// AddComplaintDetails. The caller supplies ProposalId and ComplaintId; this method creates
        /// neither. SelectedSegement, Branch, SiteState, BranchToBeAttended, ProductGroup and
        /// ItemCode are dereferenced without checks, so a null in any of them makes the call return
        /// an empty clsDECompAdd through the catch.
        /// </summary>
        public static async Task<clsDECompAdd> InsertComplaintDetailsIntoTableAsync(Complaint complaint, ProductDetails product, string ProposalId, string ComplaintId)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "/AddComplaintDetails", string.Empty));
                // Only this method lifts the reply buffer cap to Int32.MaxValue, so a large reply
                // here is read in full instead of failing at 256000 bytes.
                var client = new HttpClient { MaxResponseContentBufferSize = Int32.MaxValue };

                clsDADEcomplaintdtl objclsDADEcomplaintdtl = new clsDADEcomplaintdtl();
                objclsDADEcomplaintdtl.prop_no = ProposalId;
                objclsDADEcomplaintdtl.sr_no = "";
                objclsDADEcomplaintdtl.ref_comp_no = ComplaintId;
                objclsDADEcomplaintdtl.bu_cd = complaint.SelectedSegement.strdvsncdebs;
                objclsDADEcomplaintdtl.branch_cd = complaint.Branch.strbrcd;
                // CustomerDetails is read with ?. here and for last_upd_by and created_by, so a
                // complaint without customer details sends null in these three fields rather than
                // failing, whereas the two lines above throw on a null segment or branch.
                objclsDADEcomplaintdtl.cust_cd = complaint.CustomerDetails?.strcustcd;
                objclsDADEcomplaintdtl.cust_type = complaint.ComplaintType;
                objclsDADEcomplaintdtl.cont_person = complaint.ContactPersonName;
                objclsDADEcomplaintdtl.contact_no = complaint.ContactNumber;
                // Optional text fields are turned from null or empty into "" so the JSON carries
                // an empty string; Newtonsoft writes a null property as null by default.
                objclsDADEcomplaintdtl.end_cust_alt_cont_no = String.IsNullOrEmpty(complaint.AlternateContactNumber) ? "" : complaint.AlternateContactNumber;
                objclsDADEcomplaintdtl.alt_cont_nm = String.IsNullOrEmpty(complaint.EndCustomerName) ? "" : complaint.EndCustomerName;
                objclsDADEcomplaintdtl.alt_cont_person_nm = String.IsNullOrEmpty(complaint.EndCustomerPersonName) ? "" : complaint.EndCustomerPersonName;
                objclsDADEcomplaintdtl.alt_cont_no = String.IsNullOrEmpty(complaint.EndCustomerContactNumber) ? "" : complaint.EndCustomerContactNumber;
                objclsDADEcomplaintdtl.comp_loc = "1";
                objclsDADEcomplaintdtl.state = complaint.SiteState.strstate_id;
                // city takes the branch code of BranchToBeAttended, not a city name, while state
                // takes the site state's id.
                objclsDADEcomplaintdtl.city = complaint.BranchToBeAttended.strbrcd;
                objclsDADEcomplaintdtl.site_addr = complaint.SiteAddress;
                objclsDADEcomplaintdtl.site_pin_code = complaint.SitePincode;
                objclsDADEcomplaintdtl.diq_pg_cd = product.ProductGroup.strprdgrpcd;
                objclsDADEcomplaintdtl.item_cd = product.ItemCode.stritemcd;
                // Builds a comma-separated list of defect ids. Example: ids 3 and 7 give "3, 7, ",
                // and the trim below cuts the last two characters to leave "3, 7".
                var nOfCompList = "";
                foreach (var item in product.NatureOfComplaint)
                {
                    nOfCompList += item.strdefectid + ", ";
                }
                // Math.Max keeps the length at zero when no defects were chosen, so an empty list
                // yields "" instead of Substring throwing on a length of -2. A null
                // NatureOfComplaint throws in the loop above and ends in the catch.
                nOfCompList = nOfCompList.Substring(0, Math.Max(0, nOfCompList.Length - 2));
                objclsDADEcomplaintdtl.nature_comp = nOfCompList;
                objclsDADEcomplaintdtl.ncremark = String.IsNullOrEmpty(product.AnyOtherRemark) ? "" : product.AnyOtherRemark;
                objclsDADEcomplaintdtl.ordered_qty = product.PurchasedQuantity;
                objclsDADEcomplaintdtl.def_qty = product.DefectiveQuantity;
                objclsDADEcomplaintdtl.complaint_type = product.ReportedProblem;
                // Only the exact text "Yes" maps to "1"; anything else, including "yes", "No" or
                // null, maps to "4". InsertProductDetailsAsync uses the same mapping for
                // strwarranty.
                objclsDADEcomplaintdtl.warranty = product.Warranty == "Yes" ? "1" : "4";
                // A product without a warranty-years choice sends "" here instead of failing on
                // the null.
                objclsDADEcomplaintdtl.warranty_yrs = product.WarrantyYears != null ? product.WarrantyYears.strWARRANTY_YRS : "";
                objclsDADEcomplaintdtl.last_upd_by = complaint.CustomerDetails?.strcustcd;
                objclsDADEcomplaintdtl.created_by = complaint.CustomerDetails?.strcustcd;
                objclsDADEcomplaintdtl.file_nm = String.IsNullOrEmpty(product.FileNameOfDefectiveProduct) ? "" : product.FileNameOfDefectiveProduct;
                objclsDADEcomplaintdtl.photo_nm = String.IsNullOrEmpty(product.FileNameOfWarrantyDocument) ? "" : product.FileNameOfWarrantyDocument;

                // The content type is set after construction by parsing the media type, so the
                // header is exactly application/json with no charset, while the body is still
                // UTF-8, the StringContent default.
                var content = new StringContent(JsonConvert.SerializeObject(objclsDADEcomplaintdtl));
                content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                var response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<clsDECompAdd>(result);
                    else
                        return new clsDECompAdd();
                }
                else
                    return new clsDECompAdd();
            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in AddComplaintDetails into Intranet Table  Service \t" + Ex.StackTrace);
                return new clsDECompAdd();
            }
        }
        #endregion

        #region InsertCustDtls
        /// <summary>
        /// Builds a CustomerDetails record from a complaint's contact and site fields plus the
        /// logged-in user and posts it to InsertCustDtls, returning the service's list of
        /// WebserviceReuslt entries. ComplaintType decides whose name and number are sent.
        /// </summary>
        public static async Task<List<WebserviceReuslt>> InsertCustomerDetailsAsync(Complaint complaint)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "/InsertCustDtls", string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var customer = new CustomerDetails();
                // The site address is split into fields of at most 255 characters. Example: a
                // 300-character address puts characters 0 to 254 in custAdd1 and the other 45 in
                // custAdd2; for 600 characters custAdd2 takes 255 and the last 90 are not sent. A
                // null SiteAddress throws here and the method returns an empty list.
                if (complaint.SiteAddress.Length > 255)
                {
                    customer.custAdd1 = complaint.SiteAddress.Substring(0, 255);
                    customer.custAdd2 = complaint.SiteAddress.Substring(255, Math.Min(255, complaint.SiteAddress.Length - 255));
                }
                else
                {
                    customer.custAdd1 = complaint.SiteAddress;
                    customer.custAdd2 = "";
                    customer.custAdd3 = "";
                    customer.custAdd4 = "";
                }
                customer.custCity = "";
                customer.custHomeNo = String.IsNullOrEmpty(complaint.AlternateContactNumber) ? "" : complaint.AlternateContactNumber;
                // ComplaintType "2" sends the contact person and number with the logged-in user's
                // email; "3" sends the end customer's name and number with an empty email. Any
                // other value leaves custName, custMobileNo and custEmail unassigned by this
                // method.
                if (complaint.ComplaintType == "2")
                {
                    customer.custName = complaint.ContactPersonName;
                    customer.custMobileNo = complaint.ContactNumber;
                    customer.custEmail = GlobalResources.Current.LoggedInUserDetails.strconteml;
                }
                else if (complaint.ComplaintType == "3")
                {
                    customer.custName = complaint.EndCustomerPersonName;
                    customer.custMobileNo = complaint.EndCustomerContactNumber;
                    customer.custEmail = "";
                }
                // custID is always the logged-in user's strcustno, not the end customer's, and
                // custOfficeNo carries the end customer's number whatever the complaint type.
                customer.custID = GlobalResources.Current.LoggedInUserDetails.strcustno;
                customer.custOfficeNo = String.IsNullOrEmpty(complaint.EndCustomerContactNumber) ? "" : complaint.EndCustomerContactNumber;
                customer.custPincode = complaint.SitePincode;
                customer.custState = complaint.SiteState.strstate_id;
                customer.custType = complaint.ComplaintType;
                customer.strAreaID = "";
                customer.strLat = "";
                customer.strLng = "";
                customer.strcallingno = "";
                customer.strresult = "";

                var content = new StringContent(JsonConvert.SerializeObject(customer), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<WebserviceReuslt>>(result);
                    else
                        return new List<WebserviceReuslt>();
                }
                else
                    return new List<WebserviceReuslt>();
            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in InsertCustDtls Service \t" + Ex.StackTrace);
                return new List<WebserviceReuslt>();
            }
        }
        #endregion

        #region InsertComplaintDtls
        /// <summary>
        /// Posts a minimal ComplaintDetails for a customer id; call type, visit time and dealer
        /// fields are fixed, so only customerId changes between calls and nothing from a Complaint
        /// object is sent.
        /// </summary>
        public static async Task<List<WebserviceReuslt>> InsertComplaintDetailsAsync(string customerId)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "/InsertComplaintDtls", string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var complaint = new ComplaintDetails();
                complaint.strCustId = customerId;
                // The call type here is always the fixed code "12", whereas
                // InsertProductDetailsAsync chooses its code per complaint; both are sent exactly
                // as written.
                complaint.strCallType = "12";
                complaint.strVisitPref = "";
                complaint.strDealerName ="";
                complaint.strDealerNo = "";

                complaint.strVisitHH = "00";
                complaint.strVisitMM = "00";

                var content = new StringContent(JsonConvert.SerializeObject(complaint), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<WebserviceReuslt>>(result);
                    else
                        return new List<WebserviceReuslt>();
                }
                else
                    return new List<WebserviceReuslt>();
            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in InsertComplaintDtls Service \t" + Ex.StackTrace);
                return new List<WebserviceReuslt>();
            }
        }
        #endregion

        #region InsertProductDtls
        /// <summary>
        /// Posts one product line of a complaint to InsertProductDtls. complaintID, counter,
        /// ProposalId and BCCDID are passed through unchanged; none is computed or validated here.
        /// </summary>
        public static async Task<List<WebserviceReuslt>> InsertProductDetailsAsync(Complaint complaint, ProductDetails product, string complaintID, string counter, string ProposalId,string BCCDID)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "/InsertProductDtls", string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var prod = new ProductDtls();
                prod.strCompId = complaintID;
                prod.strBUId = complaint.SelectedSegement.strdvsncdebs;
                prod.strPGId = product.ProductGroup.strprdgrpcd;
                // Two fields come from the same ItemCode: strsegment4 goes to strPTId and
                // stritemcd to strModelID.
                prod.strPTId = product.ItemCode.strsegment4;
                prod.strModelID = product.ItemCode.stritemcd;
                prod.strProb = product.ReportedProblem;
                prod.strRef = "";
                prod.strcounter = counter;
                prod.strHomeService = "0";
                prod.strWorkShopService = "0";
                prod.strDealerService = "1"; //1 for Dealer Service only
                prod.strSource = "Dealer App";
                // The call type is chosen in order: ComplaintType "2" gives "9" whatever the
                // warranty; otherwise a Warranty of exactly "Yes" gives "6", and anything else
                // "4". Example: type "3" with warranty "No" sends "4", while type "2" with "Yes"
                // still sends "9".
                if (complaint.ComplaintType == "2")
                {
                    prod.strCallType = "9";
                }
                else if (product.Warranty == "Yes")
                {
                    prod.strCallType = "6";
                }
                else
                {
                    prod.strCallType = "4";
                }
                prod.strCallInCityOutCity = "1";
                // strLoginID and strUpdBy both come from the logged-in user, so if GlobalResources
                // holds no user details this line throws and the method returns an empty list.
                prod.strLoginID = GlobalResources.Current.LoggedInUserDetails.strcustno; //Party No
                prod.strTempcd = "";
                prod.strprimaryID = "";
                prod.strUpdBy = GlobalResources.Current.LoggedInUserDetails.strcustno; //Party No
                prod.strdefqty = product.DefectiveQuantity;
                prod.strrepairedqty = "";
                prod.strproposalid = ProposalId;
                prod.strdefremark = String.IsNullOrEmpty(product.AnyOtherRemark) ? "" : product.AnyOtherRemark;
                prod.strwarranty = product.Warranty == "Yes" ? "1" : "4";
                prod.strbrcode = complaint.BranchToBeAttended.strbrcd;
                prod.strIP = "1:1:1:1";
                prod.strBccdID = BCCDID;
                prod.strProductSrno = "";
                prod.strAreaID = "";

                var content = new StringContent(JsonConvert.SerializeObject(prod), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<WebserviceReuslt>>(result);
                    else
                        return new List<WebserviceReuslt>();
                }
                else
                    return new List<WebserviceReuslt>();
            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in InsertProductDtls Service \t" + Ex.StackTrace);
                return new List<WebserviceReuslt>();
            }
        }
        #endregion

        #region InsertExcetpionDetails
        /// <summary>
        /// Reports an error text to the addlumappexception endpoint with the logged-in user's
        /// strcustno and returns whether the service accepted it. Every other method's catch calls
        /// it, so it must not throw: its own catch returns false without reporting again, which
        /// also keeps a failing report from recursing into itself.
        /// </summary>
        public static async Task<bool> InsertExcetpionDetails(String ErrorMsg)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "/addlumappexception", string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                clsDALumExcp objclsDALumExcp = new clsDALumExcp();
                // If GlobalResources holds no user details, this dereference throws and the report
                // is dropped with false, so failures before login go unrecorded.
                objclsDALumExcp.party_number = GlobalResources.Current.LoggedInUserDetails.strcustno;
                objclsDALumExcp.message = ErrorMsg;

                var content = new StringContent(JsonConvert.SerializeObject(objclsDALumExcp), Encoding.UTF8, "application/json");

                var response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    // True means only a success status with a body other than the text null; the
                    // body's content is not examined further.
                    if (result != "null")
                        return true;
                    else
                        return false;
                }
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region GetAllComplaintsForCustomer
        /// <summary>
        /// Queries the search report with four values at fixed positions among ten path segments,
        /// the unused positions carrying the literal text NULL. Example: id C1, date D, status S
        /// and user U give GetSearchReportD/C1/NULL/D/NULL/NULL/NULL/NULL/NULL/S/U. The values are
        /// not escaped, so each must be free of '/' or it shifts every later segment.
        /// </summary>
        public static async Task<List<clsSearchReportD>> GetAllComplaintsForCustomer(string ComplaintId, string ComplaintDate, string status, string userID)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "GetSearchReportD/" + ComplaintId + "/NULL/" + ComplaintDate + "/NULL/NULL/NULL/NULL/NULL/" + status + "/" + userID, string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<clsSearchReportD>>(result);
                    else
                        return new List<clsSearchReportD>();
                }
                else
                    return new List<clsSearchReportD>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetSearchReportD Service \t" + Ex.StackTrace);
                return new List<clsSearchReportD>();
            }
        }
        #endregion

        #region GetAllDetailsForCompliantId
        /// <summary>
        /// Fetches the report record for one complaint id as a single clsSearchReportD;
        /// GetAllRemaninigDetailsForCompliantId asks the _rem endpoint for a list of the same type
        /// with the same id.
        /// </summary>
        public static async Task<clsSearchReportD> GetAllDetailsForCompliantId(string ComplaintId)
        {
            try
            {
                // Here the whole URL, id included, goes through string.Format, so an id containing
                // a brace is read as a format item and can throw FormatException, which the catch
                // turns into an empty record.
                var uri = new Uri(string.Format(WebServiceURI + "GetdrilldownsearchreportD/" + ComplaintId, string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<clsSearchReportD>(result);
                    else
                        return new clsSearchReportD();
                }
                else
                    return new clsSearchReportD();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetdrilldownsearchreportD Service \t" + Ex.StackTrace);
                return new clsSearchReportD();
            }
        }
        #endregion

        #region GetAllRemaninigDetailsForCompliantId
        /// <summary>
        /// List counterpart of GetAllDetailsForCompliantId, calling GetdrilldownsearchreportD_rem
        /// with the same unescaped id; a null body, failed status or exception gives an empty list
        /// rather than null.
        /// </summary>
        public static async Task<List<clsSearchReportD>> GetAllRemaninigDetailsForCompliantId(string ComplaintId)
        {
            try
            {
                var uri = new Uri(string.Format(WebServiceURI + "GetdrilldownsearchreportD_rem/" + ComplaintId, string.Empty));
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };

                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    String result = await response.Content.ReadAsStringAsync();
                    if (result != "null")
                        return JsonConvert.DeserializeObject<List<clsSearchReportD>>(result);
                    else
                        return new List<clsSearchReportD>();
                }
                else
                    return new List<clsSearchReportD>();

            }
            catch (Exception Ex)
            {
                await InsertExcetpionDetails("Exception in GetdrilldownsearchreportD_rem Service \t" + Ex.StackTrace);
                return new List<clsSearchReportD>();
            }
        }
        #endregion

    }
}
