/*
 * Supplies the scan-result texts as an array that is built anew from the resources on every read.
 */
using MiveTo.Properties;

namespace MiveTo
{
    public static class Constants
    {
        /// <summary>
        /// The result texts, indexed by ScannerService.ProcessTageResultEnum.
        /// </summary>
        public static string[] ScanResultTexts
        {
            get
            {
                // Entries are looked up by position, so they must stay in this order. Position 19
                // is filled by strTooManyQueued, and the array holds 23 entries, numbered 0 to 22.
                return new string[]
                {
                    Resources.ScanResultText00, Resources.ScanResultText01, Resources.ScanResultText02,
                    Resources.ScanResultText03, Resources.ScanResultText04, Resources.ScanResultText05,
                    Resources.ScanResultText06, Resources.ScanResultText07, Resources.ScanResultText08,
                    Resources.ScanResultText09, Resources.ScanResultText10, Resources.ScanResultText11,
                    Resources.ScanResultText12, Resources.ScanResultText13, Resources.ScanResultText14,
                    Resources.ScanResultText15, Resources.ScanResultText16, Resources.ScanResultText17,
                    Resources.ScanResultText18, Resources.strTooManyQueued, Resources.ScanResultText20,
                    Resources.ScanResultText21, Resources.ScanResultText22
                };
            }
        }
    }
}
