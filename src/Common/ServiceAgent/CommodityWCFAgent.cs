namespace Common.ServiceAgent.CommodityWCFAgent
{
    /// <summary>Agent over the service's Commodity operations (each operation in its synchronous and callback forms).</summary>
    public partial class CommodityWCFAgent : AgentBase
    {
    }
}
