// Stand-in for the carrier's account servers (app, payment and TDCS APIs): the accounts' state, kept in memory over seed.json.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace ZalvaTo.Stubs.Api;

/// <summary>
/// Holds every account, payment, order, plan change and verification code only in process memory,
/// filled from the seed file at startup, so all changes are lost when the process ends, unlike the
/// real account servers, which keep that state across restarts.
/// </summary>
public record Ch(string chargeId, string chargeTypeId, string chargeType, decimal chargeAmount, int sortOrder)
{
    public decimal totalChargeAmount => chargeAmount;
}

public class Store
{
    public static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web) { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
    public static readonly DateTime Month0 = new(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1, 5, 0, 0, DateTimeKind.Utc); // midnight Eastern, as the app shows dates
    static readonly Random Rng = new();
    public readonly JsonObject Seed;
    public string Base;
    public readonly Dictionary<string, JsonObject> Sessions = new();
    readonly Dictionary<string, Code> codes = new();
    class Code { public string Value; public int Tries, Sends; }

    public Store(string path, string baseUrl)
    {
        Base = baseUrl.TrimEnd('/') + "/";
        // "@k+d[Thh:mm]" in the seed is day d of the bill cycle k months back (cycle 0 is the current month).
        var text = Regex.Replace(File.ReadAllText(path), "\"@(\\d+)\\+(\\d+)(?:T(\\d\\d):(\\d\\d))?\"", m => "\"" + Iso(CycleStart(int.Parse(m.Groups[1].Value))
            .AddDays(int.Parse(m.Groups[2].Value)).AddHours(m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0).AddMinutes(m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0)) + "\"");
        Seed = JsonNode.Parse(text).AsObject();
        var cols = Seed["usageColumns"].AsArray().Select(c => c.ToString()).ToList();
        foreach (var a in Accounts)
        {
            a["usage"] = new JsonArray(Arr(a, "usage").Select(r => (JsonNode)new JsonObject(cols.Select((c, i) => KeyValuePair.Create(c, r[i]?.DeepClone())))).ToArray());
            foreach (var st in Statements(a).Where(x => S(x, "statementStatus") != "ESTIMATED"))
            {
                Fill(a, st);
                var paid = S(st, "statementStatus") == "PAID";
                st["amountDue"] = paid ? 0 : D(st, "statementTotal");
                st["payments"] = new JsonArray();
                if (paid) Arr(st, "payments").Add(Payment(D(st, "statementTotal"), Date(st, "debitDate"), DefaultMop(a), "AUTOPAY", Conf()));
            }
        }
    }

    // Undoes the processor script stand-in (stubs/PaymentScript) with the key of /mobile/digital-payment/v1/key; null for another key.
    public string DecryptCard(string encrypted, string keyId, string keyPhase)
    {
        var k = Seed["pciKey"]; var key = S(k, "pieK");
        if (encrypted == null || keyId != S(k, "pieKeyId") || keyPhase != S(k, "piePhase") || !encrypted.All(char.IsDigit)) return null;
        int from = encrypted.Length >= 12 ? (int)D(k, "pieL") : 0, to = encrypted.Length >= 12 ? encrypted.Length - (int)D(k, "pieE") : encrypted.Length;
        long h = int.TryParse(keyPhase, out var ph) ? ph : 0; var o = encrypted.ToCharArray();
        for (var i = 0; i < o.Length; i++)
        {
            h = (h * 31 + key[i % key.Length] + i) % 1000003;
            if (i >= from && i < to) o[i] = (char)('0' + (o[i] - '0' + 10 - h % 10) % 10);
        }
        return new string(o);
    }

    static bool Luhn(string pan) => pan.Length >= 12 && pan.Reverse().Select((c, i) => i % 2 == 1 ? ((c - '0') * 2 - 1) % 9 + 1 : c - '0').Sum() % 10 == 0;

    #region helpers
    public IEnumerable<JsonObject> Accounts => Seed["accounts"].AsArray().Select(x => x.AsObject());
    public static JsonArray Arr(JsonObject o, string k) => o[k] as JsonArray ?? (JsonArray)(o[k] = new JsonArray());
    public static JsonObject Obj(JsonObject o, string k) => o[k] as JsonObject ?? (JsonObject)(o[k] = new JsonObject());
    public static string S(JsonNode n, string k) => n?[k] is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : null;
    public static decimal D(JsonNode n, string k) => n?[k] is JsonValue v && decimal.TryParse(v.ToJsonString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
    public static bool B(JsonNode n, string k) => n?[k] is JsonValue v && v.ToJsonString() == "true";
    public static string Iso(DateTime d) => d.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
    static DateTime Date(JsonNode n, string k) => DateTime.Parse(S(n, k), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
    public static DateTime CycleStart(int k) => Month0.AddMonths(-k);
    public static DateTime CycleEnd(int k) => Month0.AddMonths(1 - k).AddDays(-1);
    public static JsonNode N(object o) => JsonSerializer.SerializeToNode(o, Web);
    static decimal R(decimal d) => Math.Round(d, 2);
    static string Conf() => "C" + Rng.Next(10000000, 99999999);
    static (int, object) Ok() => (200, new { });
    static (int, object) Fail(int code, string message) => (code, new { message });
    static bool IsText(string t) => t is "SMS" or "MMS" or "SMS_MMS";
    static IEnumerable<JsonObject> List(JsonNode n) => (n as JsonArray ?? new JsonArray()).Select(x => x.AsObject());
    public static IEnumerable<JsonObject> Lines(JsonObject a) => List(a["lines"]);
    public static JsonObject Line(JsonObject a, string id) => Lines(a).FirstOrDefault(l => S(l, "lineId") == id);
    public static IEnumerable<JsonObject> Statements(JsonObject a) => List(a["statements"]);
    public static JsonObject Order(JsonObject a, string no) => List(a["orders"]).FirstOrDefault(o => S(o, "orderNumber") == no);
    JsonObject Plan(string id) => List(Seed["plans"]).FirstOrDefault(p => S(p, "planId") == id);
    IEnumerable<JsonObject> Available(JsonObject l) => List(Seed["plans"]).Where(p => S(p, "deviceType") == S(l, "deviceType") && S(p, "planId") != S(l, "planId"));
    static JsonObject DefaultMop(JsonObject a) => List(a["mops"]).FirstOrDefault(m => B(m, "defaultMop"));
    static DateTime Exp(string mmYyyy) => DateTime.TryParseExact(mmYyyy, "MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var d) ? d.AddMonths(1) : DateTime.MinValue;
    JsonObject Insurance(JsonNode dev) => List(Seed["insurancePlans"]).FirstOrDefault(p => dev?["insurancePlanId"] != null && S(p, "planId") == S(dev, "insurancePlanId") && S(p, "deviceOS") == S(dev, "deviceOS"));
    JsonObject Country(string name) => List(Seed["countries"]).FirstOrDefault(c => S(c, "countryName") == name);
    string Tracking(JsonObject o) => o == null ? null : Base + "web/track-" + S(o, "trackingNumber");
    static string Delivery(JsonObject o) => List(o?["shippingDetails"]?["shippingEvents"]).Where(e => S(e, "type") == "DELIVERED").Select(e => S(e, "timeStamp")).FirstOrDefault();
    static JsonNode Payment(decimal amount, DateTime when, JsonObject mop, string channel, string conf) => N(new { amount, date = Iso(when),
        paymentType = S(mop, "paymentType") ?? "CreditCard", cardType = S(mop, "cardType"), number = S(mop, "number"), confirmationNumber = conf, paymentChannel = channel });
    static void Merge(JsonObject into, object from)
    {
        var o = N(from).AsObject();
        foreach (var k in o.Select(p => p.Key).ToList()) { var v = o[k]; o.Remove(k); into[k] = v; }
    }
    #endregion

    #region usage and charges
    IEnumerable<JsonObject> Usage(JsonObject a, string lineId, int k) => List(a["usage"]).Where(u => S(u, "lineId") == lineId
        && Date(u, "activityTimestamp") >= CycleStart(k) && Date(u, "activityTimestamp") < CycleStart(k - 1));
    static (int min, int msg, decimal gb) Totals(IEnumerable<JsonObject> us) => ((int)us.Where(u => S(u, "activityType") == "Voice").Sum(u => D(u, "activityLength")),
        us.Count(u => IsText(S(u, "activityType"))), R(us.Where(u => S(u, "activityType") == "Data").Sum(u => D(u, "activityLength")) / 1024));
    static object TotalsJson(IEnumerable<JsonObject> us) { var t = Totals(us); return new { callsTotal = us.Count(u => S(u, "activityType") == "Voice"), messagesTotal = t.msg, dataTotal = t.gb }; }
    decimal Rate(JsonObject u)
    {
        var c = Country(S(u, "toCountry")); var t = S(u, "activityType");
        return S(u, "planType") switch { "ILD" => t == "Voice" ? D(c, "ildMinutes") : 0, "IROAM" => D(c, t == "Voice" ? "roamingMinutes" : t == "Data" ? "roamingData" : "roamingMessages"), _ => 0 };
    }
    decimal Cost(JsonObject u) => R(Rate(u) * (IsText(S(u, "activityType")) ? 1 : D(u, "activityLength")));
    decimal PlanCharge(JsonObject a, JsonObject l, int k)
    {
        var p = Plan(S(l, "planId"));
        return S(p, "planGroup") == "BTG" ? D(p, "pricePerData") * Math.Max(1, Math.Ceiling(Totals(Usage(a, S(l, "lineId"), k)).gb)) : D(p, "planCost");
    }
    List<Ch> Charges(JsonObject a, JsonObject l, int k, List<JsonObject> us)
    {
        var p = Plan(S(l, "planId")); var dev = l["device"]; var ins = Insurance(dev);
        var list = new List<Ch> { new(S(p, "planId"), S(p, "planGroup"), S(p, "planName"), PlanCharge(a, l, k), 1) };
        if (D(dev, "monthlyDevicePayment") > 0) list.Add(new("DEVFIN", "DEVICE", $"{S(dev, "brand")} {S(dev, "model")}", D(dev, "monthlyDevicePayment"), 2));
        if (ins != null) list.Add(new(S(ins, "planId"), "INSURANCE", S(ins, "planName"), D(ins, "planCost"), 3));
        foreach (var (pt, id, type, desc) in new[] { ("ILD", "ILDOVG", "ILD", "International calling"), ("IROAM", "IROAMVOICEOVG", "ROAMING", "International roaming") })
        {
            var c = us.Where(u => S(u, "planType") == pt).Sum(Cost);
            if (c > 0) list.Add(new(id, type, desc, c, list.Count + 1));
        }
        return list;
    }
    #endregion

    #region statements and balance
    void Fill(JsonObject a, JsonObject st)
    {
        int k = (int)D(st, "cycle"); decimal sum = 0;
        var lines = Lines(a).Where(l => S(l, "lineStatus") == "ACTIVE").ToList();
        var details = new List<object>(); var usageCharges = new List<Ch>();
        foreach (var l in lines)
        {
            var us = Usage(a, S(l, "lineId"), k).ToList(); var ch = Charges(a, l, k, us);
            sum += ch.Sum(c => c.chargeAmount);
            usageCharges.AddRange(ch.Where(c => c.chargeTypeId is "ILD" or "ROAMING"));
            details.Add(new { lineName = S(l, "lineName"), lineNumber = S(l, "lineNumber"), lineId = S(l, "lineId"), deviceType = S(l, "deviceType"), planId = S(l, "planId"),
                monthlyCharges = ch, usageTotals = TotalsJson(us), pairedDevices = Paired(a, l), serviceUsageTotals = new { domestic = TotalsJson(us.Where(u => S(u, "planType") == "DOMESTIC")),
                    ild = TotalsJson(us.Where(u => S(u, "planType") == "ILD")), roaming = TotalsJson(us.Where(u => S(u, "planType") == "IROAM")) } });
        }
        decimal fee = R(0.75m * lines.Count), tax = R(sum * 0.07m);
        var taxes = new[] { new { chargeAmount = fee, sortOrder = 1, chargeDescription = "Regulatory recovery fee", chargeDetails = $"{lines.Count} lines", chargeType = "FEE" },
            new { chargeAmount = tax, sortOrder = 2, chargeDescription = "Sales tax", chargeDetails = "7%", chargeType = "TAX" } };
        Merge(st, new { statementTotal = R(sum + fee + tax), totalFees = fee + tax, debitDate = Iso(CycleStart(k - 1).AddDays(20)), servicePeriodFrom = Iso(CycleStart(k)),
            servicePeriodThru = Iso(CycleEnd(k)), lineDetails = details, taxesAndFees = taxes, allInTaxesAndFees = taxes, serviceUsageCharges = usageCharges, standaloneUser = false,
            primaryAccountNumber = S(a["profile"], "accountNumber"), mobileAccountNumber = S(a["profile"], "mobileAccountNumber"), totalDataIncluded = 0, statementVersion = 2,
            credits = new object[0], aggregation = new object[0], accountSecurityCode = "1234" });
    }

    JsonObject Estimated(JsonObject a)
    {
        var st = Statements(a).FirstOrDefault(x => S(x, "statementStatus") == "ESTIMATED");
        if (st != null) { Fill(a, st); st["amountDue"] = D(st, "statementTotal"); Arr(st, "payments"); }
        return st;
    }

    public JsonObject Statement(JsonObject a, JsonObject st)
    {
        if (S(st, "statementStatus") == "ESTIMATED") Estimated(a);
        var o = st.DeepClone().AsObject(); var mop = DefaultMop(a);
        o["daysRemaining"] = Math.Max(0, (Date(st, "debitDate") - DateTime.UtcNow).Days);
        if (mop != null) o["autoPayCard"] = N(new { expiringSoon = Exp(S(mop, "expirationDate")) < DateTime.UtcNow.AddDays(60), type = S(mop, "cardType"),
            expirationDate = S(mop, "expirationDate"), number = S(mop, "number"), paymentAuthorizationNumber = List(st["payments"]).Select(p => S(p, "confirmationNumber")).FirstOrDefault() });
        return o;
    }

    public object Balance(JsonObject a)
    {
        var sts = Statements(a).ToList();
        decimal Due(string s) => sts.Where(x => S(x, "statementStatus") == s).Sum(x => D(x, "amountDue"));
        decimal past = Due("OVERDUE"), cur = Due("OPENED");
        var over = sts.Where(x => S(x, "statementStatus") == "OVERDUE").OrderBy(x => D(x, "cycle")).Skip(1).Sum(x => D(x, "amountDue"));
        return new { totalBalance = past + cur, pastdue = past, overdue = over, estimate = D(Estimated(a), "statementTotal"), current = cur, unpaid = past + cur };
    }

    object Overview(JsonObject st)
    {
        int k = (int)D(st, "cycle");
        return new { date = S(st, "statementStatus") == "PAID" ? S(List(st["payments"]).FirstOrDefault(), "date") ?? S(st, "debitDate") : S(st, "debitDate"), balance = S(st, "statementStatus") == "PAID" ? D(st, "statementTotal") : D(st, "amountDue"), cycleOffset = k, statementId = S(st, "statementId"),
            description = $"Service {CycleStart(k):MMM d} - {CycleEnd(k):MMM d}", title = CycleStart(k).ToString("MMMM yyyy", CultureInfo.InvariantCulture), type = "MRC" };
    }

    public object StatementList(JsonObject a)
    {
        var sts = Statements(a).Where(x => S(x, "statementStatus") != "ESTIMATED").OrderBy(x => D(x, "cycle")).ToList();
        IEnumerable<object> By(string s) => sts.Where(x => S(x, "statementStatus") == s).Select(Overview);
        var upgrades = List(a["planUpgrades"]).Reverse().Select(u => (object)new { date = S(u, "createdDate"), balance = R(D(u, "amountPreTax") * 1.07m), cycleOffset = 0,
            description = S(u, "message"), statementId = S(u, "transactionId"), title = "Plan upgrade", type = "PLAN_UPGRADE" });
        return new { pastDueStatementOverviews = By("OVERDUE"), scheduledStatementOverviews = By("OPENED"), paidStatementOverviews = upgrades.Concat(By("PAID")), statementOverviews = sts.Select(Overview) };
    }

    public object Upgrade(JsonObject a, JsonObject u)
    {
        var l = Line(a, S(u, "lineId")); var pre = D(u, "amountPreTax"); var tax = R(pre * 0.07m); var mop = DefaultMop(a); var p = Plan(S(u, "planId")); var f = Plan(S(u, "fromPlanId"));
        var taxes = new[] { new { chargeAmount = tax, sortOrder = 1, chargeDescription = "Sales tax", chargeType = "TAX" } };
        int.TryParse(S(a["profile"], "mobileAccountNumber"), out var man);
        return new { card = new { type = S(mop, "cardType"), number = S(mop, "number"), expirationDate = S(mop, "expirationDate"), paymentAuthorizationNumber = S(u, "confirmationNumber") }, createdDate = S(u, "createdDate"),
            cycleStartDate = S(u, "cycleStartDate"), cycleEndDate = S(u, "cycleEndDate"), paymentDate = S(u, "createdDate"), amountPreTax = pre, amountPostTax = pre + tax, accountSecurityCode = 1234,
            lineId = int.Parse(S(u, "lineId")), mobileAccountNumber = man, transactionId = (int)D(u, "transactionId"), allInTaxesAndFees = taxes, taxesAndFees = taxes,
            chargeItems = new object[] { new { chargeId = S(p, "planId"), chargeTypeId = S(p, "planGroup"), chargeType = S(p, "planName"), chargeAmount = pre, sortOrder = 0, chargeDetails = $"Plan switch to {S(p, "planName")}" }, new Ch(S(f, "planId"), S(f, "planGroup"), S(f, "planName"), 0, 1) }, statementStatus = "PAID", lineName = S(l, "lineName"), lineNumber = S(l, "lineNumber"),
            message = S(u, "message"), primaryAccountNumber = S(a["profile"], "accountNumber"), title = "Plan upgrade" };
    }

    public object Summary(JsonObject a)
    {
        var last = Statements(a).Where(x => S(x, "statementStatus") != "ESTIMATED").OrderBy(x => D(x, "cycle")).FirstOrDefault();
        var due = D(last, "amountDue");
        return new { accountBalanceSummary = Balance(a), servicePeriodFrom = Iso(CycleStart(0)), servicePeriodThru = Iso(CycleEnd(0)), daysRemaining = (CycleEnd(0) - DateTime.UtcNow.Date).Days,
            nextPayment = new { title = "Next payment", paymentDate = last == null ? null : Date(last, "debitDate").ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                details = $"${due:0.00} due", priorStatementId = S(last, "statementId"), visible = due > 0, paymentButtonVisible = due > 0 },
            statementTotal = D(Estimated(a), "statementTotal"), standaloneUser = false, hgpEnabled = false, lineSummaries = Lines(a).Select(l => LineSummary(a, l)),
            ordersSummaries = List(a["orders"]).Select(o => new { orderNumber = S(o, "orderNumber"), status = S(o, "status"), shippingStatus = S(o, "shippingStatus"),
                createdDate = S(o, "createdDate"), trackingUrl = Tracking(o), orderType = S(o, "orderType") }) };
    }
    #endregion

    #region payments
    public (int, object) Pay(JsonObject a, JsonObject b)
    {
        var seg = S(b, "balanceSegment"); var amt = D(b, "paymentAmount");
        var mop = List(a["mops"]).FirstOrDefault(m => S(m, "token") == S(b, "token"));
        if (mop == null || amt <= 0) return Fail(400, "Invalid payment method or amount.");
        var targets = Statements(a).Where(x => D(x, "amountDue") > 0 && (seg switch { "PASTDUE" => S(x, "statementStatus") == "OVERDUE",
            "CURRENT" => S(x, "statementStatus") == "OPENED", _ => S(x, "statementStatus") is "OVERDUE" or "OPENED" })).OrderByDescending(x => D(x, "cycle")).ToList();
        var owed = targets.Sum(x => D(x, "amountDue"));
        if (owed == 0) return Fail(405, "Invoice type not associated with segment.");
        if (amt > owed) return Fail(405, "Payment amount exceeds the amount owed.");
        var left = amt; var conf = Conf(); var now = DateTime.UtcNow;
        foreach (var st in targets.TakeWhile(_ => left > 0))
        {
            var part = Math.Min(left, D(st, "amountDue")); left -= part;
            st["amountDue"] = D(st, "amountDue") - part;
            if (D(st, "amountDue") == 0) st["statementStatus"] = "PAID";
            Arr(st, "payments").Insert(0, Payment(part, now, mop, "ONLINE", conf));
        }
        a["otmpStatus"] = N(new { paymentStatus = "COMPLETED", paymentAmountApplied = amt });
        return (200, new { balanceSegment = seg, paymentStatus = "COMPLETED", paymentStatusReason = "", paymentAmountApplied = amt, paymentDate = Iso(now),
            confirmationNumber = conf, mopNumber = S(mop, "number"), paymentType = S(mop, "paymentType"), cardType = S(mop, "cardType") });
    }

    public JsonNode OtmpStatus(JsonObject a) => a["otmpStatus"] ?? N(new { paymentStatus = "COMPLETED", paymentAmountApplied = 0 });

    public (int, object) PayDevice(JsonObject a, string deviceId, JsonObject b)
    {
        var dev = Lines(a).Select(l => l["device"] as JsonObject).FirstOrDefault(d => S(d, "deviceId") == deviceId);
        if (dev == null) return Fail(404, "Device not found.");
        var amt = D(b, "amount"); var rem = D(dev, "remainingBalance"); var mop = DefaultMop(a);
        if (mop == null) return Fail(400, "No default payment method.");
        if (amt <= 0 || amt > rem) return Fail(400, "Payment amount exceeds the amount owed.");
        dev["remainingBalance"] = rem - amt;
        if (rem == amt) dev["monthlyDevicePayment"] = 0;
        var est = Estimated(a);
        if (est != null) Arr(est, "payments").Insert(0, Payment(amt, DateTime.UtcNow, mop, "ONLINE", Conf()));
        return Ok();
    }

    public object Mops(JsonObject a) => new { paymentMethods = List(a["mops"]).Select(m =>
    {
        var o = m.DeepClone().AsObject(); var exp = Exp(S(m, "expirationDate"));
        o["expired"] = exp <= DateTime.UtcNow; o["expiringSoon"] = exp > DateTime.UtcNow && exp < DateTime.UtcNow.AddDays(60);
        return o;
    }) };

    (int, object) Card(JsonObject m, JsonObject b, bool newCard)
    {
        if (Exp(S(b, "expirationDate")) <= DateTime.UtcNow) return Fail(400, "Invalid expiration date.");
        if (newCard)
        {
            var pan = DecryptCard(S(b, "encryptedCardNumber"), S(b, "keyId"), S(b, "keyPhase"));
            var cvv = DecryptCard(S(b, "encryptedCvv"), S(b, "keyId"), S(b, "keyPhase"));
            if (string.IsNullOrEmpty(pan) || string.IsNullOrEmpty(cvv)) return Fail(400, "Card number and security code are required.");
            if (!Luhn(pan) || cvv.Length is < 3 or > 4) return Fail(400, "Invalid card number or security code.");
            m["number"] = pan[^4..];
            m["token"] = "tok-" + S(m, "mopId") + "-" + Rng.Next(1000, 9999);
        }
        foreach (var k in new[] { "cardType", "expirationDate", "paymentType", "available" }) if (b[k] != null) m[k] = b[k].DeepClone();
        if (b["billingAddress"] != null) m["billingAddress"] = b["billingAddress"].DeepClone();
        return Ok();
    }

    public (int, object) AddMop(JsonObject a, JsonObject b)
    {
        var mops = Arr(a, "mops");
        var m = new JsonObject { ["mopId"] = List(mops).Select(x => (long)D(x, "mopId")).DefaultIfEmpty(500).Max() + 1, ["paymentType"] = "CreditCard", ["available"] = true };
        var r = Card(m, b, true);
        if (r.Item1 != 200) return r;
        if (List(mops).Any(x => S(x, "number") == S(m, "number") && S(x, "cardType") == S(m, "cardType") && S(x, "expirationDate") == S(m, "expirationDate")))
            return Fail(405, "Card already in customer wallet");
        var def = B(b, "defaultMop") || mops.Count == 0;
        if (def) foreach (var x in List(mops)) x["defaultMop"] = false;
        m["defaultMop"] = def;
        mops.Add(m);
        return Ok();
    }

    public (int, object) UpdateMop(JsonObject a, JsonObject b)
    {
        var m = List(a["mops"]).FirstOrDefault(x => D(x, "mopId") == D(b, "mopId"));
        if (m == null) return Fail(404, "Payment method not found.");
        var r = Card(m, b, B(b, "requiresNewToken"));
        if (r.Item1 == 200 && B(b, "defaultMop")) { foreach (var x in List(a["mops"])) x["defaultMop"] = false; m["defaultMop"] = true; }
        return r;
    }
    #endregion

    #region lines, devices, plans and usage
    IEnumerable<object> Paired(JsonObject a, JsonObject l) => Lines(a).Where(x => x != l && (S(x, "pairedWith") == S(l, "lineId") || S(l, "pairedWith") == S(x, "lineId")))
        .Select(x => new { lineName = S(x, "lineName"), lineId = S(x, "lineId"), lineNumber = S(x, "lineNumber"), deviceId = S(x["device"], "deviceId"), brand = S(x["device"], "brand"),
            model = S(x["device"], "model"), imageUrl = Base + "img/" + S(x["device"], "deviceId"), deviceType = S(x, "deviceType") }).ToList();

    object LineSummary(JsonObject a, JsonObject l)
    {
        var p = Plan(S(l, "planId"));
        return new { lineId = S(l, "lineId"), lineName = S(l, "lineName"), lineNumber = S(l, "lineNumber"), planId = S(l, "planId"), planName = S(p, "planName"),
            dataTotal = Totals(Usage(a, S(l, "lineId"), 0)).gb, lineStatus = S(l, "lineStatus"), throttled = B(l, "throttled"), is5G = B(l["device"], "is5G"),
            pendingRatePlanChange = l["pendingPlanId"] != null, is5GPlan = B(p, "is5G"), deviceType = S(l, "deviceType"), callToActivate = B(l, "callToActivate"),
            activationType = S(l, "activationType"), activationStatus = S(l, "activationStatus"), prospectDevice = l["prospectDevice"] };
    }

    public object Device(JsonObject a, JsonObject l)
    {
        var d = l["device"]; var ins = Insurance(d); var o = Order(a, S(d, "orderNumber"));
        decimal price = D(d, "price"), rem = D(d, "remainingBalance"), mo = D(d, "monthlyDevicePayment");
        return new { deviceId = S(d, "deviceId"), lineName = S(l, "lineName"), lineId = S(l, "lineId"), lineNumber = S(l, "lineNumber"), brand = S(d, "brand"), model = S(d, "model"),
            color = S(d, "color"), capacity = S(d, "capacity"), imei = S(d, "imei"), imageUrl = Base + "img/" + S(d, "deviceId"), orderNumber = S(d, "orderNumber"), trackingUrl = Tracking(o),
            orderStatus = S(o, "status"), active = S(l, "lineStatus") == "ACTIVE", insured = ins != null, financed = rem > 0, isBYOD = B(d, "isBYOD"), is5G = B(d, "is5G"),
            callToActivate = B(l, "callToActivate"), remainingBalance = rem, monthlyDevicePayment = mo, price, termLength = D(d, "termLength"),
            remainingPaymentCount = mo > 0 ? (int)Math.Ceiling(rem / mo) : 0, percentPaid = price > 0 ? (int)((price - rem) * 100 / price) : 100, deliveryDate = Delivery(o),
            deviceType = S(l, "deviceType"), deviceOS = S(d, "deviceOS"), insurancePlan = ins == null ? null : new { id = S(ins, "tier") ?? S(ins, "planId"), name = S(ins, "planName"), cost = D(ins, "planCost") },
            remainingBalanceEU = D(d, "remainingBalanceEU"), hasPromotion = d["promotionName"] != null, promotionId = S(d, "promotionId"), promotionName = S(d, "promotionName"),
            promotionDescription = S(d, "promotionDescription"), promotionDiscount = D(d, "promotionDiscount"),
            upgradeEligibilityStatus = S(d, "upgradeEligibilityStatus"), activationType = S(l, "activationType"), simPreInstalled = B(d, "simPreInstalled"), isLocked = false,
            portingErrorCode = S(l, "portingErrorCode"), activationStatus = S(l, "activationStatus"), lineStatus = S(l, "lineStatus") };
    }

    public object Devices(JsonObject a, string status) => new { devices = Lines(a).Where(l => status switch { "ACTIVE" => S(l, "lineStatus") == "ACTIVE",
        "INACTIVE" => S(l, "lineStatus") != "ACTIVE", _ => true }).Select(l => Device(a, l)) };

    public object LineDetail(JsonObject a, JsonObject l)
    {
        var p = Plan(S(l, "planId"));
        return new { devices = new[] { Device(a, l) }, pairedDevices = Paired(a, l), availablePlans = Available(l).Select(x => new { planId = S(x, "planId"), planName = S(x, "planName"),
                pendingRatePlanChange = S(x, "planId") == S(l, "pendingPlanId"), isLocked = false }), lineId = S(l, "lineId"), lineName = S(l, "lineName"), lineNumber = S(l, "lineNumber"),
            planId = S(l, "planId"), planName = S(p, "planName"), dataTotal = Totals(Usage(a, S(l, "lineId"), 0)).gb, lineStatus = S(l, "lineStatus"), throttled = B(l, "throttled"),
            is5G = B(l["device"], "is5G"), is5GPlan = B(p, "is5G"), prospectDevice = l["prospectDevice"] };
    }

    static object[] Desc(JsonObject p, string sub, string text) => new object[] { new { componentText = S(p, "planName"), componentType = "TITLE", sortOrder = 1 },
        new { componentText = sub, componentType = "SUBTITLE", sortOrder = 2 }, new { componentText = text, componentType = "DESCRIPTION", sortOrder = 3 } };

    public object PlanInfos() => new { plans = List(Seed["plans"]).Select(p => new { active = true, planId = S(p, "planId"), planBundledCost = D(p, "planCost"), planCost = D(p, "planCost"),
        sortOrder = (int)D(p, "sortOrder"), changePlanDescription = Desc(p, "Switching plans", S(Seed["articles"]["change-plan"], "body")), planDetailsDescription = Desc(p, "What's included", S(p, "planCopyText")), planCopyText = S(p, "planName") + " Plan", planGroupedCopyText = S(p, "planGroupedCopyText"), planGroup = S(p, "planGroup") }) };

    public JsonObject LinePlan(JsonObject a, JsonObject l)
    {
        var cur = Plan(S(l, "planId")); var pending = S(l, "pendingPlanId");
        object P(JsonObject p) => new { name = S(p, "planName"), cost = D(p, "planCost"), pricePerData = D(p, "pricePerData"), isLocked = false, description = S(p, "planCopyText"),
            pendingRatePlanChange = pending != null && (S(p, "planId") == pending || p == cur), id = S(p, "planId"), isUpgrade = D(p, "planCost") > D(cur, "planCost"), planChangePrice = D(p, "planCost") };
        var o = N(P(cur)).AsObject();
        o["lastBilledPlanAmount"] = PlanCharge(a, l, 1);
        o["availablePlans"] = N(Available(l).Select(P));
        return o;
    }

    public (int, object) ChangePlan(JsonObject a, JsonObject l, string to)
    {
        JsonObject p = Plan(to), cur = Plan(S(l, "planId"));
        if (p == null || S(p, "deviceType") != S(l, "deviceType") || p == cur && l["pendingPlanId"] == null) return Fail(400, "Plan not available for this line.");
        if (p == cur || D(p, "planCost") <= D(cur, "planCost")) { if (p == cur) l.Remove("pendingPlanId"); else l["pendingPlanId"] = to; return Ok(); }
        int days = (CycleEnd(0) - DateTime.UtcNow.Date).Days + 1, all = (CycleEnd(0) - CycleStart(0)).Days + 1;
        var ups = Arr(a, "planUpgrades");
        ups.Add(N(new { transactionId = 7001 + ups.Count, confirmationNumber = Conf(), lineId = S(l, "lineId"), planId = to, fromPlanId = S(cur, "planId"), amountPreTax = R((D(p, "planCost") - D(cur, "planCost")) * days / all), createdDate = Iso(DateTime.UtcNow),
            cycleStartDate = Iso(CycleStart(0)), cycleEndDate = Iso(CycleEnd(0)), message = $"{S(l, "lineName")}: {S(cur, "planName")} to {S(p, "planName")}" }));
        l["planId"] = to; l.Remove("pendingPlanId");
        return Ok();
    }

    public object UsageSummaries(JsonObject a, int offset) => new { dataUsageSummaries = Enumerable.Range(offset, Math.Max(0, 4 - offset)).Select(k => new { cycleStartDate = Iso(CycleStart(k)),
        cycleEndDate = Iso(CycleEnd(k)), lineUsage = Lines(a).Where(l => S(l, "lineStatus") == "ACTIVE").Select(l =>
        {
            var t = Totals(Usage(a, S(l, "lineId"), k)); var p = Plan(S(l, "planId"));
            return new { lineId = S(l, "lineId"), lineNumber = S(l, "lineNumber"), lineName = S(l, "lineName"), planId = S(l, "planId"), planName = S(p, "planName"), minutesTotal = t.min,
                messagesTotal = t.msg, dataTotal = t.gb, dataCost = S(p, "planGroup") == "BTG" ? PlanCharge(a, l, k) : 0 };
        }) }) };

    public object UsageDetails(JsonObject a, JsonObject l, int k, string type, string plan, int offset, int chunk)
    {
        var recs = Usage(a, S(l, "lineId"), k).Where(u => (type switch { "VOICE" => S(u, "activityType") == "Voice", "DATA" => S(u, "activityType") == "Data",
            "SMS_MMS" => IsText(S(u, "activityType")), _ => true }) && (string.IsNullOrEmpty(plan) || S(u, "planType") == plan)).OrderByDescending(u => Date(u, "activityTimestamp")).ToList();
        var page = recs.Skip(offset).Take(chunk).Select(u =>
        {
            var o = u.DeepClone().AsObject(); o.Remove("lineId");
            o["lineNumber"] = S(l, "lineNumber"); o["cost"] = Cost(u); o["wifi"] = false;
            return o;
        }).ToList();
        return new { cycleUsageDetails = new[] { new { cycleStartDate = Iso(CycleStart(k)), cycleEndDate = Iso(CycleEnd(k)), totalCount = recs.Count, detailRecords = page } }, totalCount = recs.Count };
    }

    public object UsageByPlanType(JsonObject a, JsonObject l, int k) => new { byPlanType = Usage(a, S(l, "lineId"), k).GroupBy(u => S(u, "planType")).Select(g => new { planType = g.Key,
        summaryDataByCountry = g.GroupBy(u => S(u, "toCountry")).Select(c => new { country = c.Key, summaryData = c.GroupBy(u => IsText(S(u, "activityType")) ? "TEXT" : S(u, "activityType").ToUpperInvariant())
            .Select(t => new { activitySummaryType = t.Key, totalActivityLength = t.Key == "TEXT" ? t.Count() : t.Sum(u => D(u, "activityLength")), dataUsageUnit = "MB", cost = Rate(t.First()), totalCost = t.Sum(Cost) }) }) }) };
    #endregion

    #region orders
    public object OrderDto(JsonObject a, JsonObject o)
    {
        var det = List(o["orderDetails"]).Select(d =>
        {
            var x = d.DeepClone().AsObject(); var l = Line(a, S(d, "lineId"));
            if (l != null) { x["lineName"] = S(l, "lineName"); x["lineNumber"] = S(l, "lineNumber"); x["lineStatus"] = S(l, "lineStatus"); }
            return x;
        }).ToList();
        var sd = o["shippingDetails"].DeepClone().AsObject(); var pf = a["profile"]; var ad = a["address"];
        sd["shippingPrice"] = D(sd["shippingMethod"], "price");
        sd["shippingAddress"] = N(new { firstName = S(pf, "firstName"), lastName = S(pf, "lastName"), address1 = S(ad, "address1"), address2 = S(ad, "address2"), city = S(ad, "city"), state = S(ad, "state"), zip = S(ad, "zip") });
        foreach (var e in List(sd["shippingEvents"])) { e["trackingNumber"] = S(o, "trackingNumber"); e["purchaseOrderNumber"] = S(o, "orderNumber"); e["country"] = "US"; }
        var tax = List(o["additionalCharges"]).Sum(c => D(c, "chargeAmount"));
        return new { orderNumber = S(o, "orderNumber"), accountNumber = S(pf, "accountNumber"), mobileAccountNumber = S(pf, "mobileAccountNumber"), status = S(o, "status"),
            shippingStatus = S(o, "shippingStatus"), createdDate = S(o, "createdDate"), deliveryDate = Delivery(o), trackingUrl = Tracking(o), orderTotal = OrderTotal(o), taxAndFeesTotal = tax,
            additionalCharges = o["additionalCharges"], allInTaxesAndFees = o["additionalCharges"], orderPayment = o["orderPayment"], orderDetails = det, shippingDetails = sd };
    }

    static decimal OrderTotal(JsonObject o) => List(o["orderDetails"]).Sum(d => D(d["productDetails"], "price") * D(d, "quantity"))
        + D(o["shippingDetails"]?["shippingMethod"], "price") + List(o["additionalCharges"]).Sum(c => D(c, "chargeAmount"));

    public object Orders(JsonObject a) => new { orders = List(a["orders"]).Select(o => new { orderNumber = S(o, "orderNumber"), status = S(o, "status"), createdDate = S(o, "createdDate"), orderTotal = OrderTotal(o) }) };
    #endregion

    #region sign-in, settings, verification
    public (int, object) Authenticate(string basic, JsonObject b)
    {
        var ba = Seed["basicAuth"];
        if (basic != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{S(ba, "username")}:{S(ba, "password")}"))) return Fail(401, "UNAUTHORIZED");
        string user = S(b, "username"), pw = S(b, "password"), dev = S(b, "deviceId");
        if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pw)) return Fail(400, "Username and password are required.");
        var a = Accounts.FirstOrDefault(x => string.Equals(S(x, "username"), user, StringComparison.OrdinalIgnoreCase));
        (int, object) St(string s) => (200, new { status = s, username = user });
        if (a == null) return St("INVALID_CREDS");
        if (B(a, "locked")) return St("ALL_LOCKED");
        if (S(a, "password") != pw)
        {
            a["failures"] = D(a, "failures") + 1;
            if (D(a, "failures") >= 5) a["locked"] = true;
            return St(B(a, "locked") ? "ALL_LOCKED" : "INVALID_CREDS");
        }
        a["failures"] = 0;
        if (B(a, "cpni") && string.IsNullOrEmpty(dev)) return St("COMPLIANCE");
        if (B(a, "cpni") && (dev.Length != 4 || !Lines(a).Any(l => (S(l["device"], "imei") ?? "").EndsWith(dev)))) return St("IMEI_INVALID");
        var token = Guid.NewGuid().ToString("N"); var au = a["auth"];
        Sessions[token] = a;
        return (200, new { status = "UNIQUE_AUTH", username = S(a, "username"), token, agent = S(au, "agent"), billingDivision = S(au, "billingDivision"), billingDivisionId = S(au, "billingDivisionId"),
            billingId = S(au, "billingId"), partnerType = S(au, "partnerType"), principle = S(au, "principle"), system = S(au, "system"), customerType = S(au, "customerType") ?? "RESIDENTIAL",
            accountGuid = S(au, "accountGuid") });
    }

    public (int, object) PutSettings(JsonObject a, JsonObject b)
    {
        var s = Obj(a, "settings");
        foreach (var (k, st, err, re) in new[] { ("contactPhone", "contactPhoneVerificationStatus", "INVALID_PHONE", "^\\d{10}$"), ("contactEmail", "contactEmailVerificationStatus", "INVALID_EMAIL", "^[^@\\s]+@[^@\\s]+\\.[^@\\s]+$") })
        {
            var v = S(b, k);
            if (v == null) continue;
            if (k == "contactPhone") b[k] = v = Regex.Replace(v, "\\D", "");
            if (!Regex.IsMatch(v, re)) return Fail(400, err);
            if (v != S(s, k)) s[st] = "NOT_VERIFIED";
        }
        foreach (var k in b.Select(p => p.Key).Where(k => !k.EndsWith("VerificationStatus") && !k.EndsWith("ContactGuid")).ToList()) s[k] = b[k]?.DeepClone();
        return Ok();
    }

    string Contact(JsonObject a, string guid, out string statusKey)
    {
        var s = Obj(a, "settings");
        statusKey = guid == S(s, "phoneContactGuid") ? "contactPhoneVerificationStatus" : guid == S(s, "emailContactGuid") ? "contactEmailVerificationStatus" : null;
        return statusKey == null ? null : S(s, statusKey == "contactPhoneVerificationStatus" ? "contactPhone" : "contactEmail");
    }

    public (int, object) SendCode(JsonObject a, JsonObject b)
    {
        var g = S(b, "contactGuid"); var contact = Contact(a, g, out _);
        if (contact == null) return Fail(400, "Unknown contact.");
        var c = codes.TryGetValue(g, out var old) ? old : codes[g] = new Code();
        if (c.Sends >= 5) return Fail(423, "Too many codes sent.");
        c.Sends++; c.Tries = 0; c.Value = Rng.Next(0, 1000000).ToString("D6");
        // The code is only written to the console, and the verification method in the request is
        // only echoed there, whereas a real verification service delivers the code to the
        // contact's phone or email.
        Console.WriteLine($"Verification code for {contact} ({S(b, "verificationMethod")}): {c.Value}");
        return Ok();
    }

    public (int, object) ValidateCode(JsonObject a, JsonObject b)
    {
        var g = S(b, "contactGuid");
        if (Contact(a, g, out var key) == null || !codes.TryGetValue(g, out var c) || c.Value == null) return Fail(400, "No code was sent.");
        if (c.Tries >= 3) return Fail(423, "Too many attempts.");
        if (S(b, "verificationValue") != c.Value) return ++c.Tries >= 3 ? Fail(423, "Too many attempts.") : Fail(400, "Invalid code.");
        c.Value = null;
        Obj(a, "settings")[key] = "VERIFIED";
        return Ok();
    }
    #endregion

    #region activation
    public object ActivationDetails(JsonObject a, JsonObject l) => new { type = S(l, "activationType") ?? "NEW_NUMBER", customerType = S(a["auth"], "customerType") ?? "RESIDENTIAL",
        portingDetails = l["portingDetails"] };

    public (int, object) UpdateActivation(JsonObject l, JsonObject b)
    {
        var type = S(b, "type") ?? "NEW_NUMBER"; var pd = b["portingDetails"] as JsonObject;
        if (type == "PORT_NUMBER" && !Regex.IsMatch(S(pd, "portTn") ?? "", "^\\d{10}$")) return Fail(400, "A 10-digit number to transfer is required.");
        l["activationType"] = type;
        if (type == "PORT_NUMBER") l["portingDetails"] = pd.DeepClone(); else l.Remove("portingDetails");
        return Ok();
    }

    public (int, object) Activate(JsonObject l, JsonObject b, bool retry)
    {
        if (!(S(l, "lineStatus") == "ACTIVATION_READY" || retry && S(l, "activationStatus") == "ERROR")) return Fail(400, "Line is not ready for activation.");
        if (b["type"] != null) { var r = UpdateActivation(l, b); if (r.Item1 != 200) return r; }
        var imei = S(b, "deviceImei");
        l["lineStatus"] = "ACTIVATION_PENDING"; l["polls"] = 0; l["callToActivate"] = false;
        l["activationStatus"] = !string.IsNullOrEmpty(imei) && imei != S(l["device"], "imei") ? "ERROR" : S(l, "activationType") == "PORT_NUMBER" ? "PORTING_PENDING" : "PENDING";
        if (S(l, "activationStatus") == "ERROR") l["callToActivate"] = true;
        return Ok();
    }

    public (int, object) ActivateNdel(JsonObject l)
    {
        if (S(l, "lineStatus") is not ("ACTIVATION_READY" or "PROSPECT")) return Fail(400, "Line is not ready for activation.");
        Obj(l, "prospectDevice")["activationStatus"] = "STARTED";
        l["lineStatus"] = "ACTIVATION_PENDING"; l["activationStatus"] = "PENDING"; l["polls"] = 0;
        return Ok();
    }

    // The line completes on the second status poll after activation starts.
    public object ActivationStatus(JsonObject a, JsonObject l)
    {
        if (S(l, "activationStatus") is "PENDING" or "PORTING_PENDING" && (l["polls"] = D(l, "polls") + 1).GetValue<decimal>() >= 2)
        {
            l["activationStatus"] = "COMPLETED"; l["lineStatus"] = "ACTIVE"; l.Remove("prospectDevice");
            if (string.IsNullOrEmpty(S(l, "lineNumber"))) l["lineNumber"] = S(l["portingDetails"], "portTn") ?? "412555" + Rng.Next(1000, 9999);
            if (Lines(a).All(x => S(x, "lineStatus") == "ACTIVE")) Obj(a, "profile")["accountStatus"] = "ACTIVE";
        }
        return new { activationStatus = S(l, "activationStatus") ?? "NOT_AVAILABLE", callToActivate = B(l, "callToActivate"), portingErrorCode = S(l, "portingErrorCode") };
    }

    public object PortingEligibility(string tn)
    {
        bool valid = Regex.IsMatch(tn ?? "", "^\\d{10}$"), ours = Accounts.Any(x => Lines(x).Any(l => S(l, "lineNumber") == tn));
        return new { txnId = Guid.NewGuid().ToString("N"), timestamp = Iso(DateTime.UtcNow), isEligible = valid && !ours, reason = !valid ? "INVALID_NUMBER" : ours ? "ALREADY_ON_NETWORK" : null };
    }

    public object Consent(JsonObject o) => new { consentStatus = S(o, "consentStatus") ?? "COMPLETED", consentCaptureUrl = Base + "web/consent-" + S(o, "orderNumber") };
    #endregion

    #region content
    object Article(string id)
    {
        var a = Seed["articles"][id];
        return new { title = S(a, "title"), body = S(a, "body"), link = new { zendeskArticleUrl = Base + "web/" + id, text = S(a, "title") } };
    }

    object Category(JsonObject c) => new { name = S(c, "name"), categories = c["categories"] == null ? null : List(c["categories"]).Select(Category),
        contentLinks = (c["contentLinks"] as JsonArray)?.Select(x => Article(x.ToString())) };

    public object Support() => new { content = new { groups = new object[] { new { type = "Tiles", tiles = Seed["supportTiles"].AsArray().Select(x => Article(x.ToString())) },
        new { type = "TaxonomyTree", categories = List(Seed["supportCategories"]).Select(Category) } } } };

    public object Search(string q)
    {
        var words = (q ?? "").ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var hits = Seed["articles"].AsObject().Where(kv => words.Length > 0 && words.All(w => (S(kv.Value, "title") + " " + S(kv.Value, "body")).ToLowerInvariant().Contains(w)))
            .Select(kv => new { id = kv.Key, link = new { zendeskArticleUrl = Base + "web/" + kv.Key, text = S(kv.Value, "title") }, summary = S(kv.Value, "body") }).ToList();
        return new { totalSize = hits.Count, results = hits };
    }

    public object Countries(string q) => new { countries = List(Seed["countries"]).Where(c => S(c, "countryName").Contains(q ?? "", StringComparison.OrdinalIgnoreCase))
        .OrderBy(c => !S(c, "countryName").StartsWith(q ?? "", StringComparison.OrdinalIgnoreCase)).ThenBy(c => S(c, "countryName"))
        .Select(c => new { countryId = S(c, "countryId"), countryName = S(c, "countryName"), countryImageUrl = Base + "img/flag-" + S(c, "countryId") }) };

    public object Rates(string id) => new { rates = List(Seed["countries"]).Where(c => S(c, "countryId") == id).Select(c =>
    {
        var o = c.DeepClone().AsObject(); o["countryImageUrl"] = Base + "img/flag-" + id;
        return o;
    }) };

    public object InsurancePlans(string os, string planId) => new { insurancePlans = List(Seed["insurancePlans"]).Where(p => os == null || string.Equals(S(p, "deviceOS"), os, StringComparison.OrdinalIgnoreCase))
        .Select(p => new { planId = S(p, "planId"), planType = S(p, "planType"), planCopyText = S(p, "planCopyText"), planCost = D(p, "planCost"), deviceOS = S(p, "deviceOS"),
            active = (S(p, "tier") ?? S(p, "planId")) == planId, sortOrder = (int)D(p, "sortOrder"), planDetailsDescription = new[] {
                new { componentText = S(p, "planName"), componentType = "TITLE", sortOrder = 1, componentHref = (string)null },
                new { componentText = S(p, "planCopyText"), componentType = "DESCRIPTION", sortOrder = 2, componentHref = (string)null },
                new { componentText = "Terms and conditions", componentType = "LINK", sortOrder = 3, componentHref = Base + "web/device-protection" } } }) };

    public string Page(string name, bool accept)
    {
        string title = name, body = "";
        var article = Seed["articles"][name];
        var order = Accounts.SelectMany(a => List(a["orders"])).FirstOrDefault(o => "consent-" + S(o, "orderNumber") == name || "track-" + S(o, "trackingNumber") == name);
        if (article != null) (title, body) = (S(article, "title"), WebUtility.HtmlEncode(S(article, "body")));
        else if (order != null && name.StartsWith("track-"))
            (title, body) = ("Tracking " + S(order, "trackingNumber"), string.Join("", List(order["shippingDetails"]?["shippingEvents"]).Select(e =>
                $"<p>{S(e, "timeStamp")} {WebUtility.HtmlEncode(S(e, "description"))}, {S(e, "city")} {S(e, "state")}</p>")));
        else if (order != null)
        {
            order["consentStatus"] = accept ? "COMPLETED" : S(order, "consentStatus") == "PENDING" ? "VIEWED" : S(order, "consentStatus");
            (title, body) = ("Agreements for order " + S(order, "orderNumber"), S(order, "consentStatus") == "COMPLETED" ? "<p>Thank you, your agreements are signed.</p>"
                : "<p>Please review and accept the service agreement.</p><p><a id=\"accept\" href=\"?accept=1\">I agree</a></p>");
        }
        return $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head><body><h1>{WebUtility.HtmlEncode(title)}</h1>{body}</body></html>";
    }
    #endregion
}
