/*
 * Holds a character's on/off status flags and raises that flag's change event on every assignment,
 * even when the value stays the same. SetStatus and GetStatus convert the flags to and from an int
 * bitmask, with bits 0 to 14 in declaration order, so a whole status fits in one number. The fire
 * and ice tags follow their own rule: setting one to true while it is already true consumes it.
 * That raises the event with consumed true and then clears the tag. isBeingPushedToImpale and
 * slowAmount are plain fields with no event and no bit.
 */
using UnityEngine;

public sealed class StatusEffects
{

    #region Variables
    private bool _vulnerable;
    private bool _invulnerable;
    private bool _overpowered;
    private bool _slowed;
    private bool _stunned;
    private bool _defending;
    private bool _hooked;
    private bool _undying;
    private bool _immobile;
    private bool _burning;
    private bool _impaled;
    /// <summary>
    /// Plain public field: no event, no bitmask bit, and ClearAllStatus leaves it alone.
    /// </summary>
    public bool isBeingPushedToImpale;
    
    private bool _taggedFire;
    private bool _taggedIce;
    
    private bool _deathMarked;
    private bool _deepFrozen;
    #endregion Variables

	//event delegates
	public delegate void VulnerableStatusChanged ( bool vulnerable );
	public delegate void InvulnerableStatusChanged ( bool vulnerable );
    public delegate void OverpoweredStatusChanged ( bool overpowered );
    public delegate void SlowedStatusChanged ( bool slowed );
    public delegate void StunnedStatusChanged ( bool stunned );
    public delegate void DefendingStatusChanged ( bool stunned );
    public delegate void HookedStatusChanged ( bool stunned );
    public delegate void UndyingStatusChanged ( bool undying );
    public delegate void ImmobileStatusChanged (bool immobile);
    public delegate void BurningStatusChanged (bool burning);
    public delegate void ImpaledStatusChanged (bool burning);

    /// <summary>
    /// The second argument is true only when the tag was consumed by assigning true to a tag that
    /// was already true.
    /// </summary>
    public delegate void TagFireStatusChanged (bool taggedFire, bool consumed);
    public delegate void TagIceStatusChanged (bool taggedIce, bool consumed);
    public delegate void DeathMarkedStatusChanged (bool deathMarked);
    public delegate void DeepFrozenStatusChanged (bool deepFrozen);

    //events
    public event VulnerableStatusChanged OnVulnerableStatusChanged;
    public event InvulnerableStatusChanged OnInvulnerableStatusChanged;
    public event OverpoweredStatusChanged OnOverpoweredStatusChanged;
    public event SlowedStatusChanged OnSlowedStatusChanged;
    public event StunnedStatusChanged OnStunnedStatusChanged;
    public event DefendingStatusChanged OnDefendingStatusChanged;
    public event HookedStatusChanged OnHookedStatusChanged;
    public event UndyingStatusChanged OnUndyingStatusChanged;
    public event ImmobileStatusChanged OnImmobileStatusChanged;
    public event BurningStatusChanged OnBurningStatusChanged;
    public event ImpaledStatusChanged OnImpaledStatusChanged;
    public event TagFireStatusChanged OnTagFireStatusChanged;
    public event TagIceStatusChanged OnTagIceStatusChanged;
    public event DeathMarkedStatusChanged OnDeathMarkedStatusChanged;
    public event DeepFrozenStatusChanged OnDeepFrozenStatusChanged;

    /// <summary>
    /// Defaults to 1 and is not touched by ClearAllStatus, SetStatus or GetStatus.
    /// </summary>
    public float slowAmount = 1.0f;

	#region getterAndSetter
	public bool vulnerable
	{ 
		get {return _vulnerable;}
		// The field is stored before the handler runs, so a handler that reads the getter sees the
		// new value.
		set {_vulnerable = value; if( OnVulnerableStatusChanged != null) OnVulnerableStatusChanged( _vulnerable ); }
	}

	public bool invulnerable
	{ 
		get {return _invulnerable;}
		set {_invulnerable = value; if( OnInvulnerableStatusChanged != null) OnInvulnerableStatusChanged( _invulnerable ); }
	}

    public bool overpowered
    {
        get { return _overpowered; }
        set { _overpowered = value; if (OnOverpoweredStatusChanged != null) OnOverpoweredStatusChanged(_overpowered); }
    }

    public bool slowed
    {
        get { return _slowed; }
        set { _slowed = value; if (OnSlowedStatusChanged != null) OnSlowedStatusChanged(_slowed); }
    }

    public bool stunned
    {
        get { return _stunned; }
        set { _stunned = value; if (OnStunnedStatusChanged != null) OnStunnedStatusChanged(_stunned); }
    }
    public bool defending
    {
        get { return _defending; }
        set { _defending = value; if (OnDefendingStatusChanged != null) OnDefendingStatusChanged(_defending); }
    }
    public bool hooked
    {
        get { return _hooked; }
        set { _hooked = value; if (OnHookedStatusChanged != null) OnHookedStatusChanged(_hooked); }
    }
    public bool undying
    {
        get { return _undying; }
        set { _undying = value; if (OnUndyingStatusChanged != null) OnUndyingStatusChanged(_undying); }
    }
    public bool immobile
    {
        get { return _immobile; }
        set { _immobile = value; if (OnImmobileStatusChanged != null) OnImmobileStatusChanged(_immobile); }
    }
    public bool burning
    {
        get { return _burning; }
        set { _burning = value; if (OnBurningStatusChanged != null) OnBurningStatusChanged(_burning); }
    }
    public bool impaled
    {
        get { return _impaled; }
        set { _impaled = value; if (OnImpaledStatusChanged != null) OnImpaledStatusChanged(_impaled); }
    }
    public bool taggedFire
    {
        get { return _taggedFire; }
        set 
        {
            // Example: with _taggedFire true, assigning true gives consumed true and fires (true,
            // true); the nested assignment of false then fires (false, false). Assigning true
            // while the tag is false fires only (true, false).
            bool consumed = (_taggedFire && value == true);
            _taggedFire = value;

            if (OnTagFireStatusChanged != null)
                OnTagFireStatusChanged(_taggedFire, consumed); 

            // The nested assignment cannot recurse further, because assigning false always gives
            // consumed false.
            if (consumed)
                taggedFire = false;
        }
    }
    public bool taggedIce
    {
        get { return _taggedIce; }
        set 
        {
            // Same consume rule as taggedFire: true assigned onto true fires (true, true) and then
            // (false, false).
            bool consumed = (_taggedIce && value == true);
            _taggedIce = value;

            if (OnTagIceStatusChanged != null)
                OnTagIceStatusChanged(_taggedIce, consumed); 

            if (consumed)
                taggedIce = false;
        }
    }
    public bool deathMarked
    {
        get { return _deathMarked; }
        set { _deathMarked = value; if (OnDeathMarkedStatusChanged != null) OnDeathMarkedStatusChanged(_deathMarked); }
    }
    public bool deepFrozen
    {
        get { return _deepFrozen; }
        set { _deepFrozen = value; if (OnDeepFrozenStatusChanged != null) OnDeepFrozenStatusChanged(_deepFrozen); }
    }
	#endregion getterAndSetter

	#region publicFuncs
    /// <summary>
    /// Sets every flag except invulnerable and immobile to false through its setter, so each of
    /// those events fires with false.
    /// </summary>
    public void ClearAllStatus()
    {
        vulnerable = false;
        stunned = false;
        overpowered = false;
        slowed = false;
        defending = false;
        hooked = false;
        undying = false;
        burning = false;
        impaled = false;
        taggedFire = false;
        taggedIce = false;
        deathMarked = false;
        deepFrozen = false;
    }

    /*
     * Use bit shifting to read the current status from a bitmask
     */
    public void SetStatus(int status)
    {
        // Every flag is assigned through its setter, so events fire even for bits that did not
        // change. For example, status 17 (bits 0 and 4) makes vulnerable and stunned true and the
        // other flags false.
        vulnerable =    ((status & (1 << 0)) != 0);
        invulnerable =  ((status & (1 << 1)) != 0);
        overpowered =   ((status & (1 << 2)) != 0);
        slowed =        ((status & (1 << 3)) != 0);
        stunned =       ((status & (1 << 4)) != 0);
        defending =     ((status & (1 << 5)) != 0);
        hooked =        ((status & (1 << 6)) != 0);
        undying =       ((status & (1 << 7)) != 0);
        immobile =      ((status & (1 << 8)) != 0);
        burning =       ((status & (1 << 9)) != 0);
        impaled =       ((status & (1 << 10)) != 0);
        // A set bit 11 or 12 while that tag is already true keeps the tag as it is, so reapplying
        // the same mask does not consume it.
        bool fireBit =  ((status & (1 << 11)) != 0);
        // With _taggedFire true and bit 11 set, nothing is assigned and no event fires. With bit
        // 11 clear, the tag is set false and fires (false, false).
        if (!(fireBit && _taggedFire))
            taggedFire = fireBit;
        bool iceBit =   ((status & (1 << 12)) != 0);
        if (!(iceBit && _taggedIce))
            taggedIce = iceBit;
        deathMarked =   ((status & (1 << 13)) != 0);
        deepFrozen =    ((status & (1 << 14)) != 0);
    }

    /*
     * Pack the current status into a bitmask
     */
    public int GetStatus()
    {
        // Reads through the getters and sets one bit per true flag, matching SetStatus bit for
        // bit. For example, vulnerable and stunned give 1 | 16 = 17. Bits 15 and above stay 0.
        int status = 0;
        if (vulnerable)  
            status |= 1 << 0;

        if (invulnerable)  
            status |= 1 << 1;

        if (overpowered)  
            status |= 1 << 2;

        if (slowed)  
            status |= 1 << 3;

        if (stunned)  
            status |= 1 << 4;

        if (defending)  
            status |= 1 << 5;

        if (hooked)  
            status |= 1 << 6;

        if (undying)  
            status |= 1 << 7;

        if (immobile)  
            status |= 1 << 8;

        if (burning)  
            status |= 1 << 9;

        if (impaled)  
            status |= 1 << 10;

        if (taggedFire)  
            status |= 1 << 11;

        if (taggedIce)  
            status |= 1 << 12;

        if (deathMarked)  
            status |= 1 << 13;

        if (deepFrozen)  
            status |= 1 << 14;

        return status;
    }
    #endregion publicFuncs
}
