using System.Windows.Forms;

namespace BraleMex.Classes.Objects
{
    /// <summary>
    /// One top-up of a batch. The static members are shared by every ThreadTopupBatch: the
    /// screen's lists, result box and execute button, and the batch counters.
    /// </summary>
    public class TopupBatchObject
    {
        public static ListView lvwInput;
        public static ListView lvwOutput;
        public static RichTextBox rtbResult;
        public static Button btnExecute;

        public static int TOPUPBATCH_COUNT = 0;
        public static int TOPUPBATCH_EXECUTING = 0;
        public static int ERROR_TOPUP_COUNT = 0;

        public string product_type;
        public string topup_account;
        public int topup_value;
    }
}
