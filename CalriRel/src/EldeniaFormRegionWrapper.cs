/*
 * A form region wrapper whose constructor adds nothing to the base class's own setup.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Vbe.Interop.Forms;

namespace CalriRel
{
    class EldeniaFormRegionWrapper : BaseFormRegionWrapper
    {
        public EldeniaFormRegionWrapper()
            : base()
        {
        }

    }
}
