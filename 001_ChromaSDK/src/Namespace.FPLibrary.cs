// The game's own namespace FPLibrary, named by a using line in OnlinePanel.cs.
// Nothing there needs a type from it (all resolve in the global namespace), so it declares none.
namespace FPLibrary
{
}
