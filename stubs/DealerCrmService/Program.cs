// Stand-in for the maker's dealer CRM service (CRMDealer/BCCDService_New.svc), its image service
// (TravelServices/TravelService.svc) and the units' web dashboards. It answers each call that the
// app's WebService makes, computed from crmdata.json beside it and from what the app posts; what
// is posted is kept in memory until the service stops.
// Start: dotnet run --project stubs/DealerCrmService -- --urls http://127.0.0.1:5080
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace DealerCrmService;

public static class DealerCrm
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// The service, bound to the address that --urls gives; its CrmData is among its services.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var crm = new CrmData(Path.Combine(AppContext.BaseDirectory, "crmdata.json"));
        builder.Services.AddSingleton(crm);
        var app = builder.Build();

        // The app joins some paths with a second slash; they mean the same call.
        app.Use(async (context, next) =>
        {
            context.Request.Path = new PathString(Regex.Replace(context.Request.Path.Value ?? "", "/{2,}", "/"));
            crm.Log(context.Request.Method + " " + context.Request.Path);
            await next();
        });
        app.UseRouting();

        var api = app.MapGroup("/CRMDealer/BCCDService_New.svc");
        api.MapGet("/GetDealerExtranetAuth/{id}/{password}", (string id, string password) => crm.Login(id, password));
        api.MapGet("/GetDEBUList/{custNo}", (string custNo) => crm.BusinessUnits(custNo));
        api.MapGet("/GetDECustomer/{custNo}/{unit}", (string custNo, string unit) => crm.Customer(custNo, unit));
        api.MapGet("/GetCustBCCDID/{branchCode}", (string branchCode) => crm.ServiceCentre(branchCode));
        api.MapGet("/GetCompLoc", () => crm.List("complaintLocations"));
        api.MapGet("/GetWarrantyYears", () => crm.List("warrantyYears"));
        api.MapGet("/GetSegment", () => crm.List("segments"));
        api.MapGet("/GetDEDefects/0", () => crm.List("defects"));
        api.MapGet("/GetDEPinCode", () => crm.Pincodes());
        api.MapGet("/GetDEState", () => crm.Branches(b => true));
        api.MapGet("/GetDEBranch/{stateId}", (string stateId) => crm.Branches(b => CrmData.Text(b, "strstate_id") == stateId));
        api.MapGet("/GetDEStateBranch/{pincode}", (string pincode) => crm.Branches(b => b["pincodes"].AsArray().Any(p => (string)p == pincode)));
        api.MapGet("/GetDECustBranch/{custNo}/{unit}", (string custNo, string unit) => crm.DealerBranches(custNo, unit));
        api.MapGet("/GetDEProdGrp/{unit}", (string unit) => crm.ProductGroups(unit));
        api.MapGet("/GetDEItem/{mode}/{unit}/{group}/0", (string mode, string unit, string group) => crm.Items(mode, unit, group));
        api.MapPost("/uniquepropid_detail", () => crm.NewProposal());
        api.MapPost("/InsertCustDtls", async (HttpRequest request) => crm.InsertCustomer(await ReadJson(request)));
        api.MapPost("/InsertComplaintDtls", async (HttpRequest request) => crm.InsertComplaint(await ReadJson(request)));
        api.MapPost("/InsertProductDtls", async (HttpRequest request) => crm.InsertProduct(await ReadJson(request)));
        api.MapPost("/AddComplaintDetails", async (HttpRequest request) => crm.AddComplaintDetails(await ReadJson(request)));
        api.MapPost("/sendsms", async (HttpRequest request) => crm.SendSms(await ReadJson(request)));
        api.MapPost("/addlumappexception", async (HttpRequest request) => crm.RecordException(await ReadJson(request)));
        api.MapGet("/GetSearchReportD/{code}/{a}/{date}/{b}/{c}/{d}/{e}/{f}/{status}/{custNo}",
            (string code, string date, string status, string custNo) => crm.Search(code, date, status, custNo));
        api.MapGet("/GetdrilldownsearchreportD/{code}", (string code) => crm.Complaint(code));
        api.MapGet("/GetdrilldownsearchreportD_rem/{code}", (string code) => crm.History(code));

        app.MapPost("/TravelServices/TravelService.svc/SaveLUMCRMImage/{code}/{kind}", async (string code, string kind, HttpRequest request) =>
        {
            var bytes = new MemoryStream();
            await request.Body.CopyToAsync(bytes);
            return crm.SaveImage(code, kind, bytes.ToArray()) ? Results.Ok(true) : Results.NotFound();
        });
        app.MapGet("/DealerDashboard/{unit}/{custNo}", (string unit, string custNo) =>
        {
            string page = crm.Dashboard(unit, custNo);
            return page == null ? Results.NotFound() : Results.Content(page, "text/html");
        });
        return app;
    }

    static async Task<JsonObject> ReadJson(HttpRequest request)
    {
        string body = await new StreamReader(request.Body).ReadToEndAsync();
        return string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body).AsObject();
    }
}
