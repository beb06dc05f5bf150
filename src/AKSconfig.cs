namespace AKSconfig
{
    /// <summary>
    /// Configuration holder that LORSATO creates with each instance. No member of it is used yet.
    /// </summary>
    public class AKSconfig
    {
    }
}
