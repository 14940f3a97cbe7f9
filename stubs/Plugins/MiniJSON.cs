// Stand-in for the MiniJSON plug-in: EquipmentAndStore only names the namespace in a using line.
// A namespace holding no type is not visible from another assembly, so it holds one empty internal class.
namespace MiniJSON
{
	internal static class NamespaceMarker
	{
	}
}
