using System.Windows.Forms;

namespace SetupCustomAction
{
    /// <summary>
    /// Asks which desktop shortcuts setup creates.
    /// </summary>
    public partial class FrmShortCuts : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FrmShortCuts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the OutBook option
        /// </summary>
        public bool OutbookVisible
        {
            set { chkOutbook.Visible = value; }
        }

        /// <summary>
        /// OutBook shortcut chosen
        /// </summary>
        public bool Outbook
        {
            get { return chkOutbook.Checked; }
        }

        /// <summary>
        /// Travel Center shortcut chosen
        /// </summary>
        public bool TravelCenter
        {
            get { return chkTravelCenter.Checked; }
            set { chkTravelCenter.Checked = value; }
        }

        /// <summary>
        /// Portfolio shortcut chosen
        /// </summary>
        public bool Portfolio
        {
            get { return chkPortfolio.Checked; }
        }
    }
}
