/*
 * Contract for replayable scripts: a name, plus init data and state at a time, read from and
 * written to a ReplayableObject.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public interface IReplayableScript
{
    string GetName();

    void GetInitData(ReplayableObject objData);
    void SetInitData(ReplayableObject objData);

    void GetState(float time, ReplayableObject objData);
    void SetState(float time, ReplayableObject objData);
}
