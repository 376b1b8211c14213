/*
 * Bobs two ships around their starting positions and stretches their shadows slightly in step with
 * them. Phases come from local game time offline, or from server elapsed time in remote play, so
 * all peers compute the same positions from a shared clock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ShipsArena : ArenaEvents
{
    [Space]
    [Header("Ships")]
    public Transform leftShipShadow;
    public Transform rightShipShadow;
    public Transform leftShip;
    public Transform rightShip;

    private float leftShipCos;
    private float rightShipCos;
    private float leftShipSin;
    private float rightShipSin;

    private Vector3 leftShipOriginalPos;
    private Vector3 rightShipOriginalPos;

    public GameObject smallWaves;

    protected override void Start()
    {
        base.Start();

        leftShipOriginalPos = leftShip.position;
        rightShipOriginalPos = rightShip.position;
    }

    protected override void Update()
    {
        base.Update();

        if(RemoteCtrl.remotePlay)
        {
            // The two ships use slightly different rates (2.0/1.5 against 2.1/1.6) so they do not
            // move in lockstep.
            leftShipCos = (float)(RemoteCtrl.GetServerTimeElapsed() * 2.0f) * .001f;
            leftShipSin = (float)(RemoteCtrl.GetServerTimeElapsed() * 1.5f) * .001f;
            rightShipCos = (float)(RemoteCtrl.GetServerTimeElapsed() * 2.1f) * .001f;
            rightShipSin = (float)(RemoteCtrl.GetServerTimeElapsed() * 1.6f) * .001f;
        }
        else
        {
            leftShipCos = Time.time * 2.0f;
            leftShipSin = Time.time * 1.5f;
            rightShipCos = Time.time * 2.1f;
            rightShipSin = Time.time * 1.6f;
        }

        // x swings ±1.25 and y swings ±1.1 around the original position, and z is left unchanged.
        leftShip.position = new Vector3(leftShipOriginalPos.x + Mathf.Cos(leftShipCos) * 1.25f, leftShipOriginalPos.y + Mathf.Sin(leftShipSin) * 1.1f, leftShipOriginalPos.z);
        rightShip.position = new Vector3(rightShipOriginalPos.x + Mathf.Cos(rightShipCos) * 1.25f, rightShipOriginalPos.y + Mathf.Sin(rightShipSin) * 1.1f, rightShipOriginalPos.z);

        // Shadow x-scale follows the same cosine as the ship's x, ranging from 0.985 to 1.015.
        leftShipShadow.localScale = new Vector3(1 + Mathf.Cos(leftShipCos) * 0.015f, 1, 1);
        rightShipShadow.localScale = new Vector3(1 + Mathf.Cos(rightShipCos) * 0.015f, 1, 1);
    }
}
