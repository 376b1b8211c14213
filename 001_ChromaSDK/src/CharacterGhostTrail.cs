using System.Collections;
using UnityEngine;

/// <summary>
/// One afterimage: a tinted copy of a sprite where it is now, held for spawnInterval (the gap to
/// the next afterimage, so the trail has no holes) and then faded out over lifeTime.
/// </summary>
public class CharacterGhostTrail : MonoBehaviour
{
    public void SetUp(SpriteRenderer source, Color color, float lifeTime, float spawnInterval)
    {
        SpriteRenderer ghost = GetComponent<SpriteRenderer>();
        if (!ghost)
            ghost = gameObject.AddComponent<SpriteRenderer>();

        // The copy sits at the root, so it takes the source's scale through all its parents.
        Vector3 scale = Vector3.one;
        for (Transform t = source.transform; t != null; t = t.parent)
            scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);

        transform.position = source.transform.position;
        transform.rotation = source.transform.rotation;
        transform.localScale = scale;
        ghost.sprite = source.sprite;
        ghost.sortingLayerID = source.sortingLayerID;
        ghost.sortingOrder = source.sortingOrder - 1;
        ghost.color = color;

        StartCoroutine(Fade(ghost, color, lifeTime, spawnInterval));
    }

    IEnumerator Fade(SpriteRenderer ghost, Color color, float lifeTime, float hold)
    {
        yield return new WaitForSeconds(hold);
        for (float t = 0f; t < lifeTime; t += Time.deltaTime)
        {
            ghost.color = new Color(color.r, color.g, color.b, color.a * (1f - t / lifeTime));
            yield return null;
        }
        Destroy(gameObject);
    }
}
