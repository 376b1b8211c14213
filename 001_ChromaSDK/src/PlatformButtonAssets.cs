/*
 * Bundles eight prompt sprites into one serializable set and holds three such sets, one per
 * platform; each set exists from construction, though its sprites stay null until assigned.
 */
using System;
using UnityEngine;

/// <summary>Button prompt sprites for each input platform (GameInputManager.buttonAssets).</summary>
[Serializable]
public class PlatformButtonAssets
{
	[Serializable]
	public class ButtonSprites
	{
		public Sprite confirmButton;
		public Sprite cancelButton;
		public Sprite onlineButton;
		public Sprite detailsButton;
		public Sprite navLeftButton;
		public Sprite navLefPressed;
		public Sprite navRightButton;
		public Sprite navRightPressed;
	}

	/// <summary>
	/// Created here, so reading a platform's set never meets a null set.
	/// </summary>
	public ButtonSprites playstationButtons = new ButtonSprites();
	public ButtonSprites xboxButtons = new ButtonSprites();
	public ButtonSprites pcButtons = new ButtonSprites();
}
