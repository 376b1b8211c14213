/*
 * An obstacle that bends when struck and can shatter on landing. GroundImpact spawns debris,
 * shakes the camera, knocks back nearby characters, bends the icicle and may call Die depending on
 * shatter. DieEffects replaces the base fade with a sound chance, debris and hiding the renderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Icicle : Obstacle {

    public enum Shatter {
        SHATTER_RANDOM,
        SHATTER,
        DONT_SHATTER,
        /// <summary>
        /// Yes and No are aliases of SHATTER and DONT_SHATTER and compare equal to them.
        /// </summary>
        Yes = SHATTER,
        No = DONT_SHATTER
    };

    public Sprite initialSprite;
    public SpriteRenderer snowBed;
    public Shatter shatter;
    public RndGenerator rndGenerator;

    //SFX
    public AudioClip sndIcicleFall;

    public void Awake() {
        this.rndGenerator = new RndGenerator();
    }

    /// <summary>
    /// The initial sprite is set after base.Start, which would otherwise leave the sprite chosen
    /// from the health stages.
    /// </summary>
    public override void Start() {
        base.Start();
        this._renderer.sprite = initialSprite;
    }

    public override void stumbleEffects(Vector2 collisionVelocity) {
        DamageObstacle(8, collisionVelocity);
        StartCoroutine(BendFromCollision(collisionVelocity));
    }

    public override void weaponCollisionEffects(Vector2 collisionVelocity, Weapon weapon) {
        StartCoroutine(BendFromCollision(collisionVelocity));
    }

    public void Bend(float force) {
        this.StartCoroutine(this.BendFromCollision(new Vector2(force, 0)));
    }

    /// <summary>
    /// Strength starts at minus a third of the x speed and shrinks by 0.86 each frame until its
    /// size is 8 or less; x = -300 gives 100 and lasts 17 frames, while an x speed of 24 or less
    /// never bends.
    /// </summary>
    private IEnumerator BendFromCollision(Vector2 collisionVelocity) {
        float bendStrenght = -(collisionVelocity.x / 3);
        float friction = 0.86f;

        while(Mathf.Abs(bendStrenght) > 8) {
            transform.rotation = Quaternion.Euler(transform.eulerAngles.Offset(0, 0, -bendStrenght * Time.deltaTime));
            bendStrenght *= friction;

            yield return null;
        }
    }

    public void GroundImpact() {
        SpawnDebris(false, new Vector2(rndGenerator.Range(-150, 150), rndGenerator.Range(100, 200)), this.transform.position, 1.2f);
        Camera.main.Shake(0.7f,0.7f, 0.25f);
        VFXManager.instance.PlayEffect(VFXManager.effects.GROUND_RING, this.transform.position);

        Vector2 impact = new Vector2(rndGenerator.Range(-500, 500), rndGenerator.Range(50, 150));        
        Bend(impact.x);

        this._renderer.sprite = destructionStagesSprites[0];
        var charactersInRange = StageManager.instance.GetCharactersInRadius(this.transform.position, 35, 20);

        // The push vector runs from the icicle to the character and is not normalised, so
        // characters farther away get a larger knockback.
        foreach(var c in charactersInRange) {
            Vector2 pushDirection = new Vector2(c.transform.position.x - this.transform.position.x, c.transform.position.y - this.transform.position.y);
            float pushForce = 40.0f;
            if (c.CanTakeDamage(Character.HitType.KNOCKBACK)) {
                c.GotHit(false, 4.0f, pushDirection * pushForce, Character.HitType.KNOCKBACK, false, true);
            }            
        }

        if(this.shatter == Shatter.SHATTER_RANDOM) {
            int a;
            // In random mode, a roll above 40 shatters the icicle.
            if((a = this.rndGenerator.RangeI(1, 101)) > 40) {
                this.Die(impact, null);
            }
        } else if(this.shatter == Shatter.SHATTER) {
            this.Die(impact, null);
        }
    }

    protected override IEnumerator DieEffects(Vector2 speedAtImpact) {
        float playChance = 1.0f;
        // If the destruction sound is already playing, playChance stays 1 and it plays again;
        // otherwise it plays only for a draw above 0.6.
        if(!SoundManager.instance.isSingleSfxPlaying(this.destructionSfx)) {
            playChance = Random.Range(0.0f, 1.0f);
        }

        if(playChance > 0.6f) {
            SoundManager.instance.PlaySingleSfx(1, false, this.destructionSfx, 0.75f, 1.25f);
        }        

        yield return new WaitForSeconds(this.rndGenerator.Range(0.016f, 0.064f));
        this.SpawnDebris(true, speedAtImpact * 1.5f, this.transform.position, 2.2f);

        yield return null;

        // Revivable icicles are only hidden so Revive can show them again; others are destroyed
        // 2.5 seconds later.
        if(isRevivable) {
            // Disable draw
            _renderer.enabled = false;
        } else {
            _renderer.enabled = false;
            yield return new WaitForSeconds(2.5f);
            Destroy(gameObject);
        }
    }
}
