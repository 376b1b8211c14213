/*
 * Tuning asset for charged axe curves; curveDetail sets the t step, 1/curveDetail, used in
 * Axe.GetArcPoints.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "axeParams", menuName = "ScriptableObjects/Weapons/AxeParams", order = 1)]
public class AxeParams : ScriptableObject
{
    public int curveDetail = 100;
    public Vector2 curveStrength = new Vector2(150, 300);
    public float axeMaxTravel = 250;
    public float chargedAxeSpeed = 100;
    public Vector2 curveTangents = new Vector2(90, 100);
}
