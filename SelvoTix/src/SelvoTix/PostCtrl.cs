/*
 * Defines an empty user control with only the designer-style component container and its disposal.
 */
#region Global using

using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace SelvoTix
{
    public class PostCtrl : UserControl
    {
        #region Release Resources

        /// <summary>
        /// Release the components resource.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose call, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Code of Components
        private IContainer components = null;

        /// <summary>
        /// Initialize the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public PostCtrl()
        {
            // This creates the container, so components is already set by the time Dispose runs.
            InitializeComponent();
        }
    }
}
