namespace Common.ServiceAgent.FPSWCFAgent
{
    /// <summary>Agent over the service's FPS operations (each operation in its synchronous and callback forms).</summary>
    public partial class FPSWCFAgent : AgentBase
    {
    }
}
