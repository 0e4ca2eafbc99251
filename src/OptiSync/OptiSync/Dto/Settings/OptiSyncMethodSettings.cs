/*
 * Per-method values copied into each request; MethodId selects the entry, and LoggMessages turns
 * request logging on.
 */
namespace OptiSync.Dto.Settings
{
    public class OptiSyncMethodSettings
    {
        public Method MethodId { get; set; }
        public int ResponseType { get; set; }
        public int Priority { get; set; }
        public bool LoggMessages { get; set; }
    }
}
