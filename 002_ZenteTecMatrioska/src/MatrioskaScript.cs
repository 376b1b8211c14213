/*
 * Empty abstract base for the marker components, hidden from the component menu.
 */
using UnityEngine;

namespace ZenteTec.Matrioska
{
    [AddComponentMenu("")]
    public abstract class MatrioskaScript : MonoBehaviour
    {
    }
}
