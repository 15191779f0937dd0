/*
 * Runs event log, IML, alert mail, remote syslog and message-info cmdlets once over two
 * connections, $c4 and $c5, set up by ConnectionTests.OnBoth with "2.50". One call such as
 * Get-HPEiLOEventLog $c4, $c5 produces one result per connection. Paired assertions therefore
 * expect the same data in each protocol's own vocabulary, for example "N" versus "No" or "Caution"
 * versus "Warning". Count matches whole trimmed lines, so "exactly twice" checks are not fooled by
 * substrings.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Event logs, alert mail, remote syslog and message info against a RIBCL ($c4) and a Redfish ($c5) stand-in.
/// </summary>
public class EventLogAndAlertTests
{
    static string Run(string script) => ConnectionTests.OnBoth(script, "2.50");

    /// <summary>
    /// Splits on '\n' and trims each line, which drops indentation and a trailing '\r'. It then
    /// counts exact matches: for "entries=0\r\nentries=0\r\n" and "entries=0" it returns 2.
    /// </summary>
    static int Count(string output, string text) => output.Split('\n').Count(line => line.Trim() == text);

    [Fact]
    public void GetEventLogReturnsTheStoredEntries()
    {
        // The leading '' makes the left operand a string, so EventCode is concatenated with '/'
        // instead of being added to it as a number.
        string output = Run("Get-HPEiLOEventLog $c4, $c5 | ForEach-Object { $_.Description + ': ' + (($_.EventLog | ForEach-Object { '' + $_.EventCode + '/' + $_.Severity }) -join ',') }");
        // Both logs hold codes 26 and 47; RIBCL reports their severities as Informational/Caution
        // and Redfish as OK/Warning.
        Assert.Contains("iLO Event Log: 26/Informational,47/Caution", output);
        Assert.Contains("iLO Event Log: 26/OK,47/Warning", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void GetIMLReadsHexadecimalCodesOnRIBCL()
    {
        string output = Run("Get-HPEiLOIML $c4, $c5 | ForEach-Object { $_.Description + ': ' + (($_.IMLLog | ForEach-Object { '' + $_.EventCode + '/' + $_.Class }) -join ',') }");
        // The second entry's code differs between the two lines (10 and 3), so each assertion
        // matches only one connection.
        Assert.Contains("Integrated Management Log: 1/33,10/32", output);
        Assert.Contains("Integrated Management Log: 1/33,3/32", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ClearEventLogEmptiesTheLog()
    {
        string output = Run(@"
            Clear-HPEiLOEventLog $c4, $c5 -Confirm:$false
            Get-HPEiLOEventLog $c4, $c5 | ForEach-Object { 'entries=' + ($_.EventLog | Measure-Object).Count }");
        // Both connections must print exactly "entries=0", once each.
        Assert.Equal(2, Count(output, "entries=0"));
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ClearIMLEmptiesTheLog()
    {
        string output = Run(@"
            Clear-HPEiLOIML $c4, $c5 -Confirm:$false
            Get-HPEiLOIML $c4, $c5 | ForEach-Object { 'entries=' + ($_.IMLLog | Measure-Object).Count }");
        Assert.Equal(2, Count(output, "entries=0"));
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ClearIMLAsRawRequestShowsTheCommandAndClearsNothing()
    {
        // With RawRequest, each connection prints its request (the CLEAR_IML element and the
        // Redfish ClearLog action path) and nothing is cleared. Both logs still hold their two
        // starting entries afterwards.
        string output = Run(@"
            Clear-HPEiLOIML $c4, $c5 -Confirm:$false -OutputType RawRequest
            Get-HPEiLOIML $c4, $c5 | ForEach-Object { 'entries=' + ($_.IMLLog | Measure-Object).Count }");
        Assert.Contains("<CLEAR_IML />", output);
        Assert.Contains("/redfish/v1/Systems/1/LogServices/IML/Actions/LogService.ClearLog/", output);
        Assert.Equal(2, Count(output, "entries=2"));
    }

    [Fact]
    public void SetAlertMailSettingChangesWhatGetAlertMailSettingShows()
    {
        string output = Run(@"
            Get-HPEiLOAlertMailSetting $c4, $c5 | ForEach-Object { 'before=' + $_.AlertMailEnabled + ',' + $_.AlertMailSMTPPort }
            Set-HPEiLOAlertMailSetting $c4, $c5 -AlertMailEnabled Yes -AlertMailEmail ops@example.com -AlertMailSenderDomain example.com -AlertMailSMTPServer smtp.example.com -AlertMailSMTPPort 587
            Get-HPEiLOAlertMailSetting $c4, $c5 | ForEach-Object { 'after=' + $_.AlertMailEnabled + ',' + $_.AlertMailEmail + ',' + $_.AlertMailSenderDomain + ',' + $_.AlertMailSMTPServer + ',' + $_.AlertMailSMTPPort }");
        // RIBCL answers N/Y where Redfish answers No/Yes, so each generation has its own before
        // and after line.
        Assert.Contains("before=N,25", output);
        Assert.Contains("before=No,25", output);
        Assert.Contains("after=Y,ops@example.com,example.com,smtp.example.com,587", output);
        Assert.Contains("after=Yes,ops@example.com,example.com,smtp.example.com,587", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetRemoteSyslogPairsEachValueWithItsConnection()
    {
        string output = Run(@"
            Get-HPEiLORemoteSyslog $c4, $c5 | ForEach-Object { 'before=' + $_.RemoteSyslogEnabled + ',' + $_.RemoteSyslogPort }
            Set-HPEiLORemoteSyslog $c4, $c5 -RemoteSyslogEnabled Yes -RemoteSyslogServer a.example.com, b.example.com -RemoteSyslogPort 1514
            Get-HPEiLORemoteSyslog $c4, $c5 | ForEach-Object { 'after=' + $_.RemoteSyslogEnabled + ',' + $_.RemoteSyslogServer + ',' + $_.RemoteSyslogPort }");
        // Both controllers start disabled on port 514.
        Assert.Equal(2, Count(output, "before=No,514"));
        Assert.Contains("after=Yes,a.example.com,1514", output);
        Assert.Contains("after=Yes,b.example.com,1514", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetWithNoneOfItsParametersIsRefused()
    {
        // With no setting parameters, each call writes one error line naming its connection, so
        // exactly two such lines appear.
        string output = Run("Set-HPEiLORemoteSyslog $c4; Set-HPEiLORemoteSyslog $c5");
        Assert.Equal(2, output.Split('\n').Count(line => line.StartsWith("[error] [127.0.0.1:")));
    }

    /// <summary>
    /// Each row sends through $c5 and reads the log that send writes to.
    /// </summary>
    [Theory]
    [InlineData("Send-HPEiLOTestAlertMail $c5", "(Get-HPEiLOEventLog $c5).EventLog", "AlertMail test message sent.")]
    [InlineData("Send-HPEiLORemoteSyslog $c5", "(Get-HPEiLOEventLog $c5).EventLog", "Remote syslog test message sent.")]
    [InlineData("Send-HPEiLOSystemRecoveryEvent $c5 -Confirm:$false", "(Get-HPEiLOIML $c5).IMLLog", "System Recovery Event: the operating system is being recovered.")]
    public void SendLeavesAnEntryInTheLog(string send, string log, string message)
    {
        // The doubled braces are C# interpolation escapes, so PowerShell receives single braces.
        string output = Run($"{send}\n{log} | ForEach-Object {{ 'entry=' + $_.Id + ',' + $_.Message }}");
        // The logs start with two entries, so the entry each send adds has Id 3.
        Assert.Contains("entry=3," + message, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void FeaturesTheRIBCLGenerationLacksAreRefused()
    {
        // The comma operator collects the four $c4 results into one array, so ForEach-Object
        // prints a line for each.
        string output = Run(@"
            (Send-HPEiLOTestAlertMail $c4), (Send-HPEiLORemoteSyslog $c4), (Send-HPEiLOSystemRecoveryEvent $c4 -Confirm:$false), (Get-HPEiLORedfishMessageInfo $c4) |
                ForEach-Object { 'refused=' + $_.Status + ',' + $_.StatusInfo.Category }");
        // All four must fail with ERROR status and the FeatureSupportability category.
        Assert.Equal(4, Count(output, "refused=ERROR,FeatureSupportability"));
    }

    [Fact]
    public void GetRedfishMessageInfoResolvesIdsThroughTheMessageTable()
    {
        string output = Run(@"
            $all = Get-HPEiLORedfishMessageInfo $c5
            'all=' + $all.Status + ',' + $all.ResetRequired.Severity + ',' + $all.Success.Message
            (Get-HPEiLORedfishMessageInfo $c5 -MessageID propertyvalue).MessageInfo | ForEach-Object { 'id=' + $_.MessageID + ',' + $_.NumberOfArgs }
            'missing=' + (Get-HPEiLORedfishMessageInfo $c5 -MessageID NoSuchMessage).StatusInfo.Message");
        Assert.Contains("all=OK,Warning,Successfully Completed Request", output);
        Assert.Contains("id=PropertyValueNotInList,2", output);
        Assert.Contains("id=PropertyValueTypeError,2", output);
        // Only the id is checked here; the argument count after the comma is not.
        Assert.Contains("id=PropertyValueFormatError,", output);
        // An unknown id comes back as a "not found" message in StatusInfo, not as an error line.
        Assert.Contains("missing=NoSuchMessage is not found.", output);
        Assert.DoesNotContain("[error]", output);
    }
}
