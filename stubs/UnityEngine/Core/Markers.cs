// Stand-in for the UnityEngine.Rendering and UnityEngine.PlayerLoop namespaces (Unity engine): the game
// imports them but uses none of their types; one internal type each makes the namespaces exist.
namespace UnityEngine.Rendering
{
	/// <summary>Stand-in marker: the game imports this namespace but uses none of its types.</summary>
	internal static class CoreNamespaceMarker { }
}

namespace UnityEngine.PlayerLoop
{
	/// <summary>Stand-in marker: the game imports this namespace but uses none of its types.</summary>
	internal static class CoreNamespaceMarker { }
}
