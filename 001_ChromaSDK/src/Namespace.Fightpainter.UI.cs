// The game's own namespace Fightpainter.UI, named by a using line in ExtrasPanel.cs.
// Nothing there needs a type from it (all resolve in the global namespace), so it declares none.
namespace Fightpainter.UI
{
}
