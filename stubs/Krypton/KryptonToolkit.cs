// Stand-in for ComponentFactory.Krypton.Toolkit (not served by any registry): the members that the
// project calls, on plain Windows Forms controls.
namespace ComponentFactory.Krypton.Toolkit {
	public enum PaletteMode { Global, Inherit, Office }
}
