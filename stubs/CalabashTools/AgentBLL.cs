// Stand-in for the maker's usage-report agent (CalabashTools.Agent), which no registry serves:
// it contacts nothing.
namespace CalabashTools.Agent
{
    public class AgentBLL
    {
        public static void StartAgent(string userId, int productId, string productName, string channel, string version)
        {
        }
    }
}
