// The game's own namespace FPInput, named by a using line in StageSelectPanel.cs.
// Nothing there needs a type from it (all resolve in the global namespace), so it declares none.
namespace FPInput
{
}
