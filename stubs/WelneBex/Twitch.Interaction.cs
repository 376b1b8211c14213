// Stand-in for WelneBex.Twitch (the game's Twitch chat library), its link to the game's
// TwitchInteraction component. Kept out of the build (.pending) until TwitchInteraction.cs
// compiles; then rename to .cs.
namespace WelneBex
{
	public partial class Twitch
	{
		public TwitchInteraction twitchInteraction;
	}
}
