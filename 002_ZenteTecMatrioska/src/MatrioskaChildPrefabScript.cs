/*
 * Empty marker component that is hidden from the component menu and allowed once per object.
 */
using UnityEngine;

namespace ZenteTec.Matrioska
{
    [AddComponentMenu("")]
    [DisallowMultipleComponent]
    public sealed class MatrioskaChildPrefabScript : MatrioskaScript
    {
    }
}
