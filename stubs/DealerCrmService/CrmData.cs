// Part of the dealer CRM stand-in: its data, read from crmdata.json, and the answer to each call.
// Complaints, customers, photos, SMS and exceptions that the app posts are kept in memory.
using System.Globalization;
using System.Net;
using System.Text.Json.Nodes;

namespace DealerCrmService;

public class CrmData
{
    const string DateFormat = "dd-MMM-yyyy";

    static readonly string[] ReportFields =
    {
        "complaint_code", "cust_nm", "bccd_id", "bccd_nm", "address", "problem", "pg_nm", "itm_nm",
        "defective_qty", "active_date", "status", "mobile_no", "pin_code"
    };

    /// <summary>The search's status codes and the statuses they stand for.</summary>
    static readonly Dictionary<string, string> Statuses = new() { ["2.0.1"] = "Pending", ["0"] = "Closed" };

    readonly JsonObject data;
    readonly object gate = new();
    readonly Dictionary<string, JsonObject> customers = new();
    readonly Dictionary<string, JsonObject> complaintHeaders = new();
    int lastNumber;

    public CrmData(string dataFile)
    {
        data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
    }

    /// <summary>Each call received, as "METHOD path".</summary>
    public List<string> Requests { get; } = new();

    public List<JsonObject> SmsSent { get; } = new();

    public List<JsonObject> Exceptions { get; } = new();

    /// <summary>Uploaded photos by "complaint number/photo" or "complaint number/warranty".</summary>
    public Dictionary<string, byte[]> Images { get; } = new();

    public IEnumerable<JsonObject> Complaints => Array("complaints").Select(c => c.AsObject());

    public static string Text(JsonNode node, string field) => node?[field]?.GetValue<string>();

    public void Log(string request)
    {
        lock (gate)
            Requests.Add(request);
    }

    public JsonObject Login(string id, string password)
    {
        var dealer = Array("dealers").FirstOrDefault(d => Text(d, "id") == id);
        if (dealer == null || Text(dealer, "password") != password)
            return new JsonObject { ["strerrmsg"] = "Invalid User ID or Password", ["strerrmsg2"] = "1" };
        var login = Pick(dealer, "strcustno", "strcustname", "strcontnm", "strcontmob", "strconteml");
        login["strerrmsg"] = "0";
        login["strerrmsg2"] = "0";
        return login;
    }

    public JsonObject BusinessUnits(string custNo)
    {
        var units = UnitsOf(custNo);
        return new JsonObject
        {
            ["strdvsncd"] = string.Join(",", units),
            ["strlinknm"] = string.Join(",", units.Select(UnitName))
        };
    }

    public JsonObject Customer(string custNo, string unit)
    {
        var dealer = Dealer(custNo);
        return UnitsOf(custNo).Contains(unit)
            ? new JsonObject { ["strcustcd"] = Text(dealer, "strcustno"), ["strcustnm"] = Text(dealer, "strcustname") }
            : new JsonObject();
    }

    public JsonObject ServiceCentre(string branchCode)
    {
        var branch = Array("branches").FirstOrDefault(b => Text(b, "strbrcd") == branchCode);
        return branch == null ? new JsonObject() : new JsonObject { ["strcustcd"] = Text(branch, "bccd_id"), ["strcustnm"] = Text(branch, "bccd_nm") };
    }

    public JsonArray List(string name) => new(Array(name).Select(x => x.DeepClone()).ToArray());

    public JsonArray Pincodes() => new(Array("branches").SelectMany(b => b["pincodes"].AsArray())
        .Select(p => (JsonNode)new JsonObject { ["strpincode"] = (string)p }).ToArray());

    public JsonArray Branches(Func<JsonNode, bool> filter) => ListOf(Array("branches").Where(filter), "strbrcd", "strstate", "strstate_id", "strbrnm");

    public JsonArray DealerBranches(string custNo, string unit)
    {
        var codes = Dealer(custNo)?["branches"]?[unit]?.AsArray().Select(c => (string)c).ToList() ?? new List<string>();
        return ListOf(Array("branches").Where(b => codes.Contains(Text(b, "strbrcd"))), "strbrcd", "strbrcdebs", "strbrnm");
    }

    public JsonArray ProductGroups(string unit) => ListOf(Array("productGroups").Where(g => Text(g, "unit") == unit), "strprdgrpcd", "strprdgrpnm");

    /// <summary>Mode 4 with group "0" lists every item of the unit; mode 1 the items of the group.</summary>
    public JsonArray Items(string mode, string unit, string group)
    {
        var items = Array("items").Where(i => Text(i, "unit") == unit && ((mode == "4" && group == "0") || Text(i, "group") == group));
        return ListOf(items, "stritemcd", "stritemnm", "strsegment4");
    }

    public JsonObject NewProposal() => new()
    {
        ["strerrmsg"] = "",
        ["strflag"] = "1",
        ["strpropno"] = "PR" + NextNumber(),
        ["strsrno"] = "1"
    };

    public JsonArray InsertCustomer(JsonObject customer)
    {
        string id = "CU" + NextNumber();
        lock (gate)
            customers[id] = customer;
        return new JsonArray(new JsonObject { ["strcustId"] = id });
    }

    public JsonArray InsertComplaint(JsonObject complaint)
    {
        string customerId = Text(complaint, "strCustId") ?? "";
        lock (gate)
        {
            if (!customers.ContainsKey(customerId))
                return new JsonArray();
            string id = "CP" + NextNumber();
            complaintHeaders[id] = complaint;
            return new JsonArray(new JsonObject { ["strcomplaintId"] = id });
        }
    }

    /// <summary>Registers one product of a complaint as a complaint of its own, pending from today.</summary>
    public JsonArray InsertProduct(JsonObject product)
    {
        lock (gate)
        {
            if (!complaintHeaders.TryGetValue(Text(product, "strCompId") ?? "", out var header))
                return new JsonArray();
            var customer = customers[Text(header, "strCustId")];
            string unit = Text(product, "strBUId");
            string today = DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture);
            string code = "LC" + (100000 + Array("complaints").Count + 1);
            Array("complaints").Add(new JsonObject
            {
                ["complaint_code"] = code,
                ["dealer"] = Text(product, "strLoginID"),
                ["unit"] = unit,
                ["status"] = "Pending",
                ["active_date"] = today,
                ["cust_nm"] = Text(customer, "custName"),
                ["mobile_no"] = Text(customer, "custMobileNo"),
                ["address"] = (Text(customer, "custAdd1") + " " + Text(customer, "custAdd2")).Trim(),
                ["pin_code"] = Text(customer, "custPincode"),
                ["bccd_id"] = Text(product, "strBccdID"),
                ["bccd_nm"] = Text(Array("branches").FirstOrDefault(b => Text(b, "bccd_id") == Text(product, "strBccdID")), "bccd_nm"),
                ["problem"] = Text(product, "strProb"),
                ["pg_nm"] = Text(Array("productGroups").FirstOrDefault(g => Text(g, "unit") == unit && Text(g, "strprdgrpcd") == Text(product, "strPGId")), "strprdgrpnm"),
                ["itm_nm"] = Text(Array("items").FirstOrDefault(i => Text(i, "unit") == unit && Text(i, "stritemcd") == Text(product, "strModelID")), "stritemnm"),
                ["defective_qty"] = Text(product, "strdefqty"),
                ["product"] = product,
                ["history"] = new JsonArray(new JsonObject { ["history_remark"] = "Complaint registered through Dealer App", ["update_date"] = today })
            });
            return new JsonArray(new JsonObject { ["strresult"] = code });
        }
    }

    public JsonObject AddComplaintDetails(JsonObject details)
    {
        lock (gate)
        {
            var complaint = Find(Text(details, "ref_comp_no"));
            if (complaint == null)
                return new JsonObject { ["strflag"] = "0", ["strerrmsg"] = "Complaint not found" };
            complaint["details"] = details;
            return new JsonObject { ["strflag"] = "1", ["strerrmsg"] = "" };
        }
    }

    public bool SaveImage(string code, string kind, byte[] bytes)
    {
        lock (gate)
        {
            if (Find(code) == null || (kind != "photo" && kind != "warranty"))
                return false;
            Images[code + "/" + kind] = bytes;
            return true;
        }
    }

    public JsonObject SendSms(JsonObject sms)
    {
        lock (gate)
            SmsSent.Add(sms);
        return new JsonObject { ["strtext"] = "SMS sent for complaint " + Text(sms, "ref_comp_no") };
    }

    public bool RecordException(JsonObject exception)
    {
        lock (gate)
            Exceptions.Add(exception);
        return true;
    }

    /// <summary>The dealer's complaints; "NULL" leaves a filter out.</summary>
    public JsonArray Search(string code, string date, string status, string custNo)
    {
        lock (gate)
        {
            var found = Complaints.Where(c => Text(c, "dealer") == custNo
                && (code == "NULL" || Text(c, "complaint_code") == code)
                && (date == "NULL" || SameDate(Text(c, "active_date"), date))
                && (status == "NULL" || (Statuses.TryGetValue(status, out var name) && Text(c, "status") == name)));
            return ListOf(found, ReportFields);
        }
    }

    public JsonObject Complaint(string code)
    {
        lock (gate)
        {
            var complaint = Find(code);
            return complaint == null ? new JsonObject() : Pick(complaint, ReportFields);
        }
    }

    public JsonArray History(string code)
    {
        lock (gate)
            return (JsonArray)Find(code)?["history"]?.DeepClone() ?? new JsonArray();
    }

    /// <summary>The unit's web dashboard for the dealer; null when the dealer lacks the unit.</summary>
    public string Dashboard(string unit, string custNo)
    {
        if (!UnitsOf(custNo).Contains(unit))
            return null;
        lock (gate)
        {
            var complaints = Complaints.Where(c => Text(c, "dealer") == custNo && Text(c, "unit") == unit).ToList();
            string Count(string status) => complaints.Count(c => Text(c, "status") == status).ToString();
            return $"<html><head><title>{WebUtility.HtmlEncode(UnitName(unit))}</title></head><body>"
                + $"<h1>{WebUtility.HtmlEncode(UnitName(unit))}</h1>"
                + $"<p>Dealer: {WebUtility.HtmlEncode(Text(Dealer(custNo), "strcustname"))} ({WebUtility.HtmlEncode(custNo)})</p>"
                + $"<p>Pending complaints: {Count("Pending")}</p><p>Closed complaints: {Count("Closed")}</p></body></html>";
        }
    }

    JsonArray Array(string name) => data[name].AsArray();

    JsonNode Dealer(string custNo) => Array("dealers").FirstOrDefault(d => Text(d, "strcustno") == custNo);

    List<string> UnitsOf(string custNo) => Dealer(custNo)?["units"].AsArray().Select(u => (string)u).ToList() ?? new List<string>();

    string UnitName(string code) => Text(Array("units").FirstOrDefault(u => Text(u, "code") == code), "name");

    JsonObject Find(string code) => Complaints.FirstOrDefault(c => Text(c, "complaint_code") == code);

    int NextNumber() => Interlocked.Increment(ref lastNumber);

    static bool SameDate(string first, string second)
    {
        return DateTime.TryParseExact(first, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var a)
            && DateTime.TryParseExact(second, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var b)
            && a == b;
    }

    static JsonObject Pick(JsonNode node, params string[] fields)
    {
        var picked = new JsonObject();
        foreach (var field in fields)
            picked[field] = node[field]?.DeepClone();
        return picked;
    }

    static JsonArray ListOf(IEnumerable<JsonNode> nodes, params string[] fields) => new(nodes.Select(n => (JsonNode)Pick(n, fields)).ToArray());
}
