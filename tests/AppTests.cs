/*
 * Runs the app's assembly end to end on the Android host, feeding it command scripts and checking
 * the printed screens and toasts against a live web service process. The xUnit class fixture
 * Service starts that process once for the AppTests class, from a temporary copy of its data file
 * with three of today's punches added, and collects its standard output in Printed. Tests read
 * Printed under a lock because that output is appended on another thread. Commands wraps each
 * script so that a "stop" line kills the service mid-run, and the test that uses it restarts the
 * service in finally so later tests still find it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android;
using Xunit;
using ZXing;

// Starts the web service replacement from the solution's build, with its data file plus today's
// punches for rahim, and keeps what it prints. A test may stop it, and starts it again after.
public class Service : IDisposable
{
    /// <summary>
    /// Replaced on each Start, so Stop kills the process started last.
    /// </summary>
    Process server;
    readonly string dll, file = Path.GetTempFileName();
    public readonly StringBuilder Printed = new StringBuilder();

    public Service()
    {
        // For a base directory of tests/bin/Debug/net10.0, the parent is tests/bin/Debug, three
        // levels above it is the solution folder, and the service is looked for at
        // stubs/andservice/bin/Debug/net10.0/andservice.dll, built in the same configuration.
        var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent;
        dll = Path.Combine(bin.FullName, "../../../stubs/andservice/bin", bin.Name, "net10.0/andservice.dll");
        var data = XDocument.Load(Path.Combine(Path.GetDirectoryName(dll), "data.xml"));
        // The times are added out of order, so the service's sort is what makes 08:47 the in punch
        // and 17:05 the out punch; 13:10 is a middle punch that must not show.
        foreach (var time in new[] { "17:05", "08:47", "13:10" })
            data.Root.Add(new XElement("Punch", new XElement("email", "rahim@norrevia.net"),
                new XElement("date", DateTime.Today.ToString("yyyy-MM-dd")), new XElement("time", time)));
        data.Save(file);
        Start();
    }

    public void Start()
    {
        // Redirecting standard output needs UseShellExecute false; both paths are quoted so spaces
        // in them survive.
        server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --data=\"{file}\"") { UseShellExecute = false, RedirectStandardOutput = true });
        var started = new ManualResetEventSlim();
        server.OutputDataReceived += (sender, e) =>
        {
            lock (Printed) Printed.AppendLine(e.Data);
            // ASP.NET Core logs "Application started" once the server listens, so waiting for it
            // keeps a test from calling too early; e.Data is null when the stream closes, hence
            // the null check.
            if (e.Data?.Contains("Application started") == true) started.Set();
        };
        server.BeginOutputReadLine();
        // If the service does not start within 60 seconds, the fixture throws and every test in
        // the class fails.
        if (!started.Wait(60000)) throw new TimeoutException("the web service did not start");
    }

    public void Stop()
    {
        // Waiting for exit ensures the old process has ended before a later Start launches another
        // on the same address.
        server.Kill();
        server.WaitForExit();
    }

    public void Dispose() => Stop();
}

// The app's commands; the line "stop" stops the web service instead.
class Commands : StringReader
{
    readonly Service service;
    public Commands(string commands, Service service) : base(commands) { this.service = service; }

    public override string ReadLine()
    {
        var line = base.ReadLine();
        // Only a line that is exactly "stop" is swallowed; the line after it is returned in its
        // place, so the host never sees "stop". A "stop" at the end returns null, which ends the
        // host's loop.
        if (line != "stop")
            return line;
        service.Stop();
        return base.ReadLine();
    }
}

public class AppTests : IClassFixture<Service>
{
    readonly Service service;
    public AppTests(Service service) { this.service = service; }

    /// <summary>
    /// Ends with a newline so that further commands can be appended directly.
    /// </summary>
    const string Rahim = "type txtEmail rahim@norrevia.net\ntype txtpassword rahim123\nclick NewLoginBtn\n";

    // Runs the app on the host with these commands and returns all that the host printed.
    string Run(string commands)
    {
        var output = new StringWriter();
        // The same reader is the host's input, so the stubbed camera's prompt also reads the next
        // script line, as an image path. The host returns when the script runs out or the activity
        // stack empties.
        AndroidHost.Run(typeof(finaltest1.MainActivity).Assembly, new Commands(commands, service), output);
        return output.ToString();
    }

    /// <summary>
    /// The host prints a screen starting with "== " after each command, so this is the final
    /// screen. Output with no screen gives -1 and Substring throws.
    /// </summary>
    static string LastScreen(string output) => output.Substring(output.LastIndexOf("== "));

    static string Barcode(string text)
    {
        // The returned path goes into the script as the line the stubbed camera reads and decodes.
        var file = Path.GetTempFileName() + ".png";
        new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = { Width = 200, Height = 200 } }.Write(text).Save(file);
        return file;
    }

    [Fact]
    public void SignInWithAnEmptyFieldAsksForBoth()
    {
        // The password is never typed, so the app refuses and stays on the main layout.
        var output = Run("type txtEmail rahim@norrevia.net\nclick NewLoginBtn");
        Assert.Contains("toast: Please Entry Email & Password !", output);
        // Carriage returns are stripped so that the expected "\n" line breaks match Windows output
        // too.
        Assert.Contains("== MainActivity (Main)\n  txtEmail EditText: rahim@norrevia.net\n  txtpassword EditText: \n  NewLoginBtn Button: Login", LastScreen(output).Replace("\r", ""));
    }

    [Fact]
    public void SignInOpensHomeWithTheProfile()
    {
        var output = LastScreen(Run(Rahim));
        Assert.StartsWith("== Activity1 (catagori)", output);
        foreach (var shown in new[] { "textView3 TextView: Abdur Rahim", "txtadidrass TextView: E-1024", "txtadidahmedTexView4x TextView: Senior Engineer", "TextViewx TextView: IT", "txtsizeTextView1x TextView: Head Office" })
            Assert.Contains(shown, output);
        // A fresh run is needed for the toast, because the sign-in toast is printed before the
        // final screen that LastScreen keeps.
        Assert.Contains("toast: Successfully", Run(Rahim));
    }

    [Fact]
    public void SignInRefusedToastsTheServersMessage()
    {
        var wrong = Run("type txtEmail rahim@norrevia.net\ntype txtpassword rahim\nclick NewLoginBtn");
        Assert.Contains("toast: Wrong Password !", wrong);
        Assert.StartsWith("== MainActivity", LastScreen(wrong));
        // An email with no employee entry gets the service's first refusal.
        Assert.Contains("toast: Email Not Found !", Run("type txtEmail rahim\ntype txtpassword rahim123\nclick NewLoginBtn"));
    }

    [Fact]
    public void AttendanceShowsTodaysFirstAndLastPunch()
    {
        var output = LastScreen(Run(Rahim + "click btnAttandance"));
        Assert.Contains("in1 TextView: 08:47", output);
        Assert.Contains("out1 TextView: 17:05", output);
        Assert.Contains("att TextView: Present", output);
    }

    [Fact]
    public void AttendanceWithoutPunchesShowsEachFallback()
    {
        // The fixture adds punches only for the first account, so the app gets an empty
        // AttendanceInfo here and shows its fallback for each field.
        var output = LastScreen(Run("type txtEmail nasrin@norrevia.net\ntype txtpassword nasrin123\nclick NewLoginBtn\nclick btnAttandance"));
        Assert.Contains("in1 TextView: In Punch No Available !", output);
        Assert.Contains("out1 TextView: Out Punch No Available !", output);
        Assert.Contains("att TextView: Attendance Status No Available !", output);
    }

    [Fact]
    public void LeaveOpensTheLeaveLayout() => Assert.StartsWith("== AttandanceAct (leave)", LastScreen(Run(Rahim + "click btnLeave")));

    [Fact]
    public void MovementOpensTheMovementLayout() => Assert.StartsWith("== AttandanceAct (movement)", LastScreen(Run(Rahim + "click btnMovement")));

    [Fact]
    public void CanteenMealOrderIsPlacedAndTheFieldsClear()
    {
        // "select spinner1 1" picks the second item of the meal string-array, at position 1.
        var output = Run(Rahim + "click btnmeal\nselect spinner1 1\ntype txtmealtk 2\ntype txrmark less rice\nclick btnsubmitMealQty");
        Assert.Contains("toast: Meal Order Placed : 2 x Special Meal", output);
        Assert.Contains("txtmealtk EditText: \n  txrmark EditText: \n", LastScreen(output).Replace("\r", ""));
        // The service runs in another process, so its printed line is checked through the
        // fixture's captured output.
        lock (service.Printed) Assert.Contains("Meal order from rahim@norrevia.net: 2 x Special Meal (less rice)", service.Printed.ToString());
    }

    [Fact]
    public void CanteenMealWithoutQuantityIsNotSent()
    {
        Assert.Contains("toast: Please Input Meal Quantity !", Run(Rahim + "click btnmeal\ntype txrmark x\nclick btnsubmitMealQty"));
        // "2x" is not a whole number, so it is rejected just like an empty quantity box.
        Assert.Contains("toast: Please Input Meal Quantity !", Run(Rahim + "click btnmeal\ntype txtmealtk 2x\nclick btnsubmitMealQty"));
    }

    [Fact]
    public void BusinessCardBySmsSendsTheProfile()
    {
        Assert.Contains("toast: Business Card Sent To 01711000000", Run(Rahim + "click btnBusinessCard\ntype TextViewemail 01711000000\nclick btnsmsSend"));
        lock (service.Printed) Assert.Contains("SMS to 01711000000: Name : Abdur Rahim, Senior Engineer, IT, Head Office, Card No E-1024, rahim@norrevia.net", service.Printed.ToString());
    }

    [Fact]
    public void BusinessCardByEmailSendsTheProfile()
    {
        Assert.Contains("toast: Business Card E-mailed To karim@example.com", Run(Rahim + "click btnBusinessCard\ntype TextViewemail karim@example.com\nclick btnemailSend"));
        lock (service.Printed) Assert.Contains("E-mail to karim@example.com, subject Business Card Create: Name : Abdur Rahim", service.Printed.ToString());
    }

    [Fact]
    public void BusinessCardWithAnEmptyBoxSendsNothing()
        => Assert.DoesNotContain("toast:", LastScreen(Run(Rahim + "click btnBusinessCard\nclick btnsmsSend\nclick btnemailSend")));

    [Fact]
    public void AssetScanShowsTheAssetsDetails()
    {
        // The home screen's btnsmsSend leads to the screen with buttonDoScan; the line after the
        // click is the image file for the camera.
        var output = LastScreen(Run(Rahim + "click btnsmsSend\nclick buttonDoScan\n" + Barcode("AST-1001")));
        Assert.StartsWith("== BarCodeDetailsAct (BarcodeDetailsLayout)", output);
        foreach (var shown in new[] { "textViewAID_BarDetails TextView: AST-1001", "textViewANAME_BarDetails TextView: Laptop", "textViewCOST_BarDetails TextView: 85000", "textViewBYDATE_BarDetails TextView: 05-03-2016", "textViewCATEGORYNAME_BarDetails TextView: IT Equipment" })
            Assert.Contains(shown, output);
    }

    [Fact]
    public void AssetScanOfAnUnknownOrNoCodeToasts()
    {
        Assert.Contains("toast: Asset Not Found : AST-9999", Run(Rahim + "click btnsmsSend\nclick buttonDoScan\n" + Barcode("AST-9999")));
        // The empty line after the click is a cancelled scan, so the scanner yields null.
        Assert.Contains("toast: Could not scan.", Run(Rahim + "click btnsmsSend\nclick buttonDoScan\n\n"));
    }

    [Fact]
    public void EachScreenToastsACallThatFails()
    {
        string output;
        try
        {
            // Stopping right after sign-in makes five later calls fail to connect: meal, SMS,
            // e-mail, scan and, after backing out to the main screen, sign-in again.
            output = Run(Rahim + "stop\nclick btnmeal\ntype txtmealtk 2\nclick btnsubmitMealQty\nback\nclick btnBusinessCard\ntype TextViewemail 01711000000\nclick btnsmsSend\n"
                + "type TextViewemail karim@example.com\nclick btnemailSend\nback\nclick btnsmsSend\nclick buttonDoScan\n" + Barcode("AST-1001") + "\nback\nback\nback\nclick NewLoginBtn");
        }
        finally { service.Start(); }
        // Splitting on the message gives one more piece than it has matches, so five toasts give
        // six pieces.
        Assert.Equal(5, output.Split(new[] { "toast: Error: ConnectFailure" }, StringSplitOptions.None).Length - 1);
        // Failed sign-in leaves the app on the main activity.
        Assert.StartsWith("== MainActivity", LastScreen(output));
    }
}
