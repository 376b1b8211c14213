/*
 * Clips a sprite to the shape of another sprite by feeding both textures to a mask shader. Start
 * gives this renderer its own copy of its material, renamed with a "(Mask)" suffix and switched to
 * the mask shader. If no mask was assigned, Start also looks one up from the parent upward.
 * LateUpdate then pushes both textures, their atlas rects and the sprite's placement relative to
 * the mask into that material every frame. Derived classes must call base.Start before touching
 * the material.
 */
using UnityEngine;

public class FPSpriteMask : MonoBehaviour
{
    private SpriteRenderer sprite;
    public SpriteRenderer mask;

    public virtual void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        if (mask == null)
        {
            // The search starts at the parent, so this object's own SpriteRenderer is never
            // picked; an unassigned mask therefore needs a parent object.
            mask = transform.parent.GetComponentInParent<SpriteRenderer>();
        }
        // The name is read before the copy, so the copy gets the original name plus "(Mask)".
        string materialName = GetComponent<Renderer>().material.name + "(Mask)";
        GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
        GetComponent<Renderer>().material.name = materialName;
        GetComponent<Renderer>().material.shader = Shader.Find("StrikersEdge/SpriteMask");
    }

    void LateUpdate()
    {
        // Until both renderers have sprites, the frame is skipped and the material keeps its
        // previous values.
        if (mask.sprite == null)
        {
            return;
        }

        if (sprite.sprite == null)
        {
            return;
        }

        Sprite maskSprite = mask.sprite;
        Sprite spriteRendererSprite = sprite.sprite;
        // Local position divided by texture width and height, because texelSize is 1/size; for
        // example x 0.5 on a 256-wide texture gives 0.5/256.
        Vector4 maskOffset = new Vector4(
            sprite.transform.localPosition.x * spriteRendererSprite.texture.texelSize.x,
            sprite.transform.localPosition.y * spriteRendererSprite.texture.texelSize.y,
            1f, 1f);
        // Offset of the sprite's lower-left corner inside the mask bounds as a fraction, then the
        // size ratio; mask min (0,0) size (2,2) and sprite min (0.5,0.5) size (1,1) give (0.25,
        // 0.25, 0.5, 0.5).
        Vector4 maskToSpriteUV = new Vector4(
            (sprite.bounds.min.x - mask.bounds.min.x) / mask.bounds.size.x,
            (sprite.bounds.min.y - mask.bounds.min.y) / mask.bounds.size.y,
            sprite.bounds.size.x / mask.bounds.size.x,
            sprite.bounds.size.y / mask.bounds.size.y);
        

        // Set attributes of the sprite material
        GetComponent<Renderer>().material.SetTexture("_MainTex", spriteRendererSprite.texture);
        GetComponent<Renderer>().material.SetTexture("MaskTexture", maskSprite.texture);
        GetComponent<Renderer>().material.SetVector("MaskUV", maskSprite.textureRect.NormalizeAndToVector4(maskSprite.texture.width, maskSprite.texture.height));
        GetComponent<Renderer>().material.SetVector("SpriteUV", spriteRendererSprite.textureRect.NormalizeAndToVector4(spriteRendererSprite.texture.width, spriteRendererSprite.texture.height));
        GetComponent<Renderer>().material.SetVector("MaskOffset", maskOffset);
        GetComponent<Renderer>().material.SetVector("MaskToSpriteUV", maskToSpriteUV);
    }
}
