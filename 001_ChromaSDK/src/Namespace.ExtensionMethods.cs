// The game's own namespace ExtensionMethods, named by a using line in FPBaseUI.cs and FPNavigationGroup.cs.
// Nothing there needs a type from it (all resolve in the global namespace), so it declares none.
namespace ExtensionMethods
{
}
