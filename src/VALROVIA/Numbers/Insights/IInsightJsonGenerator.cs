/*
 * Contract whose GenerateJsonForReport takes no input and returns one string.
 */
namespace VALROVIA.Numbers.Insights
{
    public interface IInsightJsonGenerator
    {
        string GenerateJsonForReport();
    }
}
