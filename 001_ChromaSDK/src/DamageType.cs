/*
 * Picks the text style for a damage number: GetFontStyleForDamageType returns the first fontStyles
 * entry whose type matches, after writing the normal or critical font and the shared critical
 * gradient into it, or null if no entry matches.
 */
using System;
using TMPro;
using UnityEngine;

public class DamageType : MonoBehaviour
{
	public enum Type { NORMAL = 0, FIRE = 1, ICE = 2, POISON = 3, LIGHTNING = 4, HEAL = 5, DEFENSE = 6};
	public enum Modifier { NORMAL = 0, CRITICAL = 1, CRIT = CRITICAL};
	
	public TMP_FontAsset normalTextFont;
	public TMP_FontAsset criticalTextFont;
	
	public TMP_ColorGradient criticalGradient;
	
	public DamageFont[] fontStyles;
	
	public DamageFont GetFontStyleForDamageType(Type type, Modifier mod)
	{
		foreach(var f in fontStyles)
		{
			if(f.type == type)
			{
				// DamageFont is a class, so this writes into the stored entry itself, and the font
				// stays set until the next lookup.
				f.font = mod == Modifier.NORMAL ? normalTextFont : criticalTextFont;
				f.critGradient = criticalGradient;
				return f;
			}
		}
		return null;
	}
}

[Serializable]
public class DamageFont
{
	public DamageType.Modifier mod;
	public DamageType.Type type;

	public Color fontColor;
	public Color shadowColor;
	[HideInInspector]
	public TMP_FontAsset font;
	public TMP_ColorGradient critGradient;
}
