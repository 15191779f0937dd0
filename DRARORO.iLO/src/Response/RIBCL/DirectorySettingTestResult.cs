/*
 * Holds the outcome of a directory settings test from a RIBCL response: an array of TestResult
 * entries, each naming a test with its status and description as strings.
 */
namespace DRARORO.iLO.Response.RIBCL
{
    public class DirectorySettingTestResult : ReturnStatus
    {
        public TestResult[] DirectoryTestResult { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class TestResult
    {
        public string Test {get; internal set; }
        public string Status {get; internal set; }
        public string Description { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
