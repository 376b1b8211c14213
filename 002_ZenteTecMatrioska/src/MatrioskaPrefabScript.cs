/*
 * Empty marker component, allowed once per object, that scene clicks on its children select.
 */
using UnityEngine;

namespace ZenteTec.Matrioska
{
    [AddComponentMenu("")]
    [DisallowMultipleComponent]
    [SelectionBase]
    public sealed class MatrioskaPrefabScript : MatrioskaScript
    {
    }
}
