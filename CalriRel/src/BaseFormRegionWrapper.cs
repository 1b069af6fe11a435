using Microsoft.Vbe.Interop.Forms;

namespace CalriRel
{
	/// <summary>
	/// The base of the add-in's form-region wrappers: the region's Microsoft Forms user form, on
	/// which a wrapper lays out its controls.
	/// </summary>
	class BaseFormRegionWrapper
	{
		protected UserForm UserForm;
	}
}
