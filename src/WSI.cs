namespace Melnevik
{
    /// <summary>
    /// Number formatting shared by the windows' axis labels.
    /// </summary>
    public static class WSI
    {
        /// <summary>
        /// Cuts n to the given number of decimal digits (toward zero) and returns it as text.
        /// </summary>
        public static string ConverToString(double n, int digit)
        {
            double k = System.Math.Pow(10, digit);
            int truncated = (int)(n * k);
            return (truncated / k).ToString();
        }
    }

    /// <summary>
    /// The off-line scope that the trace analysis classes keep a reference to.
    /// </summary>
    public class SBOffLinescope
    {
    }
}
