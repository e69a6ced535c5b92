// Stand-in for the company's SOAP web service (ASMX, namespace http://tempuri.org/), which cannot be
// had here: a small working replacement on SoapCore, SOAP 1.1, with the operations that the app's
// web reference calls. Data come from data.xml beside it, or the file given as --data=FILE.
// The SMS gateway and the mail server are not rebuilt: what they would send is printed instead.
using System.ServiceModel;
using System.Xml.Linq;
using System.Xml.Serialization;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddSingleton(new WebService(XDocument.Load(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.xml")).Root!));
var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<WebService>("/WebService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.Run(builder.Configuration["urls"] ?? "http://localhost:8085");

[ServiceContract(Namespace = Ns)]
public class WebService(XElement data)
{
    const string Ns = "http://tempuri.org/";

    XElement? Find(string email) => data.Elements("Employee").FirstOrDefault(e => (string?)e.Element("email") == email);

    static T Read<T>(XElement row) => (T)new XmlSerializer(typeof(T), new XmlRootAttribute(row.Name.LocalName)).Deserialize(row.CreateReader())!;

    [OperationContract(Action = Ns + "Authentication")]
    public Reply Authentication(string email, string password)
    {
        var employee = Find(email);
        if (employee == null)
            return new Reply { Massage = "Email Not Found !" };
        if ((string?)employee.Element("password") != password)
            return new Reply { Massage = "Wrong Password !" };
        return new Reply { Massage = "Successfully Login", LoginEmail = email };
    }

    [OperationContract(Action = Ns + "Profile")]
    public Employee? Profile(string email) => Find(email) is { } employee ? Read<Employee>(employee) : null;

    // The first punch of today is the in punch, the last of several the out punch.
    [OperationContract(Action = Ns + "Attendance")]
    public AttendanceInfo Attendance(string email)
    {
        var today = DateTime.Today.ToString("yyyy-MM-dd");
        var punches = data.Elements("Punch").Where(p => (string?)p.Element("email") == email && (string?)p.Element("date") == today)
            .Select(p => (string)p.Element("time")!).Order().ToList();
        if (punches.Count == 0)
            return new AttendanceInfo();
        return new AttendanceInfo { InPunch = punches[0], OutPunch = punches.Count > 1 ? punches[^1] : null, AttendanceStatus = "Present" };
    }

    [OperationContract(Action = Ns + "BrCodeScan")]
    public Asset BrCodeScan(string barcode)
    {
        var row = data.Elements("Asset").FirstOrDefault(a => (string?)a.Element("AssetID") == barcode);
        if (row == null)
            return new Asset { CheckAsset = "0", msg = "Asset Not Found : " + barcode };
        var asset = Read<Asset>(row);
        asset.CheckAsset = "1";
        return asset;
    }

    // A business card is the message followed by the sender's profile.
    string Card(string message, string email)
        => Profile(email) is { } p ? $"{message} {p.employeename}, {p.deg}, {p.department}, {p.unit}, Card No {p.cardno}, {p.email}" : message;

    [OperationContract(Action = Ns + "BusinessCard")]
    public Reply BusinessCard(string to, string message, string email)
    {
        Console.WriteLine($"SMS to {to}: {Card(message, email)}");
        return new Reply { Massage = "Business Card Sent To " + to };
    }

    [OperationContract(Action = Ns + "EmailSend")]
    public Reply EmailSend(string to, string message, string subject, string email)
    {
        Console.WriteLine($"E-mail to {to}, subject {subject}: {Card(message, email)}");
        return new Reply { Massage = "Business Card E-mailed To " + to };
    }

    [OperationContract(Action = Ns + "CanteenMeal")]
    public Reply CanteenMeal(string email, string item, int quantity, string remark)
    {
        lock (data)
            data.Add(new XElement("Meal", new XElement("email", email), new XElement("item", item), new XElement("quantity", quantity),
                new XElement("remark", remark), new XElement("date", DateTime.Now)));
        Console.WriteLine($"Meal order from {email}: {quantity} x {item} ({remark})");
        return new Reply { Massage = $"Meal Order Placed : {quantity} x {item}" };
    }
}

public class Reply
{
    public string? Massage { get; set; }
    public string? LoginEmail { get; set; }
}

public class Employee
{
    public string? employeename { get; set; }
    public string? unit { get; set; }
    public string? deg { get; set; }
    public string? cardno { get; set; }
    public string? email { get; set; }
    public string? department { get; set; }
}

public class AttendanceInfo
{
    public string? InPunch { get; set; }
    public string? OutPunch { get; set; }
    public string? AttendanceStatus { get; set; }
}

public class Asset
{
    public string? CheckAsset { get; set; }
    public string? msg { get; set; }
    public string? AssetID { get; set; }
    public string? NameOfAsset { get; set; }
    public string? AssetTypeName { get; set; }
    public string? CountryManufacturing { get; set; }
    public string? SupplierName { get; set; }
    public string? Depatrment { get; set; }
    public string? Unit { get; set; }
    public decimal TotalCost { get; set; }
    public int Lifetime { get; set; }
    public DateTime? ByDate { get; set; }
    public string? DescriptionAsset { get; set; }
    public string? CategoryName { get; set; }
}
